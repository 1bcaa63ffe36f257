/*
 * Defines the contracts the request layer calls out through: a push handler that receives JSON
 * parse events one at a time, a session delegate that receives a session task's completion,
 * failure, progress, downloaded files and long-running ids and is asked for credentials and header
 * handling, OAuth callbacks for token updates and browser logins, and the request, refresh-factory
 * and account-storage abstractions. SessionDelegate.ResolveJsonPushEventHandler is where a
 * JsonPushEventHandler is obtained, and IRequestFactory.CreateRefreshRequest takes an
 * OAuthTokenStateCallback that receives either the found TokenState or an error.
 */
using System;

namespace Infragistics
{
  /// <summary>
  /// Start and end calls for documents, dictionaries and arrays bracket the content; DidMapKey
  /// supplies a dictionary key, and scalars arrive through the typed DidAdd methods, integers as
  /// long and floating values as double.
  /// </summary>
  public interface JsonPushEventHandler
  {
    void DidStartDocument();
    void DidEndDocument();
    void DidStartDictionary();
    void DidEndDictionary();
    void DidStartArray();
    void DidEndArray();
    void DidMapKey(string key);
    void DidAddNull();
    void DidAddBoolean(bool value);
    void DidAddString(string value);
    void DidAddFloat(Double value);
    void DidAddInteger(long value);
  }

  public interface OAuthDelegate
  {
    void TokenStateUpdated(TokenState token);
    OAuthKeys ResolveKeys(CloudProviderType provider);
  }
  public interface SessionDelegate
  {
    void SessionFailedWithError(SessionTask task, CloudError error);
    void SessionComplete(SessionTask task, object response);
    void SessionDownloadUpdate(SessionTask task, Int64 bytes, Int64 totalBytes);
    void SessionUploadUpdate(SessionTask task, Int64 bytes, Int64 totalBytes);
    void SessionFileDownloaded(SessionTask task, string location);
    void SessionLongRunningResponseReceived(SessionTask task, string longRunningId);
    JsonPushEventHandler ResolveJsonPushEventHandler();
    String ResolveChallengeDomain();
    String ResolveChallengeUsername();
    String ResolveChallengePassword();
    bool ProcessHeaders(int statusCode, CPDictionary headers);
    void ProcessResponseStream(System.IO.Stream stream, ExecutionBlock block);
    void ReceivedResponse(int statusCode, CPDictionary headers);
    bool SessionSupportsLongRunningResponse();
  }

  public interface OAuthTokenStateCallback
  {
    void FoundTokenState(TokenState tokenState);
    void TokenStateError(CloudError error);
  }

  public interface OAuthLoginWebRequestDelegate
  {
    bool CheckURLForAccessCode(string url, string redirectUri);
    void LogoutFinished();
    void FailedToNavigate(bool isRecoverable);
    bool ShouldUseNativeBrowser();
  }

  public interface NativeWebBrowserInterface
  {
    void Navigate(Uri uri, OAuthLoginWebRequestDelegate callback);
    void LogoutInBrowser(string url, OAuthLoginWebRequestDelegate callback);
  }
  public interface IRequest
  {
    void Execute();
    void Cancel();
    bool IsCanceled { get; }
  }
  public interface IOAuthRequest : IRequest
  {
    Infragistics.TokenState TokenState { get; set; }
    void Error(CloudError error);
  }

  public interface IRequestFactory
  {
    IRequest CreateRefreshRequest(TokenState tokenState, OAuthProvider provider, OAuthTokenStateCallback callback, bool elevated);
    OAuthKeys ResolveKeys(CloudProviderType cloudProviderType);
  }

  public interface IOAuthAccountStorage
  {
    void UpdateTokenState(GenericOAuthTokenState tokenState);
  }
}
