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

        private readonly SynchronizationContext context;

        private Dispatcher()
        {
            Thread = Thread.CurrentThread;
            context = SynchronizationContext.Current;
        }

        public static Dispatcher CurrentDispatcher => current ?? (current = new Dispatcher());

        public Thread Thread { get; }

        public bool CheckAccess() => Thread == Thread.CurrentThread;

        public object Invoke(Delegate method, params object[] args)
        {
            object result = null;
            Exception error = null;
            if (CheckAccess() || context == null)
                Run(method, args, ref result, ref error);
            else
                context.Send(_ => Run(method, args, ref result, ref error), null);
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        private static void Run(Delegate method, object[] args, ref object result, ref Exception error)
        {
            try
            {
                result = method.DynamicInvoke(args);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                error = ex.InnerException;
            }
        }
    }
}
