/*
 * Moves blocks off or onto the UI thread. ExecuteOnMainThread first uses an installed
 * ExecuteOnMainThreadBlock dispatcher, then the SynchronizationContext captured by SaveUIThread,
 * and otherwise runs the block inline. SaveUIThread must therefore run on the UI thread before the
 * context path can take effect. RunLaterOnMainThread joins a one-shot CPTimer to that dispatch,
 * and Lock and Sleep wrap the framework primitives.
 */
namespace Infragistics
{
    public class NativeThreadUtility
    {
        public static CallbackBlock ExecuteOnMainThreadBlock;
        private static System.Threading.SynchronizationContext _synchronizationContext;

        public static void ExecuteOnBackgroundThread(string name, ExecutionBlock block)
        {
            // Each call starts a new dedicated thread; only ThreadAbortException is caught, so any
            // other exception from block escapes the thread.
            System.Threading.Thread thread = new System.Threading.Thread(delegate ()
            {
                try
                {
                    System.Threading.Thread.CurrentThread.IsBackground = true;
                    block();
                }
                catch (System.Threading.ThreadAbortException)
                {
                    //ignore thread abort
                }
            });
            if (null != name)
            {
                thread.Name = name;
            }
            thread.Start();
        }

        /// <summary>
        /// With no dispatcher installed, the block is posted to the saved UI context when called off it;
        /// otherwise it runs at once on the calling thread.
        /// </summary>
        public static void ExecuteOnMainThread(ExecutionBlock block)
        {
            if (ExecuteOnMainThreadBlock != null)
            {
                ExecuteOnMainThreadBlock(block);
            } else if (_synchronizationContext != null && System.Threading.SynchronizationContext.Current != _synchronizationContext)
            {
                // Post queues the block and returns at once, so the caller carries on before block
                // has run.
                _synchronizationContext.Post(delegate (object state) { block(); }, null);
            } else
            {            
                block();
            }
        }

        public static void RunLaterOnMainThread(double duration, ExecutionBlock block)
        {
            CPTimer t = new CPTimer();
            t.StartAndFireOnce(duration, delegate ()
            {
                ExecuteOnMainThread(delegate ()
                {
                    block();
                });
                // The timer is stopped from inside its own callback once the block has been handed
                // over; when the context path is taken, block may still run after Stop.
                t.Stop();
            });

        }

        public static void Sleep(int millisecondsTimeout)
        {
            System.Threading.Thread.Sleep(millisecondsTimeout);
        }

        public static void Lock(object lockObject, ExecutionBlock block)
        {
            lock (lockObject)
            {
                block();
            }
        }

        public static void SaveUIThread()
        {
            // "capture" the current context
            _synchronizationContext = System.Threading.SynchronizationContext.Current;
        }

    }
}
