// Stands in for System.Windows.Threading.Dispatcher of WindowsBase (its Mono version throws NotImplementedException on Invoke).
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher current;

        private readonly Thread thread = Thread.CurrentThread;
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        public static Dispatcher CurrentDispatcher => current ?? (current = new Dispatcher());

        public object Invoke(Delegate method)
        {
            object result = null;
            Exception error = null;
            // Without a captured context, the delegate runs on the calling thread, unlike WPF's
            // Dispatcher, which always runs it on its own thread.
            if (thread == Thread.CurrentThread || context == null)
                Run(method, ref result, ref error);
            else
                context.Send(_ => Run(method, ref result, ref error), null);
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        private static void Run(Delegate method, ref object result, ref Exception error)
        {
            try
            {
                result = method.DynamicInvoke();
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                error = ex.InnerException;
            }
        }
    }
}
