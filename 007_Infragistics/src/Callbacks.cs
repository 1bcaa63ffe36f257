/*
 * Declares the delegate types used as callbacks across the request layer: completion handlers that
 * receive a list, dictionary, JSON object, file, user info, permissions or error, progress
 * reporters with a byte count and a total, and hooks that return a value to steer a request, such
 * as header processing, object processing, credentials and pre-execute. Every delegate carries the
 * DontTranslate attribute.
 */
namespace Infragistics
{
  [DontTranslate]
  public delegate void ItemsBlock(CPList items);
  [DontTranslate]
  public delegate void FileDownloadedBlock(string path);
  [DontTranslate]
  public delegate void DictionaryBlock(CPDictionary dict);
  [DontTranslate]
  public delegate void JSONObjectBlock(CPJSONObject json);
  [DontTranslate]
  public delegate void TokenRecievedBlock(TokenState token);
  [DontTranslate]
  public delegate void ProgressFileBlock(long bytes, long total);
  [DontTranslate]
  public delegate void FileDownloadedIfModifiedBlock(bool modified, string path, string versionString);
  [DontTranslate]
  public delegate void CloudAccountUserInfoBlock(CloudAccountUserInfo userInfo);
  [DontTranslate]
  public delegate void CloudFileBlock(CloudFile file);
  [DontTranslate]
  public delegate void CloudFileBoolBlock(CloudFile file, bool finished);
  [DontTranslate]
  public delegate void CloudFilesBlock(CPList files);
  [DontTranslate]
  public delegate void CloudErrorBlock(CloudError error);
  [DontTranslate]
  public delegate void CloudFilePermissionsBlock(CloudFilePermissions permissions);
  /// <summary>
  /// Returns a bool built from the status code and header dictionary, unlike the void completion
  /// blocks; SessionDelegate.ProcessHeaders has the same shape.
  /// </summary>
  [DontTranslate]
  public delegate bool ProcessHeadersBlock(int statusCode, CPDictionary dict);
  [DontTranslate]
  public delegate object ProcessObjectBlock(object o);
  [DontTranslate]
  public delegate void ProcessResponseStreamBlock(RequestBase request, System.IO.Stream stream, ExecutionBlock callback);
  [DontTranslate]
  public delegate RQCredentials ProvideCredentialsBlock();
  [DontTranslate]
  public delegate void RequestErrorBlock(RequestBase request, CloudError error);
  [DontTranslate]
  public delegate bool RequestErrorInterceptorBlock(GenericRequest request, CloudError e);
  /// <summary>
  /// Receives the request and its completion block and returns an IRequest, so the request handed
  /// back may be other than the one passed in.
  /// </summary>
  [DontTranslate]
  public delegate IRequest RequestPreExecuteBlock(GenericRequest request, ExecutionBlock completionBlock);
  [DontTranslate]
  public delegate void RequestSuccessBlock(RequestBase request, object obj);
  [DontTranslate]
  public delegate void SessionRequestFileDownloadedBlock(RequestBase request, string path);
  [DontTranslate]
  public delegate void SessionRequestProgressUpdateBlock(RequestBase request, long bytes, long total);
}
