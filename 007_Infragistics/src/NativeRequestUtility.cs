/*
 * Connects the shared networking layer to System.Net and supplies assorted platform helpers.
 * CreateSession wraps a URLRequest, whose webRequest comes from CreateRequest, in a SessionTask.
 * ExecuteTask runs that task on the thread pool: WriteRequestBody sends any body, then the data or
 * download runner reads the response according to its declared type. Results, saved files and
 * CloudError values reach the SessionDelegate through InvokeCallback, on the main thread unless
 * that is turned off. The other members cover Base64, URL and HTML encoding, hashing, byte joins
 * and file and folder paths, mostly as instance members reached through Utility().
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Runtime;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Infragistics
{
	public class NativeRequestUtility
	{
		#region Static Methods

		private static NativeRequestUtility _utility = null;
		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards; because
		/// the constructor is private, this is how callers obtain one.
		/// </summary>
		public static NativeRequestUtility Utility()
		{
			if (_utility == null)
			{
				_utility = new NativeRequestUtility();
			}

			return _utility;
		}

		#endregion


		#region Methods

		private NativeRequestUtility()
		{
			// Callbacks default to the main thread, but InvokeCallback also requires the request's
			// own flag, so either flag can keep a callback on the worker thread.
			ExecuteCallbacksOnMainThread = true;
		}

		/// <summary>
		/// The argument must be a byte[]; any other array type fails the cast with
		/// InvalidCastException.
		/// </summary>
		public string Base64EncodeByteArray(Array val)
		{
			return Convert.ToBase64String((byte[])val);
		}

		public string Base64Encode(string val)
		{
			if (val == null)
			{
				return null;
			}

			return Convert.ToBase64String(Encoding.UTF8.GetBytes(val));
		}

		/// <summary>
		/// Returns null both for null input and for text that is not valid Base64, so callers
		/// cannot tell the two apart; the decoded bytes are read as UTF-8.
		/// </summary>
		public string Base64Decode(string val)
		{
			if (val == null)
			{
				return null;
			}

			try 
			{
				var ret = Convert.FromBase64String(val);
				return Encoding.UTF8.GetString(ret);
			}
			catch (System.FormatException)
			{
				return null;
			}
		}

		public string HTMLEncodeString(string val)
		{
			return System.Web.HttpUtility.HtmlEncode(val);
		}

		public string HTMLDecodeString(string val)
		{
			return System.Web.HttpUtility.HtmlDecode(val);
		}

		/// <summary>
		/// Percent-encodes val as a URI data component, and null comes back as null. Each character
		/// is escaped independently, so encoding fixed-size pieces and joining them yields the same
		/// text as encoding the whole string at once.
		/// </summary>
		public string URLEncodeString(string val)
		{
			if (val == null) {
				return val;
			}


			var chunkSize = 2000;

			if (val != null && val.Length > chunkSize)
			{
				var builder = new StringBuilder();
				var index = 0;
				while (val.Length > index)
				{
					// Example: 4500 characters give pieces of 2000, 2000 and 500. If position 1999
					// holds a high surrogate, the first piece shrinks to 1999 characters and the
					// pair moves whole into the next piece.
					var length = Math.Min(chunkSize, val.Length - index);
					// A piece ends before a surrogate pair rather than between its two halves.
					if (index + length < val.Length && char.IsHighSurrogate(val[index + length - 1]))
					{
						length--;
					}
					builder.Append(Uri.EscapeDataString(val.Substring(index, length)));
					index = index + length;
				}
				return builder.ToString();
			}
			else
			{
				return Uri.EscapeDataString(val);
			}
		}

		public string URLStringByAddingPercentEncoding(string val)
		{
			return val;

		}
		/// <summary>
		/// Reverses percent-encoding. Strings of up to 2000 characters are unescaped in one call.
		/// Longer ones are unescaped in chunks of about 2000 characters, with each border moved so
		/// that no escape sequence, and no run of escapes forming one UTF-8 character, is split.
		/// Null input reaches Uri.UnescapeDataString, which throws ArgumentNullException.
		/// </summary>
		public string URLDecodeString(string val)
		{
			var chunkSize = 2000;

			if (val != null && val.Length > chunkSize)
			{
				var index = 0;
				var builder = new StringBuilder();
				while (val.Length > index)
				{
					// Takes the next 2000 characters, or whatever remains when fewer are left.
					string substr = val.Substring(index).Length > chunkSize ? val.Substring(index, chunkSize) : val.Substring(index);
					// When using a pct-encoded string as raw data we want to ensure percent encoded strings are not split across chunks
					// https://www.ietf.org/rfc/rfc1738.txt - pages 2-3 and 8 state, "When used in a context where an octet need not be encoded, a conformant URL processor should interpret a pct-encoded octet as the character which it represents."
					// https://www.ietf.org/rfc/rfc2396.txt - page 9-10 have the same guidance.
					int lastPercentIndex = substr.Length == chunkSize ? substr.IndexOf("%", substr.Length - 4, StringComparison.InvariantCulture) : -1;
					// Only a full chunk is searched, and only in its last four characters, where
					// an escape could be cut. Example: with "%C3%A9" at positions 1995 to 2000,
					// the search finds '%' at 1998. 'A' marks a continuation byte and position
					// 1995 holds '%', so the cut moves to 1995 and the whole sequence starts the
					// next chunk.
					if (lastPercentIndex > -1)
					{
						// Step back over up to three UTF-8 continuation bytes so all escapes of one character stay together.
						for (int step = 0; step < 3 && substr[lastPercentIndex - 3] == '%'
							&& index + lastPercentIndex + 1 < val.Length
							&& "89ABab".IndexOf(val[index + lastPercentIndex + 1]) > -1; step++)
						{
							lastPercentIndex -= 3;
						}
						// The chunk is cut just before the escape at lastPercentIndex, so that
						// escape begins the next chunk.
						substr = val.Substring(index).Length > lastPercentIndex ? val.Substring(index, lastPercentIndex) : val.Substring(index);
					}
					
					builder.Append(Uri.UnescapeDataString(substr));
					// Advancing by the possibly shortened length puts every character in exactly
					// one chunk.
					index = index + substr.Length;
				}

				return builder.ToString();
			}
			else
			{
				return Uri.UnescapeDataString(val);
			}
		}

		/// <summary>
		/// When set, for example to "http://127.0.0.1:5000", every request goes to this base
		/// instead, with the original host as the first path segment:
		/// "https://api.box.com/2.0/users/me" becomes "http://127.0.0.1:5000/api.box.com/2.0/users/me".
		/// Null, the default, sends requests to the URLs as the code names them.
		/// </summary>
		public static string BaseURLOverride { get; set; }

		/// <summary>
		/// Applies BaseURLOverride. The URL is returned unchanged when there is no override, when
		/// url is null, when it already starts with the override (ignoring case), or when it is not
		/// an absolute http or https URL. Otherwise the host, with any non-default port, plus the
		/// path and query are appended to the trimmed base; a fragment is not carried over.
		/// </summary>
		public static string ResolveRequestURL(string url)
		{
			string baseURL = BaseURLOverride;
			if (baseURL == null || url == null || url.StartsWith(baseURL, StringComparison.OrdinalIgnoreCase))
				return url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return url;
			return baseURL.TrimEnd('/') + "/" + uri.Authority + uri.PathAndQuery;
		}

		public void ResetCredentialsCache() {
		}

		/// <summary>
		/// Builds the WebRequest for urlRequest without sending it. If WebRequest.Create throws,
		/// for example on a malformed URL, the delegate receives SessionFailedWithError with a null
		/// task and the method returns null. After that, the method, Authorization, challenge
		/// credentials, headers, content type and length, and timeout are applied in that order.
		/// </summary>
		public WebRequest CreateRequest(string url, URLRequest urlRequest, string method, string contentType,
			SessionType type, SessionDelegate del)
		{
			WebRequest request = null;
			
			try
			{
				request = WebRequest.Create(ResolveRequestURL(url));

				var httpRequest = request as HttpWebRequest;
				if (httpRequest != null)
				{
					// A fresh container exists only in Request cookie mode. The Cookie branch
					// below needs it; in any other mode a Cookie header is added as a plain header
					// instead.
					if (urlRequest.cookieStorageMode == CookieStorageMode.Request)
					{
						httpRequest.CookieContainer = new CookieContainer();
					}
					httpRequest.AllowAutoRedirect = urlRequest.allowAutoRedirect;
					// Responses compressed with gzip or deflate are unpacked before any reader
					// sees them.
					httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
				}
			} catch (Exception e)
			{
				var err = new CloudError();
				err.ErrorMessage = e.Message;
				err.NativeError = e;

				del.SessionFailedWithError(null, err);

				return null;
			}

			if (method != null)
			{
				request.Method = method;
			}
			var authorization = urlRequest.authorization;
			// A prebuilt Authorization value from the URLRequest is added verbatim.
			if (authorization != null)
			{
				request.Headers.Add("Authorization", authorization);
			}

			// Network credentials are attached only when the delegate supplies a non-empty
			// username and a non-empty password; the domain is fetched only in that case.
			if (del != null)
			{
				var username = del.ResolveChallengeUsername();
				var password = del.ResolveChallengePassword();
				if (username != null && username.Length > 0 && password != null && password.Length > 0)
				{
					var domain = del.ResolveChallengeDomain();
					request.Credentials = new NetworkCredential(username, password, domain);
				}
			}

			// Stays 0 unless a Content-Length header is given; WriteRequestBody replaces it
			// whenever it sends a body.
			var contentLength = 0L;

			var headersDict = urlRequest.additionalHeaders;
			if (headersDict != null)
			{
				// We add a new key/value header pair instead of using request.Headers.Set because that was leading to HTTP 413
				// https://stackoverflow.com/questions/11587081/raw-post-http-web-request-leads-to-http-413-error
				var isHttpRequest = request is HttpWebRequest;
				// Headers that HttpWebRequest exposes as properties are routed to those properties
				// rather than into Headers. Content-Type and Content-Length are held for the steps
				// below, and every other header is appended. All names except Accept are matched
				// ignoring case.
				foreach (var key in headersDict.Keys)
				{
					var keyVal = (string)headersDict[key];
					if (key == "Accept" && isHttpRequest)
					{
						(request as HttpWebRequest).Accept = keyVal;
					}
					else if ("Content-Type".ToLower().Equals(key.ToLower()))
					{
						// A Content-Type header replaces the contentType argument.
						contentType = keyVal;
					}
					else if ("Content-Length".ToLower().Equals(key.ToLower()))
					{
						// long.Parse throws on a non-numeric value, and nothing here catches it,
						// so the exception reaches the caller.
						contentLength = long.Parse(keyVal);
					}
					else if ("User-Agent".ToLower().Equals(key.ToLower()) && isHttpRequest)
					{
						(request as HttpWebRequest).UserAgent = keyVal;
					}
					else if ("Host".ToLower().Equals(key.ToLower()) && isHttpRequest)
					{
						(request as HttpWebRequest).Host = keyVal;
					}
					else if ("Cookie".ToLower().Equals(key.ToLower()) 
						&& urlRequest.cookieStorageMode == CookieStorageMode.Request 
						&& isHttpRequest)
					{
						// Each name=value pair in the header becomes a cookie in the request's
						// container, scoped to the request host.
						AddCookies(request.RequestUri,
						           (request as HttpWebRequest).CookieContainer,
						           keyVal);
					}
					else
					{
						request.Headers.Add(key, keyVal);
					}
				}
			}
			// Set after the loop so that a Content-Type header wins over the argument.
			request.ContentType = contentType;

			// Only methods other than GET and HEAD get a length, which is 0 when none was given.
			if (request.Method != "GET" && request.Method != "HEAD")
			{
				request.ContentLength = contentLength;
			}

			//legacy .net software does not enable tls1.2 by default so enable it to ensure .net works as expected
			//when the server requests tls1.2
			ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
			// The timeout comes from the URLRequest in milliseconds, the unit WebRequest.Timeout
			// uses.
			request.Timeout = urlRequest.timeout;
			return request;
		}

		/// <summary>
		/// Sends the body, using the first source present: content as UTF-8 text, then contentData
		/// bytes, then the file at contentFilePath, then contentDataStream. Each path sets
		/// ContentLength before opening the request stream, because the length cannot change once
		/// that stream is open. With no source, nothing is written.
		/// </summary>
		private async Task WriteRequestBody (SessionTask task) 
		{
			var req = task.request;
			var request = req.webRequest;
			byte[] data = null;
			if (req.content != null)
			{
				var encoding = new UTF8Encoding();
				data = encoding.GetBytes(req.content);
			} else if (req.contentData != null)
			{
				data = (byte[])req.contentData;
			}
			if (data != null)
			{
				request.ContentLength = data.Length;
				using (Stream newStream = await request.GetRequestStreamAsync())
				{
					await newStream.WriteAsync(data, 0, data.Length);
				}
			} else if (req.contentFilePath != null)
			{
				request.ContentLength = NativeFileUtility.GetFileSize(req.contentFilePath);
				using (var fileStream = new FileStream(req.contentFilePath, FileMode.Open))
				using (var newStream = await request.GetRequestStreamAsync())
				{
					await fileStream.CopyToAsync(newStream);
				}
			} else if (req.contentDataStream != null)
			{
				// The caller's stream is disposed after copying; from here the task owns it.
				using (req.contentDataStream)
				using (var newStream = await request.GetRequestStreamAsync())
				{
					await req.contentDataStream.CopyToAsync(newStream);
				}
			}
		}

		/// <summary>
		/// Starts the task on the thread pool and returns at once. Data and download tasks go to
		/// their runners, and other task types do nothing. Exceptions that escape a runner are
		/// logged rather than lost with the unobserved task.
		/// </summary>
		public void ExecuteTask(SessionTask task)
		{
			Task.Run(async () => 
			{
				try
				{
					if (task.taskType == SessionTaskType.Data)
					{
						await ExecuteDataTask(task, 0);
					}
					else if (task.taskType == SessionTaskType.Download)
					{
						await ExecuteDownloadTask(task);
					}
				}
				catch (Exception e)
				{
					logger.Error("An exception was caught that would have otherwise been swallowed by the runtime:\n{}", e.ToString());
				}
			});
		}

		/// <summary>
		/// Sends the request and saves the response body to a temporary file. A 304 Not Modified,
		/// which HttpWebRequest raises as a WebException, goes to ProcessHeaders like a normal
		/// response. The callback then reports the saved path, a bare completion, or a CloudError,
		/// checked in that order.
		/// </summary>
		private async Task ExecuteDownloadTask(SessionTask task) 
		{

			CloudError cloudError = null;
			string successfulDownloadPath = null;
			try 
			{
				await WriteRequestBody (task);

				using (WebResponse r = await task.request.webRequest.GetResponseAsync()) 
				{
					CPDictionary dict = GetHeadersDictionary (r);
					// True means the delegate has handled the response itself, so the method ends
					// with no saving and no callback.
					if (task.sessionDelegate.ProcessHeaders (GetStatusCode (r), dict)) 
					{
						return;
					}

					SaveToFileResult result = await SaveResponseToFile (task, r);
					// Exceeding maxDownloadSize is reported as an error with its dedicated code
					// instead of a path.
					if (result.MaxDownloadSizeExceeded) 
					{
						cloudError = new CloudError ();
						cloudError.ErrorCode = CloudError.ErrorMaxDownloadSize;
					}
					else 
					{
						successfulDownloadPath = result.Path;
					}
				}
			}
			catch (WebException e) 
			{
				// A 304 that ProcessHeaders does not claim leaves both cloudError and the path
				// null, so the callback reports SessionComplete with a null result.
				var httpResponse = e.Response as HttpWebResponse;
				if (httpResponse != null && httpResponse.StatusCode == HttpStatusCode.NotModified) 
				{
					if (task.sessionDelegate.ProcessHeaders (
						(int)httpResponse.StatusCode, GetHeadersDictionary (httpResponse))) 
					{
						return;
					}
				} 
				else 
				{
					cloudError = new CloudError ();
					cloudError.NativeError = e;
					if (httpResponse != null) 
					{
						// The server's error body becomes the message, and the HTTP status becomes
						// the code.
						cloudError.ErrorMessage = new StreamReader (httpResponse.GetResponseStream ()).ReadToEnd ();
						cloudError.ErrorCode = (int)httpResponse.StatusCode;
					}
				}
			}
			catch (Exception e)
			{
				cloudError = CreateCloudErrorWithException (e);
			}

			// Example: a saved file gives SessionFileDownloaded, an unclaimed 304 gives
			// SessionComplete with null, and anything else gives SessionFailedWithError.
			InvokeCallback (task, () => 
			{
				try 
				{
					if (successfulDownloadPath != null)
					{
						task.sessionDelegate.SessionFileDownloaded (task, successfulDownloadPath);
					} 
					else if (cloudError == null)
					{
						task.sessionDelegate.SessionComplete (task, null);
					}
					else 
					{
						task.sessionDelegate.SessionFailedWithError (task, cloudError);
					}
				}
				catch (Exception e)
				{
					// If a success callback throws, the delegate is also sent a failure. If
					// SessionFailedWithError itself threw, it is called a second time.
					CloudError anotherError = new CloudError ("Exception caught while invoking callbacks. Will invoke sessionFailedWithError (again?)", e);
					task.sessionDelegate.SessionFailedWithError (task, anotherError);
				}
			});
		}

		/// <summary>
		/// Non-HTTP responses, and a null response, count as 200, so callers need no special case
		/// for them.
		/// </summary>
		private static int GetStatusCode(WebResponse response)
		{
			if (!(response is HttpWebResponse httpWebResponse))
			{
				return 200;
			}

			return (int)httpWebResponse.StatusCode;
		}

		/// <summary>
		/// Streams the body into a new, uniquely named .tmp file in the system temp folder, reading
		/// 1 KB at a time and reporting progress after each read. The limit is checked twice:
		/// against the advertised length before reading, and against the bytes received after each
		/// write.
		/// </summary>
		private static async Task<SaveToFileResult> SaveResponseToFile (SessionTask task, WebResponse r)
		{
			long? maxDownloadSize = task.request.maxDownloadSize;
			string tempPath = System.IO.Path.GetTempPath();
			var newFilePath = tempPath + System.Guid.NewGuid().ToString() + ".tmp";
			var buffer = new byte[1024];
			using (var fileStream = File.OpenWrite(newFilePath))
			{
				using (Stream input = r.GetResponseStream()) 
				{
					var total = 0L;
					var received = 0L;
					// ContentLength is -1 when the server sends no length; the early check then
					// passes, and progress reports a total of -1.
					total = r.ContentLength;
					if (maxDownloadSize.HasValue && total > maxDownloadSize.Value) 
					{
						return SaveToFileResult.SaveToFileResultSizeExceeded ();
					}
					int size = await input.ReadAsync(buffer, 0, buffer.Length);
					while (size > 0)
					{
						await fileStream.WriteAsync(buffer, 0, size);
						received += size;
						// Example: with a 3000-byte limit and no advertised length, saving stops
						// after the third 1024-byte read, when 3072 exceeds 3000.
						if (maxDownloadSize.HasValue && received > maxDownloadSize.Value) 
						{
							return SaveToFileResult.SaveToFileResultSizeExceeded ();
						}

						task.sessionDelegate.SessionDownloadUpdate(task, received, total);
						size = await input.ReadAsync(buffer, 0, buffer.Length);
					}
				}

				await fileStream.FlushAsync();
			}
			return new SaveToFileResult(newFilePath);
		}

		/// <summary>
		/// Holds either a saved file path or, when built by SaveToFileResultSizeExceeded, a null
		/// path with MaxDownloadSizeExceeded set.
		/// </summary>
		private class SaveToFileResult
		{
			public SaveToFileResult (string path)
			{
				Path = path;
			}

			public static SaveToFileResult SaveToFileResultSizeExceeded ()
			{
				return new SaveToFileResult (null) { MaxDownloadSizeExceeded = true };
			}

			public bool MaxDownloadSizeExceeded { get; private set; }

			public string Path { get; }
		}

		/// <summary>
		/// Sends the request, reads the response according to the request's responseType, and
		/// reports once through InvokeCallback. attemptCount is 0 on the first call. A send failure
		/// on that attempt rebuilds the request and recurses with 1, so at most one retry happens.
		/// HTTP errors arrive as WebException and become CloudError values, marked for
		/// re-authorization when refresh tokens are involved.
		/// </summary>
		private async Task ExecuteDataTask(SessionTask task, int attemptCount)
		{
			CloudError cloudError = null;
			object responseObject = null;
			bool isLongRunning = false;
			
			try
			{
				await WriteRequestBody (task);

				using (var webResponse = await task.request.webRequest.GetResponseAsync()) 
				{
					CPDictionary headersDict = GetHeadersDictionary (webResponse);
					int statusCode = GetStatusCode(webResponse);
					// ReceivedResponse sees the status and headers before ProcessHeaders, which
					// may then claim the response and end the method without a callback.
					task.sessionDelegate.ReceivedResponse (statusCode, headersDict);
					if (task.sessionDelegate.ProcessHeaders (statusCode, headersDict)) 
					{
						return;
					}

					// we need to distinguish HTTP error code first, because the request might not 
					// return the error code we're looking for (e.g. downloading a file)
					if (statusCode >= 400) 
					{
						// A status of 400 or above that reaches this point is not parsed; the body
						// becomes the error message and the status becomes the code.
						var responseString = await new StreamReader(webResponse.GetResponseStream()).ReadToEndAsync();
						cloudError = CreateCloudErrorWithStatusCodeAndMessage(webResponse, responseString);
						CheckIfRefreshTokenFails (cloudError, task);
					} 
					else if (statusCode == 202 && task.sessionDelegate.SessionSupportsLongRunningResponse()) 
					{
						// A 202 is passed raw to SessionLongRunningResponseReceived only if the
						// delegate supports long-running responses; otherwise it is read by
						// responseType like any success.
						var responseString = await new StreamReader (webResponse.GetResponseStream ()).ReadToEndAsync ();
						responseObject = responseString;
						isLongRunning = true;
					} 
					else if (task.request.responseType == SessionResponseType.JSON) 
					{
						try
						{
							var responseString = await new StreamReader(webResponse.GetResponseStream()).ReadToEndAsync();
							responseObject = CPJSONObject.CreateFromString(responseString);
							// Text that is not JSON gives null; an empty answer stays a null result.
							if (responseObject == null && responseString.Trim().Length > 0)
								throw new FormatException("The response is not valid JSON");
						}
						catch (Exception jsonParseException)
						{
							// Parse failures, including the FormatException thrown above, become
							// an error carrying the HTTP status and the exception message.
							cloudError = CreateCloudErrorWithStatusCodeAndMessage(webResponse, jsonParseException.Message);
							CheckIfRefreshTokenFails (cloudError, task);
						}
					} else if (task.request.responseType == SessionResponseType.STRING) 
					{
						var responseString = await new StreamReader(webResponse.GetResponseStream()).ReadToEndAsync();
						responseObject = responseString;
					} else if (task.request.responseType == SessionResponseType.DATA) 
					{
						byte[] responseData = await GetResponseBytes (webResponse);
						responseObject = responseData;
					} else if (task.request.responseType == SessionResponseType.XML)
					{
						var responseString = await new StreamReader(webResponse.GetResponseStream()).ReadToEndAsync();
						responseObject = new NativeXmlProxy(responseString);
					} else if (task.request.responseType == SessionResponseType.JSON_STREAMING)
					{
						// Both streaming types consume the body here and leave responseObject
						// null, so SessionComplete receives null afterwards.
						StreamJSON(task, webResponse);
					} else if (task.request.responseType == SessionResponseType.STREAM) 
					{
						await Stream(task, webResponse);
					}
				}
			}
			catch (WebException webException)
			{
				// With no response, such as after a DNS or connection failure, GetStatusCode gives
				// 200 and the header dictionary is null.
				var statusCode = GetStatusCode(webException.Response);
				var headers = GetHeadersDictionary(webException.Response);
				task.sessionDelegate.ReceivedResponse (statusCode, headers);

				// I'll be damned, but for some reason running this twice... actually fixed the error we were seeing
				if (webException.Status == WebExceptionStatus.SendFailure && attemptCount == 0)
				{
					// A rebuilt request replaces the used one and keeps its URL, method and
					// content type. The recursive call sends the body again and makes the
					// callback, so this call returns without one.
					task.request.webRequest = Utility().CreateRequest(task.request.webRequest.RequestUri.AbsoluteUri, task.request, 
						task.request.webRequest.Method, task.request.webRequest.ContentType, task.type, task.sessionDelegate);
					await ExecuteDataTask(task, 1);
					return;
				}

				// A 308 leaves cloudError null, so the task reports SessionComplete with a null
				// result.
				var response = webException.Response as HttpWebResponse;
				if (response != null && response.StatusCode == HttpStatusCode.PermanentRedirect)
				{
					// do nothing - the purpose of this check is to filter out redirect knowledge
					// before passing it to the various SDKs, as it's mostly an internal - server to client
					// knowledge that identifies the S3 bucket the request should've been sent to
				}
				else
				{
					cloudError = await CreateCloudErrorWithWebException(webException);
					CheckIfRefreshTokenFails (cloudError, task);
					// token refresh fail is NOT an error from the perspective of the server
					// so we have to patch it up manually here. no way to distinguish at SDK level between
					// '400 bad json' (which means SDK has a bug) and '400 bad refresh' (which is a client/user
					// error).
					if (cloudError.ErrorMessage == "{\"error\":\"invalid_grant\"}" &&
					    cloudError.ErrorCode == 400 &&
					    response.ResponseUri.OriginalString.Equals(
						   InfragisticsAPIRequestBase.BaseAuthenticationURL + response.ResponseUri.AbsolutePath) &&
					    task.request.content.Contains("refresh_token="))
					{
						// This overrides the NeedsOAuthorize type that CheckIfRefreshTokenFails
						// may have set just above.
						cloudError.ErrorType = CloudErrorType.IGRefreshToken;
					}
				}
			}
			catch (Exception e)
			{
				cloudError = CreateCloudErrorWithException(e);
			}
			
			// One delegate call is made, chosen in this order: failure, then a long-running
			// response, then completion.
			InvokeCallback(task, () => 
			{
				if (cloudError != null)
				{
					task.sessionDelegate.SessionFailedWithError (task, cloudError);
				} 
				else if (isLongRunning)
				{
					task.sessionDelegate.SessionLongRunningResponseReceived (task, (string)responseObject);
				}
				else
				{
					task.sessionDelegate.SessionComplete (task, responseObject);
				}
			});
		}

		/// <summary>
		/// Marks an error as needing re-authorization when its message or the request body mentions
		/// refresh_token. Codes below 0, such as the -1 given to failures without an HTTP response,
		/// keep their type, as does the no-connection code.
		/// </summary>
		private static void CheckIfRefreshTokenFails(CloudError error, SessionTask task)
		{
			if (error.ErrorMessage.Contains("refresh_token") || (task.request != null && task.request.content != null && task.request.content.Contains("refresh_token"))) 
			{
				if (error.ErrorCode > -1 && error.ErrorCode != CloudError.ErrorNoInternetConnection) 
				{
					error.ErrorType = CloudErrorType.NeedsOAuthorize;
				}
			}
		}

		/// <summary>
		/// With an HTTP response, the error gets the response body (or the exception message if
		/// reading fails) and the status code. Without one, it gets the no-connection code for a
		/// failed name lookup and -1 otherwise.
		/// </summary>
		private static async Task<CloudError> CreateCloudErrorWithWebException(WebException ex)
		{
			var response = ex.Response as HttpWebResponse;
			var error = new CloudError();
			error.NativeError = ex;
			if (response != null)
			{
				try 
				{
					error.ErrorMessage = await new StreamReader(response.GetResponseStream()).ReadToEndAsync();
				} 
				catch 
				{
					error.ErrorMessage = ex.Message;
				}
				error.ErrorCode = (int)response.StatusCode;
			} 
			else 
			{
				if (ex.Status == WebExceptionStatus.NameResolutionFailure) 
				{
					error.ErrorCode = CloudError.ErrorNoInternetConnection;
				} 
				else 
				{
					error.ErrorCode = -1;
				}
				error.ErrorMessage = ex.Message;
			}
			return error;
		}
		
		/// <summary>
		/// Wraps a non-web exception; the code -1 stops CheckIfRefreshTokenFails from changing its
		/// type.
		/// </summary>
		private static CloudError CreateCloudErrorWithException(Exception ex)
		{
			var error = new CloudError();

			error.NativeError = ex;
			error.ErrorMessage = ex.Message;
			error.ErrorCode = -1;

			return error;
		}

		/// <summary>
		/// Buffers the whole response body in memory.
		/// </summary>
		private static async Task<byte[]> GetResponseBytes(WebResponse r)
		{
			MemoryStream ms = new MemoryStream();
			await r.GetResponseStream().CopyToAsync(ms);
			return ms.ToArray();
		}

		/// <summary>
		/// NativeError stays null, and the code is set only for HTTP responses.
		/// </summary>
		private static CloudError CreateCloudErrorWithStatusCodeAndMessage(WebResponse r, string responseString)
		{
			var error = new CloudError();
			error.NativeError = null;
			error.ErrorMessage = responseString;
			if (r is HttpWebResponse response)
			{
				error.ErrorCode = (int)response.StatusCode;
			}
			return error;
		}

		private static CloudError CreateCloudErrorWithStatusCode(HttpWebResponse r)
		{
			var error = new CloudError();
			error.NativeError = null;
			error.ErrorMessage = null;
			error.ErrorCode = (int)r.StatusCode;
			return error;
		}

		/// <summary>
		/// Copies each response header into a dictionary, one entry per name holding its combined
		/// value. Returns null when the response or its headers are null.
		/// </summary>
		private static CPDictionary GetHeadersDictionary(WebResponse r)
		{
			if (r?.Headers == null)
			{
				return null;
			}

			var dict = new CPDictionary();
			foreach (var key in r.Headers.AllKeys)
			{
				dict.Add(key, r.Headers[key]);
			}

			return dict;
		}

		/// <summary>
		/// Parses the body synchronously, pushing parse events into the delegate's handler until
		/// the stream ends.
		/// </summary>
		private void StreamJSON(SessionTask task, WebResponse r)
		{
			JsonPushEventHandler eventHandler = task.sessionDelegate.ResolveJsonPushEventHandler();
			using (Stream stream = r.GetResponseStream()) 
			{
				JsonPushParser.Parse(stream, eventHandler);
			}
		}

		/// <summary>
		/// Hands the open response stream to the delegate and waits until it calls the completion
		/// action. The stream is closed only after that, and if the action is never called the task
		/// never finishes.
		/// </summary>
		private async Task Stream(SessionTask task, WebResponse r)
		{
			using (Stream stream = r.GetResponseStream())
			{
				var tcs = new TaskCompletionSource<bool>();
				// we're using an async stream, but assume that the user needs to block on the callback
				// so we essentially convert the streaming handling into a blocking call by blocking on the callback
				task.sessionDelegate.ProcessResponseStream(stream, () => tcs.SetResult(true));
				await tcs.Task;
			}
		}

		/// <summary>
		/// FileMode.Open requires an existing file, so a missing one throws FileNotFoundException;
		/// the caller disposes the stream.
		/// </summary>
		public Stream GetFileInputStream(string filePath)
		{
			return new FileStream(filePath, FileMode.Open);
		}

		/// <summary>
		/// Returns a readable stream over the UTF-8 bytes of src.
		/// </summary>
		public Stream GetStringInputStream(string src)
		{
			byte[] source = NativeStringUtility.UTF8EncodeString(src);
			return new MemoryStream(source);
		}

		public Stream GetSequenceInputStream(CPList streams)
		{
			return new StreamSequence(streams);
		}

		internal int GetNativeDataSize(Array data)
		{
			return data.Length;
		}

		/// <summary>
		/// Aborting makes a pending call on the request fail with a WebException, which the running
		/// task turns into an error callback.
		/// </summary>
		public void CancelTask(SessionTask task)
		{
			if (task.request.webRequest != null) {
				task.request.webRequest.Abort();
			}
		}

		/// <summary>
		/// Only bundles the arguments; nothing is sent until ExecuteTask runs the task.
		/// </summary>
		public SessionTask CreateSession(SessionTaskType taskType, SessionType type, URLRequest request, SessionDelegate del)
		{
			var newTask = new SessionTask();
			newTask.taskType = taskType;
			newTask.type = type;
			newTask.request = request;
			newTask.sessionDelegate = del;
			return newTask;
		}

		/// <summary>
		/// With no browser, the logout is reported finished at once; otherwise the object must
		/// implement NativeWebBrowserInterface or the cast throws.
		/// </summary>
		public void LogoutInBrowser(string url, object browser, OAuthLoginWebRequestDelegate callback)
		{
			if (browser == null)
			{
				callback.LogoutFinished();
				return;
			}
			var webBrowser = (NativeWebBrowserInterface)browser;
			webBrowser.LogoutInBrowser(url, callback);
		}

		public void LoadURLInBrowser(WebRequest request, object browser, OAuthLoginWebRequestDelegate callback)
		{
			LoadURLInBrowser(request.RequestUri, browser, callback);
		}

		public void LoadURLStrInBrowser(string requestUrlStr, object browser, OAuthLoginWebRequestDelegate callback)
		{
			LoadURLInBrowser(new Uri(requestUrlStr), browser, callback);
		}

		private void LoadURLInBrowser(Uri requestUri, object browser,
			OAuthLoginWebRequestDelegate callback)
		{
			var webBrowser = (NativeWebBrowserInterface)browser;
			webBrowser.Navigate(requestUri, callback);
		}

		public long GetCurrentTimeInSeconds()
		{
			// Whole seconds since the Unix epoch in UTC, with fractions dropped.
			return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		}

		/// <summary>
		/// SHA-256 of the UTF-8 bytes, returned as 64 lowercase hex digits.
		/// </summary>
		public string Hash(string stringToHash)
		{
			var value = SHA256.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(stringToHash));
			return ToHexString(value);
		}

		public Array SHA256Bytes(string stringToHash)
		{
			return SHA256.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(stringToHash));
		}

		public Array HmacSHA256(string data, Array key)
		{
			return HmacSHA256Bytes(Encoding.UTF8.GetBytes(data), key);
		}

		/// <summary>
		/// Both key and data must be byte[]; returns the 32-byte HMAC-SHA256 of data.
		/// </summary>
		public Array HmacSHA256Bytes(Array data, Array key)
		{
			var md = HMACSHA256.Create("HmacSHA256");
			md.Key = (byte[])key;
			return md.ComputeHash((byte[])data);
		}

		public Array HashSHA1(Array data)
		{
			var dataBytes = (byte[])data;

			// Create a SHA1 hash from the passed in data.
			using (SHA1Managed sha1 = new SHA1Managed())
			{
				return sha1.ComputeHash(dataBytes);
			}
		}

		/// <summary>
		/// Two lowercase digits per byte using invariant culture, so {0x0A, 0xFF} gives "0aff".
		/// </summary>
		public string ToHexString(Array data)
		{
			// convert to [] bytes
			var bytes = (byte[])data;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < bytes.Length; i++)
			{
				sb.Append(bytes[i].ToString("x2", System.Globalization.CultureInfo.InvariantCulture));
			}
			return sb.ToString();
		}

		public string ToBase64String(Array data)
		{
			return Convert.ToBase64String((byte[])data);
		}

		public Request ReadFile(object file, long startPosition, long count, RequestSuccessBlock success, RequestErrorBlock error)
		{
			return null;
		}

		/// <summary>
		/// Returns a new byte array holding data followed by otherData.
		/// </summary>
		public Array AppendNativeData(Array data, Array otherData)
		{
			byte[] first = (byte[])data;
			byte[] second = (byte[])otherData;
			byte[] result = new byte[first.Length + second.Length];
			Buffer.BlockCopy(first, 0, result, 0, first.Length);
			Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
			return result;
		}

		/// <summary>
		/// Returns a new byte array holding data followed by the UTF-8 bytes of str.
		/// </summary>
		public Array AppendStringToNativeData(Array data, string str)
		{
			return AppendNativeData(data, Encoding.UTF8.GetBytes(str));
		}

		public bool ExecuteCallbacksOnMainThread { get; set; }

		/// <summary>
		/// Runs action on the main thread only when both this instance's flag and the request's
		/// flag are set; otherwise it runs at once on the calling worker thread.
		/// </summary>
		private void InvokeCallback(SessionTask task, Action action) 
		{
			bool execOnMainThread = ExecuteCallbacksOnMainThread && task.request.executeCallbacksOnMainThread;
			if (execOnMainThread) 
			{
				NativeThreadUtility.ExecuteOnMainThread(new ExecutionBlock(() => action()));
			} 
			else 
			{
				action ();
			}
		}

		/// <summary>
		/// Copies the whole input into file and disposes both streams, including the caller's
		/// input.
		/// </summary>
		public void WriteFile(string file, Stream inputStream)
		{
			// Create truncates an existing file, so no old content remains after writing.
			using (Stream outputStream = new FileStream(file, FileMode.Create, FileAccess.Write))
			using (inputStream)
			{
				inputStream.CopyTo(outputStream);
			}
		}

		/// <summary>
		/// Parses with invariant culture, allowing surrounding whitespace and a leading sign.
		/// Anything unparsable, including null or an overflowing value, gives 0, the same as the
		/// text "0".
		/// </summary>
		public long TryParseLong(string str)
		{
			var returnedInt = (long)0;
			var success = Int64.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out returnedInt);
			if (!success)
			{
				return (long)0;
			}

			return returnedInt;
		}

		/// <summary>
		/// The local application data folder plus the entry assembly's name; with no entry assembly
		/// the name is empty and the path ends in a slash.
		/// </summary>
		public string CachePath
		{
			get
			{
				return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/" + GetAppName();
			}
		}

		private string GetAppName()
		{
			var assembly = Assembly.GetEntryAssembly();
			if (assembly == null)
			{
				return "";
			}
			return assembly.GetName().Name;
		}

		public bool IsNetworkConnectionAvailable
		{
			get
			{
				return NetworkInterface.GetIsNetworkAvailable();
			}
		}

		public bool AskIfCanSendNotificationsToUser()
		{
			return false;
		}

		public bool RequiresPermissionForNotifications()
		{
			return false;
		}

		[DllImport("shell32.dll", CharSet=CharSet.Auto)]
		static extern int SHGetKnownFolderPath(ref Guid id, int flags, IntPtr token, out IntPtr path);

		/// <summary>
		/// Asks the shell for a known folder's path; a token of -1 selects the default user instead
		/// of the current one. A negative HRESULT is raised as an ExternalException carrying that
		/// code.
		/// </summary>
		public string GetPath(Guid guid, int flags, bool defaultUser)
		{
			IntPtr pPath;
			var result = SHGetKnownFolderPath(ref guid, flags, new IntPtr(defaultUser ? -1 : 0), out pPath);
			if (result >= 0)
			{
				return Marshal.PtrToStringUni(pPath);
			}
			else
			{
				throw new ExternalException("Unable to retrieve the known folder path. It may not be available on this system.", result);
			}
		}

		static Guid FolderDownloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");
		static int DontVerifyFlag = 0x4000;

		/// <summary>
		/// Returns a path in the Downloads folder that does not yet exist, numbering duplicates. If
		/// "report.pdf" is taken, "report (1).pdf" is tried, then "report (2).pdf", and so on.
		/// </summary>
		public string GetDownloadsPath(string fileName)
		{
			string downloadPath = GetPath(FolderDownloads, DontVerifyFlag, false) + "\\";

			string filePath = downloadPath + fileName;
			FileInfo fileInfo = new FileInfo(filePath);
			string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileInfo.Name);

			int i = 1;
			while (File.Exists(filePath))
			{
				filePath = downloadPath + fileNameWithoutExt + " (" + i++ + ")" + fileInfo.Extension;
			}

			return filePath;
		}

		public string EncodeMSOfficeNativeAppUrl(string commands, string url)
		{
			return commands + url;
		}

		public bool OnMobileDevice()
		{
			return false;
		}

		public string DecodeEncodeOpenFileUrl(string url)
		{
			return url;
		}

		private static ILogger logger = LoggerFactory.Instance.GetLogger("NativeRequestUtility");

		/// <summary>
		/// Inserts a timestamp before the extension: "dir/notes.txt" becomes
		/// "notes_yyyy-MM-ddTHH.mm.ss.txt" filled with the current time, and any directory part is
		/// dropped.
		/// </summary>
		public string GetFileNameWithDate(string fileName)
		{
			var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
			var extension = GetFileExtension(fileName);

			var date = NativeDateUtility.Now().ToString("yyyy-MM-ddTHH.mm.ss");
			return fileNameWithoutExtension + "_" + date + extension;
		}

		public string GetFileExtension(string fileName)
		{
			return Path.GetExtension(fileName);
		}

		/// <summary>
		/// Splits the header on "; " and adds each name=value pair with path "/" and the request
		/// host. The first '=' divides name from value, so "a=1; b=x=y" gives a="1" and b="x=y".
		/// Pieces with no name before '=' are skipped.
		/// </summary>
		private static void AddCookies(Uri requestUri, CookieContainer container, string header)
		{
			var host = requestUri.Host;
			// the client doesn't appear to set attributes on the cookies (ex. expiration, path, etc.)
			// so we don't care about them
			foreach (var cookieVal in header.Split("; "))
			{
				var equalPos = cookieVal.IndexOf('=');
				
				if (equalPos > 0) 
				{
					var cookieName = cookieVal.Substring(0, equalPos);
					var cookieValue = cookieVal.Substring(equalPos + 1);
					container.Add(new Cookie(cookieName, cookieValue, "/", host));
				}
			}
		}

		public void SetRedirectUrl(string redirectUrl)
		{
		}

		#endregion
	}
}
