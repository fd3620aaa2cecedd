/*
 * Wraps a named Windows shared-memory section so that several processes can exchange arrays of
 * bytes, shorts, chars, ints, floats, longs and doubles at byte offsets. One process calls
 * CreateMemory to create the section and map a view of it. Other processes call CreateMemoryAccess
 * with the same name to open and map that section. A system mutex named "Mutex.IPM." plus the
 * section name locks setup, teardown and every read and write across processes. Each Read/Write
 * method checks that offset plus element count times element size stays within the size given at
 * construction, then copies the data under the mutex with Marshal.Copy.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;


namespace RaltaLia.Communication
{
    public class InterProcessMemory
    {
       #region ***OS API***
               
        #region Contants

        /// <summary>
        /// Generic access rights in the form CreateFile takes them; the cast keeps the high-bit
        /// value as a negative int.
        /// </summary>
        private const int GENERIC_ALL     = 0X10000000;
        private const int GENERIC_READ    = unchecked((int)0X80000000);
        private const int GENERIC_WRITE   = 0X40000000;
        private const int GENERIC_EXECUTE = 0X20000000;

        /// <summary>
        /// Share modes for the dwShareMode parameter of CreateFile.
        /// </summary>
        private const int FILE_DONOT_SHARE   = 0;
        private const int FILE_SHARE_DELETE  = 4;
        private const int FILE_SHARE_READ    = 1;
        private const int FILE_SHARE_WRITE   = 2;

        /// <summary>
        /// Creation dispositions for the dwCreationDisposition parameter of CreateFile.
        /// </summary>
        private const int CREATE_ALWAYS    = 2;
        private const int CREATE_NEW       = 1;
        private const int OPEN_ALWAYS      = 4;
        private const int OPEN_EXISTING    = 3;
        private const int TRUNCATE_EXISTING = 5;

        private const int FILE_ATTRIBUTE_NORMAL = 0X80;

        /// <summary>
        /// Page protection values for the flProtect parameter of CreateFileMapping; CreateMemory
        /// passes PAGEREADWRITE so the view can be both read and written.
        /// </summary>
        private const int PAGENONE         = 0;
        private const int PAGEREADONLY     = 2;
        private const int PAGEREADWRITE    = 4;
        private const int PAGEWRITECOPY    = 8;

        /// <summary>
        /// Section attribute flags that can be combined with the page protection in flProtect.
        /// </summary>
        private const int SECIMAGE         = 0X1000000;
        private const int SECRESERVE       = 0X4000000;
        private const int SECCOMMIT        = 0X8000000;
        private const int SECNOCACHE       = 0X10000000;

        /// <summary>
        /// Passing this as the file handle to CreateFileMapping makes the section backed by the
        /// system paging file instead of a disk file.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Desired-access values passed to MapViewOfFile and OpenFileMapping.
        /// </summary>
        private const int FILEMAPCOPY      = 1;
        private const int FILEMAPWRITE     = 2;
        private const int FILEMAPREAD      = 4;
        private const int FILEMAPALLACCESS = 31;

        #endregion

        #region Extern functions

        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr CreateFile(
            string lpFileName,
            int dwDesiredAccess,
            int dwShareMode,
            IntPtr lpSecurityAttributes,
            int dwCreationDisposition,
            int dwFlagsAndAttributes,
            IntPtr hTemplateFile
            );

        /// <summary>
        /// The section size is split into high and low 32-bit halves; CreateMemory passes 0 as the
        /// high half, so sizes are limited to what an int holds.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr CreateFileMapping(
            IntPtr hFile,
            IntPtr lpAttributes,
            int flProtect,
            int dwMaximumSizeHigh,
            int dwMaximumSizeLow,
            string lpName);


        [DllImport("kernel32", SetLastError = true)]
        static extern bool  FlushViewOfFile(IntPtr lpBaseAddress, IntPtr dwNumBytesToFlush);

        /// <summary>
        /// Returns the base address of the mapped view, or IntPtr.Zero if the mapping fails.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        static extern IntPtr MapViewOfFile(
            IntPtr hFileMappingObject,
            int dwDesiredAccess,
            int dwFileOffsetHigh,
            int dwFileOffsetLow,
            IntPtr dwNumBytesToMap);

        /// <summary>
        /// Opens an existing named mapping by name; it returns IntPtr.Zero if no mapping with that
        /// name exists.
        /// </summary>
        [DllImport("kernel32",SetLastError = true,CharSet=CharSet.Auto)]
        static extern IntPtr OpenFileMapping(
            int dwDesiredAccess,
            bool bInheritHandle,
            string lpName
            );

        [DllImport("kernel32", SetLastError = true)]
        static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32", SetLastError = true)]
        static extern bool CloseHandle(IntPtr handle);

        [DllImport("kernel32", SetLastError = true)]
        public static extern int GetLastError();

        #endregion

       #endregion

        #region *** PROTECTED - PRIVATE VARIABLEs ***

        /// <summary>
        /// Byte length that was requested at construction; it is the upper limit in every bounds
        /// check.
        /// </summary>
        private int memSize;
        /// <summary>
        /// Named system mutex; every instance that uses the same name, in any process, shares it.
        /// </summary>
        private Mutex mutex;
        /// <summary>
        /// Decides whether FreeMemory closes the mapping handle; the constructor sets it, and each
        /// factory method then overwrites it.
        /// </summary>
        private bool isCreator;
        #endregion

        #region *** PROTECTED - PRIVATE MEMBERs ***

        private IntPtr fileMap = IntPtr.Zero;
        /// <summary>
        /// Base of the mapped view; each read and write adds its byte offset to it.
        /// </summary>
        private IntPtr address = IntPtr.Zero;
        private string name = "";
        #endregion

        #region *** CONSTRUCTORs ***

        /// <summary>
        /// Opens the mutex if another instance already created it; if OpenExisting throws, it
        /// creates the mutex unowned instead. The isCreator value set here is replaced by the
        /// factory that called the constructor.
        /// </summary>
        private InterProcessMemory(string name, int byteSize)
        {
            this.memSize = byteSize;
            this.name = name;

            try
            {
                mutex = Mutex.OpenExisting("Mutex.IPM." + name);
                isCreator = false;
            }
            catch
            {
                mutex = new Mutex(false, "Mutex.IPM." + name);
                isCreator = true;
            
            }
        }

        #endregion

        /// <summary>
        /// Creates a paging-file-backed section of byteSize bytes under the given name and maps all
        /// of it for read and write. The mutex is held only during creation and mapping.
        /// </summary>
        public static InterProcessMemory CreateMemory(string name, int byteSize)
        {
            InterProcessMemory memory = new InterProcessMemory(name, byteSize);
            // Marks this instance as the owner, so FreeMemory closes the mapping handle.
            memory.isCreator = true;

            memory.mutex.WaitOne();
            memory.fileMap = CreateFileMapping(INVALID_HANDLE_VALUE, IntPtr.Zero,
                PAGEREADWRITE, 0, byteSize, name);

            memory.address = MapViewOfFile(memory.fileMap, FILEMAPALLACCESS,
                0,0, new IntPtr(byteSize));
            memory.mutex.ReleaseMutex();
            return memory;
        }

        /// <summary>
        /// Opens the section that CreateMemory made under the same name and maps it. byteSize is
        /// used both as the view length and as the limit for later bounds checks.
        /// </summary>
        public static InterProcessMemory CreateMemoryAccess(string name, int byteSize)
        {
            InterProcessMemory memory = new InterProcessMemory(name, byteSize);
            memory.isCreator = false;

            memory.mutex.WaitOne();
            memory.fileMap = OpenFileMapping(FILEMAPALLACCESS, false, name);

            memory.address = MapViewOfFile(memory.fileMap, FILEMAPALLACCESS,
                0, 0, new IntPtr(byteSize));
            memory.mutex.ReleaseMutex();
            return memory;
        }

        /// <summary>
        /// Unmaps this process's view while holding the mutex. Only the creating instance closes
        /// the section handle.
        /// </summary>
        public void FreeMemory()
        {
            mutex.WaitOne();
            UnmapViewOfFile(address);
           try
           {
               if (isCreator)
               {
                   CloseHandle(fileMap);
               }
           }
           catch
           {
           }
            mutex.ReleaseMutex();
        }

        #region R/W Region BYTEs

        /// <summary>
        /// Reads size bytes starting at byte offset. Example with memSize 16: offset 10 and size 6
        /// gives 16, which is not greater than 16, so the read is allowed; size 7 gives 17 and
        /// throws.
        /// </summary>
        public byte[] ReadByte(int offset, int size)
        {
            if (offset + size > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            // The array is allocated before the lock is taken, so the mutex is held only while the
            // copy runs.
            byte[] data = new byte[size];
            mutex.WaitOne();
            try
            {
                // IntPtr addition moves the address by bytes, so offset is always a byte offset,
                // whatever the element type.
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                // Runs even when Marshal.Copy throws, for example when the array has fewer than
                // size elements. This keeps other processes from being blocked on the mutex.
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Copies the first size elements of data into shared memory at byte offset.
        /// </summary>
        public void WriteByte(byte[] data, int offset, int size)
        {
            if (offset + size > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W SHORTs region

        /// <summary>
        /// offset is in bytes but size is a count of elements, so the check multiplies by 2.
        /// Example with memSize 16: offset 4 and size 6 gives 4 + 12 = 16, which is allowed; size 7
        /// gives 18 and throws.
        /// </summary>
        public short[] ReadShort(int offset, int size)
        {
            if (offset + size * sizeof(short) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            short[] data = new short[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size shorts from the start of data; the bound check uses 2 bytes per element.
        /// </summary>
        public void WriteShort(short[] data, int offset, int size)
        {
            if (offset + size * sizeof(short) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W CHARs region

        /// <summary>
        /// Copies raw 2-byte UTF-16 code units with no encoding step. Example with memSize 20:
        /// offset 0 and size 10 gives 20, which is allowed.
        /// </summary>
        public char[] ReadChar(int offset, int size)
        {
            if (offset + size * sizeof(char) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            char[] data = new char[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size chars as 2-byte units starting at byte offset.
        /// </summary>
        public void WriteChar(char[] data, int offset, int size)
        {
            if (offset + size * sizeof(char) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W INTs region

        /// <summary>
        /// The bound check uses 4 bytes per int. Example with memSize 16: offset 4 and size 3 gives
        /// 16, which is allowed; size 4 gives 20 and throws.
        /// </summary>
        public int[] ReadInt(int offset, int size)
        {
            if (offset + size * sizeof(int) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            int[] data = new int[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size ints from data, 4 bytes each, starting at byte offset.
        /// </summary>
        public void WriteInt(int[] data, int offset, int size)
        {
            if (offset + size * sizeof(int) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W Float region

        /// <summary>
        /// Reads float values, 4 bytes each; the check works the same way as in ReadInt.
        /// </summary>
        public float[] ReadFloat(int offset, int size)
        {
            if (offset + size * sizeof(float) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            float[] data = new float[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size floats, 4 bytes each, starting at byte offset.
        /// </summary>
        public void WriteFloat(float[] data, int offset, int size)
        {
            if (offset + size * sizeof(float) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W LONGs region

        /// <summary>
        /// The bound check uses 8 bytes per long. Example with memSize 16: offset 8 and size 1
        /// gives 16, which is allowed; size 2 gives 24 and throws.
        /// </summary>
        public long[] ReadLong(int offset, int size)
        {
            if (offset + size * sizeof(long) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            long[] data = new long[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size longs, 8 bytes each, starting at byte offset.
        /// </summary>
        public void WriteLong(long[] data, int offset, int size)
        {
            if (offset + size * sizeof(long) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion

        #region R/W DOUBLEs region

        /// <summary>
        /// Reads double values, 8 bytes each; the check works the same way as in ReadLong.
        /// </summary>
        public double[] ReadDouble(int offset, int size)
        {
            if (offset + size * sizeof(double) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }
            double[] data = new double[size];
            mutex.WaitOne();
            try
            {
                Marshal.Copy(address + offset, data, 0, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
            return data;
        }

        /// <summary>
        /// Writes size doubles, 8 bytes each, starting at byte offset, while holding the shared
        /// mutex.
        /// </summary>
        public void WriteDouble(double[] data, int offset, int size)
        {
            if (offset + size * sizeof(double) > this.memSize)
            {
                throw new Exception("Access to data exeeding memory size!!!");
            }

            mutex.WaitOne();
            try
            {
                Marshal.Copy(data, 0, address + offset, size);
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        #endregion
    }
}
