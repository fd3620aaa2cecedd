/*
 * Tests the launcher's Factory, which holds objects under a key and type. Other processes reach
 * those objects through the factory's remoting address, and a marshalled object gets a long lease.
 * Objects are replaced or disposed by key and by assignable type. The cross-process test runs the
 * test instrument executable in its "client" mode against a manager on a fixed port. The shared
 * "Launcher" collection makes xUnit run these tests one after another with the other manager
 * tests.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using AppTestInstrument;
using RaltaLia.App;
using Xunit;

namespace App.Tests
{
    [Collection("Launcher")]
    public class FactoryTests
    {
        private class Disposable : IDisposable
        {
            public bool Disposed;

            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void ObjectCreatedUnderAKeyIsReachedFromAnotherProcess()
        {
            // Assigned through the type before the manager is built; it differs from the 9188 used
            // by the other Launcher test class.
            InstrumentMngr.Port = 9187;
            using (var mngr = new InstrumentMngr(false))
            {
                mngr.Factory.CreateMultipleInstance("EchoVI", typeof(Echo));
                // The client prints two lines: the echo's process id, which is this process
                // because the object lives here, and whether a lookup by IDisposable, which Echo
                // does not implement, gives null.
                var client = Process.Start(new ProcessStartInfo(typeof(Echo).Assembly.Location, "client " + mngr.FactoryAddress + " EchoVI")
                                           { UseShellExecute = false, RedirectStandardOutput = true });
                string output = client.StandardOutput.ReadToEnd();
                Assert.True(client.WaitForExit(30000));

                Assert.Equal(new[] { Process.GetCurrentProcess().Id.ToString(), "True" }, output.Trim().Split('\n'));
                // The client passed a string as the constructor argument, yet the test expects the
                // object's Factory to be the manager's own factory.
                var fromClient = (Echo)mngr.Factory.GetMultipleInstanceOf("FromClient", typeof(IEcho));
                Assert.Same(mngr.Factory, fromClient.Factory);
            }
        }

        [Fact]
        public void ObjectHandedOutOutlivesAnIdleSpell()
        {
            var echo = (Echo)new Factory().CreateMultipleInstance("VI", typeof(Echo));
            RemotingServices.Marshal(echo);
            var lease = (ILease)RemotingServices.GetLifetimeService(echo);
            // More than a year left on the lease lets the marshalled object outlive long spells
            // without calls.
            Assert.True(lease.CurrentLeaseTime > TimeSpan.FromDays(365));
            RemotingServices.Disconnect(echo);
        }

        [Fact]
        public void SameKeyAndTypeReplacesAndDisposeGoesByAssignableType()
        {
            var factory = new Factory();
            var first = (Disposable)factory.CreateMultipleInstance("VI", typeof(Disposable));
            // Same key and same type, so this instance takes the place of the first.
            var second = factory.CreateMultipleInstance("VI", typeof(Disposable));

            Assert.Same(second, factory.GetMultipleInstanceOf("VI", typeof(IDisposable)));
            // The lookup goes by IDisposable, which Disposable implements. Only the current
            // holder, second, gets disposed, and afterwards no type finds anything under "VI".
            factory.DisposeMultipleInstanceOf("VI", typeof(IDisposable));
            Assert.False(first.Disposed);
            Assert.True(((Disposable)second).Disposed);
            Assert.Null(factory.GetMultipleInstanceOf("VI", typeof(object)));
        }
    }
}
