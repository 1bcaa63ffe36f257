/*
 * Tracks running requests under generated keys so each can be cancelled by key and its caller's
 * callbacks fire at most once. ExecuteAndManage stores the request and its original blocks,
 * installs wrappers routing to the Handle methods, and starts it; the first outcome removes every
 * entry for its key. The four dictionaries change only under one lock, while callbacks and Cancel
 * run outside it.
 */
namespace Infragistics
{
public class SimpleRequestManager
{
	public const string ContextManagerKey = "SimpleRequestManager";
	private static SimpleRequestManager _manager;
	private CPDictionary _currentActiveRequests;
	private CPDictionary _successBlocksLookup;
	private CPDictionary _errorBlocksLookup;
	private CPDictionary _downloadedBlocksLookup;
	private string _contextId;
	/// <summary>
	/// The argument is not used: the shared instance is built with the parameterless constructor,
	/// so its ContextId is null.
	/// </summary>
	public static SimpleRequestManager Manager(string contextId)
	{
		if (_manager == null)
		{
			_manager = new SimpleRequestManager();
		}
		return _manager;
	}
	public SimpleRequestManager() : this(null)
	{
	}
	private readonly object lockO = new object();

	public SimpleRequestManager(string contextId)
	{
		_contextId = contextId;
		_currentActiveRequests = new CPDictionary();
		_successBlocksLookup = new CPDictionary();
		_downloadedBlocksLookup = new CPDictionary();
		_errorBlocksLookup = new CPDictionary();
	}
	public string ContextId => _contextId;
	public string ExecuteAndManage(Request request)
	{
		// The original blocks are read and stored before SetBlocks replaces them, and registration
		// finishes before Execute, so a callback raised during Execute already finds its entry.
		string key = NativeStringUtility.GenerateUID();
		request.Identifier = key;
		lock (lockO)
		{
			if (request.SuccessBlock != null)
			{
				_successBlocksLookup[key] = request.SuccessBlock;
			}
			if (request.ErrorBlock != null)
			{
				_errorBlocksLookup[key] = request.ErrorBlock;
			}
			if (request.DownloadBlock != null)
			{
				_downloadedBlocksLookup[key] = request.DownloadBlock;
			}
			_currentActiveRequests[key] = request;
		}
		request.SetBlocks(delegate(RequestBase r, object o)
		{
			HandleRequestSuccess((Request)r, o, key);
		}, delegate(RequestBase r, CloudError e)
		{
			HandleRequestError((Request)r, e, key);
		}, delegate(RequestBase r, string path)
		{
			HandleRequestDownloaded((Request)r, path, key);
		});
		request.Execute();
		return key;
	}
	/// <summary>
	/// Looks up and cleans up under the lock, then calls outside it; cleanup drops all three
	/// blocks, so a later success, error or download for this key finds nothing.
	/// </summary>
	private void HandleRequestSuccess(Request r, object o, string key)
	{
		RequestSuccessBlock requestSuccessBlock = null;
		lock (lockO)
		{
			requestSuccessBlock = (RequestSuccessBlock)_successBlocksLookup.Get(key);
			CleanupRequestNew(key);
		}
		if (requestSuccessBlock != null)
		{
			requestSuccessBlock(r, o);
		}
	}
	private void HandleRequestError(Request r, CloudError e, string key)
	{
		RequestErrorBlock requestErrorBlock = null;
		lock (lockO)
		{
			requestErrorBlock = (RequestErrorBlock)_errorBlocksLookup.Get(key);
			CleanupRequestNew(key);
		}
		if (requestErrorBlock != null)
		{
			requestErrorBlock(r, e);
		}
	}
	private void HandleRequestDownloaded(Request r, string path, string key)
	{
		SessionRequestFileDownloadedBlock sessionRequestFileDownloadedBlock = null;
		lock (lockO)
		{
			sessionRequestFileDownloadedBlock = (SessionRequestFileDownloadedBlock)_downloadedBlocksLookup.Get(key);
			CleanupRequestNew(key);
		}
		if (sessionRequestFileDownloadedBlock != null)
		{
			sessionRequestFileDownloadedBlock(r, path);
		}
	}
	/// <summary>
	/// Callers must hold lockO; returns null for an unknown or already cleaned key, which makes
	/// repeated cancels and late callbacks no-ops.
	/// </summary>
	private Request CleanupRequestNew(string key)
	{
		Request request = (Request)_currentActiveRequests.Get(key);
		if (request == null)
		{
			return null;
		}
		NativeDictionaryUtility.RemoveValue(_currentActiveRequests, key);
		NativeDictionaryUtility.RemoveValue(_successBlocksLookup, key);
		NativeDictionaryUtility.RemoveValue(_errorBlocksLookup, key);
		NativeDictionaryUtility.RemoveValue(_downloadedBlocksLookup, key);
		return request;
	}
	/// <summary>
	/// Entries are removed before Cancel runs, so any wrapper block the cancel triggers finds
	/// nothing to call.
	/// </summary>
	public void CancelRequest(string key)
	{
		Request request = null;
		lock (lockO)
		{
			request = CleanupRequestNew(key);
		}
		if (request != null)
		{
			request.Cancel();
		}
	}
	/// <summary>
	/// Takes a snapshot of keys under the lock and cancels each; requests that finish meanwhile are
	/// skipped by CancelRequest.
	/// </summary>
	public void Reset()
	{
		CPList keys = null;
		lock (lockO)
		{
			keys = NativeDictionaryUtility.GetKeys(_currentActiveRequests);
		}
		for (int i = 0; i < keys.Count; i++)
		{
			string key = (string)keys[i];
			CancelRequest(key);
		}
	}
}
}
