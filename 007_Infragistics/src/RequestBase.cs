/*
 * Root request contract: subclasses supply Execute and Cancel, and only subclasses can set
 * IsCanceled.
 */
namespace Infragistics
{
	public abstract class RequestBase : IRequest
	{
		public abstract void Execute();

        public abstract void Cancel();
        public virtual bool IsCanceled
        {
            get;
            protected set;
        }

        public virtual ExecutionBlock CanceledBlock { get; set; }
    }
}
