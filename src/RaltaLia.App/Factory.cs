using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using RaltaLia.AcqInterfaces;

namespace RaltaLia.App
{
    /// <summary>
    /// Registry of the shared objects (dispatchers, controllers, data providers). It lives in the
    /// launcher, which owns the hardware, and the instrument processes reach it over .NET Remoting.
    /// Objects are held one per type (CreateInstance) or under a key (CreateMultipleInstance).
    /// </summary>
    public class Factory : MarshalByRefObject, IFactory, IDisposable
    {
        /// <summary>
        /// An argument equal to this text stands for the factory itself.
        /// </summary>
        public const string FactoryReference = "FACTORY REFERENCE";

        private readonly object sync = new object();
        private readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();
        private readonly List<KeyValuePair<string, object>> keyedInstances = new List<KeyValuePair<string, object>>();

        static Factory()
        {
            // Objects handed to the instruments live as long as the launcher holds them. The lease
            // is longer than any session rather than zero: Mono takes a zero lease as already over,
            // so an object idle past one renewal on call (two minutes) was gone.
            LifetimeServices.LeaseTime = TimeSpan.FromDays(36500);
        }

        public string ComponentName => "Factory";

        /// <summary>
        /// The launcher's factory, reached from another process at factoryAddress.
        /// </summary>
        public static Factory Connect(string factoryAddress)
        {
            RegisterChannel(0);
            return (Factory)Activator.GetObject(typeof(Factory), factoryAddress);
        }

        /// <summary>
        /// Builds the one instance of type t, or returns it if it exists; it is then found by its
        /// type and by each of its interfaces.
        /// </summary>
        public object CreateInstance(Type t, params object[] args)
        {
            lock (sync)
            {
                if (instances.TryGetValue(t, out object existing))
                    return existing;
                object instance = Activator.CreateInstance(t, ResolveArgs(args));
                instances[t] = instance;
                foreach (Type i in t.GetInterfaces())
                {
                    if (!instances.ContainsKey(i))
                        instances[i] = instance;
                }
                return instance;
            }
        }

        public object GetInstanceOf(Type t)
        {
            lock (sync)
            {
                if (instances.TryGetValue(t, out object instance))
                    return instance;
                return instances.Values.FirstOrDefault(t.IsInstanceOfType);
            }
        }

        public void DisposeInstanceOf(Type t)
        {
            List<object> removed;
            lock (sync)
            {
                removed = instances.Values.Where(t.IsInstanceOfType).Distinct().ToList();
                foreach (Type key in instances.Where(p => removed.Contains(p.Value)).Select(p => p.Key).ToList())
                    instances.Remove(key);
            }
            DisposeAll(removed);
        }

        /// <summary>
        /// Builds an instance of t held under key; one made before under the same key and type is
        /// replaced.
        /// </summary>
        public object CreateMultipleInstance(string key, Type t, params object[] args)
        {
            object instance = Activator.CreateInstance(t, ResolveArgs(args));
            lock (sync)
            {
                keyedInstances.RemoveAll(p => p.Key == key && p.Value.GetType() == t);
                keyedInstances.Add(new KeyValuePair<string, object>(key, instance));
            }
            return instance;
        }

        /// <summary>
        /// The object held under key that is a t; null if there is none.
        /// </summary>
        public object GetMultipleInstanceOf(string key, Type t)
        {
            lock (sync)
            {
                return keyedInstances.FirstOrDefault(p => p.Key == key && t != null && t.IsInstanceOfType(p.Value)).Value;
            }
        }

        public void DisposeMultipleInstanceOf(string key, Type t)
        {
            List<object> removed;
            lock (sync)
            {
                removed = keyedInstances.Where(p => p.Key == key && t.IsInstanceOfType(p.Value)).Select(p => p.Value).ToList();
                keyedInstances.RemoveAll(p => removed.Contains(p.Value));
            }
            DisposeAll(removed);
        }

        public object GetMultiInstanceOf(Type t, int index)
        {
            return GetMultipleInstanceOf(index.ToString(), t);
        }

        public object CreateMultiInstance(Type t, int index, object[] args)
        {
            return CreateMultipleInstance(index.ToString(), t, args);
        }

        public int GetNbInstance(Type t)
        {
            lock (sync)
            {
                return keyedInstances.Count(p => t.IsInstanceOfType(p.Value));
            }
        }

        public void RemoveInstance(Type t, int index)
        {
            DisposeMultipleInstanceOf(index.ToString(), t);
        }

        /// <summary>
        /// Disposes everything held: the keyed objects first, as they use the single ones.
        /// </summary>
        public void Dispose()
        {
            List<object> removed;
            lock (sync)
            {
                removed = keyedInstances.Select(p => p.Value).Concat(instances.Values).Distinct().ToList();
                keyedInstances.Clear();
                instances.Clear();
            }
            DisposeAll(removed);
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        private object[] ResolveArgs(object[] args)
        {
            return args?.Select(a => a as string == FactoryReference ? this : a).ToArray();
        }

        private static void DisposeAll(IEnumerable<object> objects)
        {
            foreach (IDisposable disposable in objects.OfType<IDisposable>())
                disposable.Dispose();
        }

        /// <summary>
        /// A TCP channel on 127.0.0.1: the launcher's on its port, or, for port 0, the one this
        /// process already has or a new one on any free port.
        /// </summary>
        internal static TcpChannel RegisterChannel(int port)
        {
            lock (typeof(Factory))
            {
                TcpChannel channel = ChannelServices.RegisteredChannels.OfType<TcpChannel>().FirstOrDefault();
                if (channel != null && port == 0)
                    return channel;
                IDictionary props = new Hashtable
                {
                    ["name"] = "RaltaLia.App:" + port,
                    ["port"] = port,
                    ["bindTo"] = "127.0.0.1",
                    ["rejectRemoteRequests"] = true
                };
                var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), server);
                ChannelServices.RegisterChannel(channel, false);
                return channel;
            }
        }
    }
}
