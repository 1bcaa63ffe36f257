/*
 * Holds a context id and an OAuthDelegate marked Weak; Utility returns a lazily created shared
 * instance, and the public constructor makes separate ones.
 */
namespace Infragistics
{
public class RequestDelegateManager
{
	public const string ContextManagerKey = "RequestDelegateManager";
	private static RequestDelegateManager _manager;
	private string _contextId;
	[Weak]
	private OAuthDelegate _oAuthDelegate;
	[Weak]
	public OAuthDelegate OAuthDelegate
	{
		get
		{
			return _oAuthDelegate;
		}
		set
		{
			_oAuthDelegate = value;
		}
	}
	public static RequestDelegateManager Utility()
	{
		return Utility(null);
	}
	/// <summary>
	/// The context id is used only when the shared instance is first created; later calls return it
	/// unchanged whatever id they pass.
	/// </summary>
	public static RequestDelegateManager Utility(string contextId)
	{
		if (_manager == null)
		{
			_manager = new RequestDelegateManager(contextId);
		}
		return _manager;
	}
	public RequestDelegateManager(string contextId)
	{
		_contextId = contextId;
	}
	public string ContextId => _contextId;
}
}
