/*
 * Cancelling one signal also cancels every signal chained to it. Cancel sets the flag once, under
 * a lock on the chained list, and then cancels each chained signal after the lock is released.
 * Chain registers a signal and cancels it at once if this signal is already cancelled.
 */
namespace Infragistics
{
    /**************************************************************/
    public class CancellationSignal
    {
        /// <summary>
        /// The list is both the set of chained signals and the lock object that guards it and the
        /// flag.
        /// </summary>
        private CPList _chained = new CPList();
        private bool _isCancelled;

        /**************************************************************/
        public bool IsCancelled()
        {
            lock (_chained)
            {
                return _isCancelled;
            }
        }

        /**************************************************************/
        public void Cancel()
        {
            CPList chainedCopy = null;
            lock (_chained)
            {
                // Only the first Cancel gets past this check. A repeated Cancel leaves chainedCopy
                // null and does nothing, which also stops a cycle of chained signals from
                // recursing forever.
                if (!_isCancelled)
                {
                    _isCancelled = true;
                    chainedCopy = ArrayUtility.CopyCPList(_chained);
                }
            }

            // The chained signals are cancelled outside the lock, so their own Cancel calls never
            // run while this signal's lock is held.
            if (chainedCopy != null)
            {
                for (int i = 0; i < chainedCopy.Count; i++)
                {
                    ((CancellationSignal)chainedCopy[i]).Cancel();
                }
            }
        }

        /**************************************************************/
        public void Chain(CancellationSignal c)
        {
            bool triggerCancelled = false;
            lock (_chained)
            {
                _chained.Add(c);
                if (_isCancelled)
                {
                    triggerCancelled = true;
                }
            }

            // If this signal was already cancelled, the new signal is cancelled right away, also
            // outside the lock.
            if (triggerCancelled)
            {
                c.Cancel();
            }
        }
    }
}
