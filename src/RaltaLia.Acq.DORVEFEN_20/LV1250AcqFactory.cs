/*
 * Sets up local remoting once for the whole process, then acts as a type-to-instance factory for
 * this acquisition assembly. The first constructor call opens a TCP channel that accepts only
 * local requests and publishes the factory as a well-known singleton. CreateInstance resolves a
 * requested interface or class to a concrete type name and creates it in the current AppDomain.
 * Handles are cached in a static Hashtable keyed by Type, so every factory instance shares them,
 * including the one remoting creates. GetInstanceOf, DisposeInstanceOf and Dispose read or trim
 * that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Windows;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.Acq.DORVEFEN_20
{
	public sealed class LV1250AcqFactory : MarshalByRefObject, IFactory, IDisposable
	{
        private static int mNumInstances = 0;
        private static int mPort = 0;
        private static Hashtable mRemoteObjects = new Hashtable();

		public LV1250AcqFactory()
		{
            // mNumInstances goes up only after registration succeeds, so a failed attempt is
            // retried by the next constructor. Once it succeeds, later constructors, including the
            // remoting-created singleton, skip registration entirely.
            if (mNumInstances == 0)
            {
                // The port is set here whenever setup runs, so a value written through Port before
                // the first construction is overwritten and never reaches the channel.
                mPort = 9180;
                try
                {
                    IDictionary channelProperties = new Hashtable();
                    channelProperties["port"] = mPort;
                    channelProperties["rejectRemoteRequests"] = true;
                    TcpChannel tcpChannel = new TcpChannel(channelProperties, null, null);
                    ChannelServices.RegisterChannel(tcpChannel, false);
                    // Remoting creates its own factory instance for this URI on first use; it
                    // shares the static cache with locally created factories.
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(LV1250AcqFactory), "LVSatAcq.rem", WellKnownObjectMode.Singleton);
                    mNumInstances++;
                }
                catch (Exception e)
                {
                    // A failure is only printed, and the factory still works in-process.
                    System.Console.WriteLine(e.Message);
                }
            }

		}

        #region IFactory Members

        public string ComponentName
        {
            get
            {
                return AppDomain.CurrentDomain.FriendlyName;
            }
        }

        public object CreateInstance(Type interfaceType, object[] args)
        {
            // Get Type Name of form specified by interfaceName.
            Type[] types = this.GetType().Assembly.GetTypes();
            string typeName = String.Empty;
            string strAssembly = this.GetType().Assembly.GetName().Name;

            if (interfaceType == null)
                throw new Exception("interfaceType null");

            if (interfaceType.IsInterface)
            {
                // Search Acq Assembly
                foreach (Type t in types)
                {
                    // The first class that GetTypes reports wins, so if several classes implement
                    // the interface, the one chosen depends on that order.
                    if (interfaceType.IsAssignableFrom(t) && t.IsClass) // If Type implement interface ...
                    {
                        typeName = t.FullName;
                        break;
                    }
                }
            }
            else
            {
                // Search Acq Assembly
                foreach (Type t in types)
                {
                    if (interfaceType == t)
                    {
                        typeName = t.FullName;
                        break;
                    }
                }
            }

            // Search Main Assembly
            if (typeName == String.Empty && this.GetType().Assembly != interfaceType.Assembly)
            {
                // Fallback: the first non-interface implementer in the requester's assembly; it is
                // created from that assembly name.
                types = interfaceType.Assembly.GetTypes();
                strAssembly = interfaceType.Assembly.GetName().Name;
                foreach (Type t in types)
                {
                    if (interfaceType.IsAssignableFrom(t) && !t.IsInterface)
                    {
                        typeName = t.FullName;
                        break;
                    }
                }
            }

           // if no instance of this type has already exists create one
            if (typeName.Equals("RaltaLia.Acq.DORVEFEN_20.LV1250Controller"))
            {
                // The controller is the only type shared. Every later request under any of its
                // interfaces or its class returns the same object.
                IObjectHandle handle = null;
                // See if we already have a one of them
               handle = (IObjectHandle)mRemoteObjects[interfaceType];
                if (handle == null)
                {
                    // Uses the parameterless constructor, unlike the other branch.
                    handle = AppDomain.CurrentDomain.CreateInstance(this.GetType().Assembly.GetName().Name, typeName);
                    // Register RaltaLia.Acq Remote Objects
                    Type[] interfaceTypes = System.Type.GetType(typeName).GetInterfaces(); // on fait le tour de toutes les interfaces
                    for (int i = 0; i < interfaceTypes.Length; i++) // on les prends toutes
                    {
                        // Hashtable.Add throws if one of these interfaces is already a key, for
                        // example after the other branch cached it.
                        mRemoteObjects.Add(interfaceTypes[i], handle); //on les registre toutes comme Type 
                    }
                    mRemoteObjects[System.Type.GetType(typeName)] = handle; // et aussi sous sa classe
                }
                return handle.Unwrap();
            }
            else
            {
                // Other types are created fresh on every call, with this factory as the only
                // constructor argument; type-name matching ignores case.
                IObjectHandle handle = AppDomain.CurrentDomain.CreateInstance(strAssembly, typeName, true, BindingFlags.Default, null, new object[] { this }, null, null);
                // Data providers are never cached, so GetInstanceOf returns null for them. For
                // other types, the newest handle replaces the previous entry.
                if (!typeof(IAcqDataProvider).IsAssignableFrom(interfaceType))
                {
                    mRemoteObjects[interfaceType] = handle;
                }
                
                return handle.Unwrap();
            }

           
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only forgets the handles; the cached objects themselves are not disposed.
            mRemoteObjects.Clear();
        }

        #endregion

        #region  Members

        public static int Port
        {
            set { mPort = value; }
            get { return mPort; }
        }

        /// <summary>
        /// Removes every key that points to the same handle, such as all interface aliases of the
        /// controller. Keys are collected first because the Hashtable cannot be changed while it is
        /// being enumerated. An unknown type removes nothing.
        /// </summary>
        public void DisposeInstanceOf(Type type)
        {
            object obj = mRemoteObjects[type];
            List<object> types = new List<object>();
            
            if (obj != null)
            {
                foreach (DictionaryEntry entry in mRemoteObjects)
                {
                    if (entry.Value == obj)
                    {
                        types.Add(entry.Key);
                    }
                }
            }

            foreach (object key in types)
            {
                mRemoteObjects.Remove(key);
            }
        }

        /// <summary>
        /// Only reads the cache and never creates; it returns null on a miss.
        /// </summary>
        public object GetInstanceOf(Type type)
        {
            object handle = mRemoteObjects[type];

            if (handle != null)
            {
                return ((IObjectHandle)handle).Unwrap();
            }

            return null;
        }

        public override object InitializeLifetimeService()
        {
            // Keeps the remoting singleton alive for a year, then for at least 30 days after each
            // call. Sponsors get 7 days to respond.
            ILease lease = (ILease)base.InitializeLifetimeService();
            lease.InitialLeaseTime = TimeSpan.FromDays(365);
            lease.RenewOnCallTime = TimeSpan.FromDays(30);
            lease.SponsorshipTimeout = TimeSpan.FromDays(7);
            return lease;        
        }

        public override string ToString()
        {
            return AppDomain.CurrentDomain.FriendlyName + ": " + this.GetType().FullName;
        }

        #endregion

        #region IFactory Members


        public object GetMultiInstanceOf(Type type, int index)
        {
            throw new NotImplementedException();
        }

        public object CreateMultiInstance(Type interfaceType, int index, object[] args)
        {
            throw new NotImplementedException();
        }

        public int GetNbInstance(Type type)
        {
            throw new NotImplementedException();
        }

        public void RemoveInstance(Type type, int index)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
