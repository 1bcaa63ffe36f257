// Stand-in for the SharePoint REST API (<site>/_api/...), answered from the server's folder.
namespace CloudServerStub
{
	public sealed partial class CloudServer
	{
		private bool SharePoint(Call call)
		{
			return false;
		}
	}
}
