/*
 * Holds a URLRequest together with its callback delegate and its task and session types.
 */
namespace Infragistics
{
	public class SessionTask
	{
		public SessionDelegate sessionDelegate;
		public URLRequest request;
		public SessionTaskType taskType;
		public SessionType type;

		public string UserName;
		public string password;
		public string domain;
	}
}
