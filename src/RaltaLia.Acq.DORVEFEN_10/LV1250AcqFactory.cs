/*
 * Finds and creates acquisition implementation types on request, keeping the handles it creates in
 * one static table keyed by Type so the same objects can be fetched or dropped later. The first
 * construction registers a local-only TCP remoting channel and publishes the factory as a remoting
 * singleton. CreateInstance resolves the concrete type, builds it in the current AppDomain and
 * records its handle. GetInstanceOf and DisposeInstanceOf read and prune that table, and Dispose
 * empties it.
 */
using RaltaLia.AcqInterfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;

namespace RaltaLia.Acq.DORVEFEN_10
{
    public sealed class LV1250AcqFactory : MarshalByRefObject, IFactory, IDisposable
    {
        /// <summary>
        /// Rises only when channel registration succeeds, so a failed attempt is tried again by the
        /// next construction.
        /// </summary>
        private static int mNumInstances = 0;
        private static int mPort = 0;
        /// <summary>
        /// Shared by all factory objects; maps a Type to the ObjectHandle created for it, and one
        /// handle may be stored under several keys.
        /// </summary>
        private static Hashtable mRemoteObjects = new Hashtable();

        public LV1250AcqFactory()
        {
            if (mNumInstances == 0)
            {
                mPort = 9180;
                try
                {
                    IDictionary channelProperties = new Hashtable();
                    channelProperties["port"] = mPort;
                    // Limits the channel to connections from the local machine.
                    channelProperties["rejectRemoteRequests"] = true;
                    ChannelServices.RegisterChannel(new TcpChannel(channelProperties, null, null), false);
                    // Publishes this class at LVSatAcq.rem in Singleton mode, so remote clients
                    // share one server-side factory.
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(LV1250AcqFactory), "LVSatAcq.rem", WellKnownObjectMode.Singleton);
                    mNumInstances++;
                }
                catch (Exception e)
                {
                    // A registration failure is only printed; construction still completes and the
                    // object works locally.
                    Console.WriteLine(e.Message);
                }
            }
        }

        #region Propriétés

        public static int Port
        {
            get { return mPort; }
            set { mPort = value; }
        }

        public string ComponentName
        {
            get { return AppDomain.CurrentDomain.FriendlyName; }
        }

        #endregion Propriétés

        #region Méthodes Publiques

        /// <summary>
        /// Resolution order: in this assembly, the first class implementing interfaceType, or for a
        /// non-interface the exact type; failing that, the first non-interface type assignable to
        /// it in interfaceType's own assembly.
        /// </summary>
        public object CreateInstance(Type interfaceType, object[] args)
        {
            Type[] asmTypes = GetType().Assembly.GetTypes();
            string typeName = String.Empty;
            string assemblyName = GetType().Assembly.GetName().Name;

            if (interfaceType == null) { throw new Exception("interfaceType null"); }

            if (interfaceType.IsInterface)
                foreach (Type asmType in asmTypes)
                {
                    if (interfaceType.IsAssignableFrom(asmType) && asmType.IsClass)
                    {
                        typeName = asmType.FullName;
                        break;
                    }
                }
            else
                foreach (Type asmType in asmTypes)
                {
                    if (interfaceType == asmType)
                    {
                        typeName = asmType.FullName;
                        break;
                    }
                }
            // Searching the interface's assembly also switches assemblyName, so the instance is
            // then created from that assembly.
            if (typeName == String.Empty && GetType().Assembly != interfaceType.Assembly)
            {
                asmTypes = interfaceType.Assembly.GetTypes();
                assemblyName = interfaceType.Assembly.GetName().Name;
                foreach (Type asmType in asmTypes)
                {
                    if (interfaceType.IsAssignableFrom(asmType) && !asmType.IsInterface)
                    {
                        typeName = asmType.FullName;
                        break;
                    }
                }
            }

            // The controller is shared: a cached handle is reused; otherwise it is created once
            // and stored under each interface it implements and under its own type, so a lookup by
            // any of them finds the same object.
            if (typeName.Equals("RaltaLia.Acq.DORVEFEN_10.FD1250_10Controller"))
            {
                ObjectHandle handle = null;
                handle = (ObjectHandle)mRemoteObjects[interfaceType];

                if (handle == null)
                {
                    handle = AppDomain.CurrentDomain.CreateInstance(GetType().Assembly.GetName().Name, typeName);

                    Type[] interfaces = Type.GetType(typeName).GetInterfaces();
                    for (int i = 0; i < interfaces.Length; i++)
                        mRemoteObjects.Add(interfaces[i], handle);
                    mRemoteObjects[Type.GetType(typeName)] = handle;
                }
                return handle.Unwrap();
            }
            else
            {
                // Other types are built fresh on every call, with this factory as the sole
                // constructor argument.
                ObjectHandle ret = AppDomain.CurrentDomain.CreateInstance(assemblyName, typeName, true, BindingFlags.Default, null, new object[] { this }, null, null);

                // Data providers are never cached, so GetInstanceOf returns null for them; any
                // other type replaces the handle stored for interfaceType.
                if (!typeof(IAcqDataProvider).IsAssignableFrom(interfaceType))
                    mRemoteObjects[interfaceType] = ret;

                return ret.Unwrap();
            }
        }

        public void Dispose()
        {
            mRemoteObjects.Clear();
        }

        /// <summary>
        /// Removes every key that points to the same handle as type, so dropping the controller
        /// through one interface also drops its other entries. Keys are collected first because a
        /// Hashtable cannot be changed while it is enumerated. An unknown type leaves the table
        /// unchanged.
        /// </summary>
        public void DisposeInstanceOf(Type type)
        {
            object value = mRemoteObjects[type];
            List<object> keys = new List<object>();

            if (value != null)
            {
                foreach (DictionaryEntry pairKeyValue in mRemoteObjects)
                {
                    if (pairKeyValue.Value == value)
                        keys.Add(pairKeyValue.Key);
                }
            }
            foreach (object key in keys)
                mRemoteObjects.Remove(key);
        }

        public object GetInstanceOf(Type type)
        {
            object val = mRemoteObjects[type];
            if (val != null)
                return ((ObjectHandle)val).Unwrap();
            return null;
        }

        public override object InitializeLifetimeService()
        {
            // Lease for the remoted factory: 365 days at first, each call extends it to at least
            // 30 days, and sponsors get 7 days to respond.
            ILease lease = (ILease)base.InitializeLifetimeService();
            lease.InitialLeaseTime = TimeSpan.FromDays(365);
            lease.RenewOnCallTime = TimeSpan.FromDays(30);
            lease.SponsorshipTimeout = TimeSpan.FromDays(7);
            return lease;
        }

        public override string ToString()
        {
            return AppDomain.CurrentDomain.FriendlyName + ": " + GetType().FullName;
        }

        #endregion Méthodes Publiques

        #region Méthodes à vide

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

        #endregion Méthodes à vide
    }
}
