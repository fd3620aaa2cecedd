using System;
using System.IO;

namespace RaltaLia.App
{
    /// <summary>
    /// Base of an application's main window.
    /// </summary>
    public class AppForm : LocalizableForm
    {
        /// <summary>
        /// The 32-bit program files folder, under which the help files are installed; where the
        /// system has none (Mono on Linux), the folder of the application.
        /// </summary>
        public static string GetProgramFilesX86Dir()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            if (dir == "")
                dir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            if (dir == "")
                dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            return dir;
        }
    }
}
