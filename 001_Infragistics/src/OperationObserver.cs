namespace Infragistics
{
    /// <summary>
    /// Counts pending steps across a tree. A child's steps also count on every ancestor, and a
    /// child that is still open holds one step on its parent.
    /// </summary>
    public class OperationObserver
    {
        private ExecutionBoolBlock _onComplete;
        private int _count;
        private bool _hasErrors;
        private CPList _children;
        private OperationObserver _parent;
        private bool _holdReleased;

        public OperationObserver(ExecutionBoolBlock onComplete) : this(onComplete, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the OperationObserver class.
        /// </summary>
        public OperationObserver(ExecutionBoolBlock onComplete, OperationObserver parentTracker)
        {
            this._children = new CPList();

            this._parent = parentTracker;
            this._onComplete = onComplete;

            if (parentTracker != null)
            {
                parentTracker._children.Add(this);
                // This step stands for the child itself and is released once the child completes.
                parentTracker.EnterStep();
            }
        }

        public bool HasErrors
        {
            get { return this._hasErrors; }
        }

        /// <summary>
        /// Returns the parent OperationObserver for this OperationObserver if it exists, else null
        /// </summary>
        public OperationObserver Parent
        {
            get { return this._parent; }
        }

        /// <summary>
        /// Notes that there is also an ongoing operation for this observer.
        /// </summary>
        public void EnterStep()
        {
            if (this._parent != null)
            {
                this._parent.EnterStep();
            }

            // Every ExitStep must match an EnterStep. Without that, the count goes below zero and
            // completion never fires again.
            this._count++;
        }

        private bool IsComplete
        {
            get { return this._count == 0 && this._children.Count == 0; }
        }

        /// <summary>
        /// Specifies that an operation has finished.
        /// </summary>
        /// <param name="wasError">Whether the operation completed with an error</param>
        public void ExitStep(bool wasError)
        {
            if (wasError)
            {
                this._hasErrors = true;
            }

            this._count--;

            // Completion fires each time the count returns to zero with no open children, so it
            // can fire more than once.
            bool isComplete = this.IsComplete;

            if (isComplete)
            {
                this._onComplete.Invoke(this._hasErrors);
            }

            if (this._parent != null)
            {
                // This releases the step that was forwarded to the parent when this child entered.
                this._parent.ExitStep(wasError);

                if (isComplete && !this._holdReleased)
                {
                    this._holdReleased = true;
                    // The child is removed before its own step is released, so that step can bring
                    // the parent to completion.
                    this._parent._children.Remove(this);
                    this._parent.ExitStep(wasError);
                }
            }
        }
    }
}
