/*
 * Tracks the running CPTimer objects of one context, keyed by UniqueId, so they can all be stopped
 * together when the context goes away. Timers that have a context id add themselves here when
 * started and remove themselves in Stop.
 */
namespace Infragistics
{
	public class CPTimerManager : IContextualManager
    {
        public static CPTimerManager Manager(string contextId) {
            return (CPTimerManager)CPContextManager.ResolveManager(contextId, ContextManagerKey);
        }

        public const string ContextManagerKey = "CPTimerManager";

        private CPDictionary _runningTimers;
        private bool _ignoreUpdates;
        private string _contextId;

        public CPTimerManager(string contextId) 
        {
            this._contextId = contextId;
            this._runningTimers = new CPDictionary();
        }

	    public void AddRunningTimer(CPTimer timer)
	    {
            // A timer restarted with the same id replaces its earlier entry.
            this._runningTimers[timer.UniqueId] = timer;
	    }

	    public void RemoveRunningTimer(string timerId)
	    {
		    if ( !this._ignoreUpdates )
		    {
                NativeDictionaryUtility.RemoveValue(this._runningTimers, timerId);
		    }
	    }

        public string ContextId {get { return _contextId; }}

	    public void ContextRemoved()
	    {
		    // Stop on each timer calls back into RemoveRunningTimer. This flag turns those calls
		    // into no-ops, so the dictionary is not changed while its keys are walked, and the
		    // flag stays set afterwards.
		    this._ignoreUpdates = true;

            // Clear out all timers as we are no longer visible
            CPList timerKeys = NativeDictionaryUtility.GetKeys(this._runningTimers);
            for (int i = 0; i < timerKeys.Count; i++)
            {
                string key = (string) timerKeys[i];
                ((CPTimer) this._runningTimers[key]).Stop();
            }

            // All entries are dropped in one step once every timer has been stopped.
            this._runningTimers.Clear();
	    }

        public void ContextReset()
        {
            
        }
    }
}
