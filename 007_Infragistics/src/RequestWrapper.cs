/*
 * Wraps another Request and forwards execution, cancellation, the cancel block, the block setter
 * and the block getters to it, so the inner Request must be assigned before any of these is used.
 */
namespace Infragistics
{
public class RequestWrapper : Request
{
	public Request Request { set; get; }

	public override bool IsCanceled
	{
		get
		{
			return Request.IsCanceled;
		}
		protected set
		{
			base.IsCanceled = value;
		}
	}

	public override ExecutionBlock CanceledBlock
	{
		get
		{
			return Request.CanceledBlock;
		}
		set
		{
			Request.CanceledBlock = value;
		}
	}

	public override RequestSuccessBlock SuccessBlock => Request.SuccessBlock;

	public override RequestErrorBlock ErrorBlock => Request.ErrorBlock;

	public override SessionRequestFileDownloadedBlock DownloadBlock => Request.DownloadBlock;

	/// <summary>
	/// Passes nulls to the base constructor; except for the IsCanceled setter, the overrides read
	/// and write the inner Request, not the base.
	/// </summary>
	public RequestWrapper() : base(null, null)
	{
	}

	public override void SetBlocks(RequestSuccessBlock success, RequestErrorBlock error, SessionRequestFileDownloadedBlock downloaded)
	{
		Request.SetBlocks(success, error, downloaded);
	}

	public override void Execute()
	{
		Request.Execute();
	}

	public override void Cancel()
	{
		Request.Cancel();
	}
}
}
