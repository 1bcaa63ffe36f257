/*
 * Downloads web resources over HTTP or HTTPS and reads their metadata from the response headers.
 * LoadResource resolves authentication on the task executor and builds a request through
 * CreateHttpRequestBuilder. It then applies the data source's headers, method, content type and
 * body, and downloads the response to a file; a ResourceInfo filled from the response headers goes
 * to the success callback together with the file path. GetResourceInfo sets up the request the
 * same way but never downloads: it builds the ResourceInfo from the headers alone, and if a HEAD
 * request fails it tries again with GET. HTTP-layer errors become ReportPlusErrors through
 * WebResourceMetadataProvider.GetRPErrorFromCloudError, and VerifyConnection is GetResourceInfo
 * with the result discarded.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.WebResource;

public class WebResourceClient
{
	private static readonly ILogger _logger = LoggerFactory.Instance.GetLogger("WebResourceClient");

	/// <summary>
	/// Passed to SetTimeout on every request builder this class creates.
	/// </summary>
	private const int DefaultTimeout = 120000;

	/// <summary>
	/// A null authenticationInfo passes, which stands for an anonymous request; any type other than
	/// credentials, token or headers is reported through errorHandler and makes the caller stop.
	/// </summary>
	private bool VerifyCredentialsType(AuthenticationInfo authenticationInfo, DataLayerErrorBlock errorHandler)
	{
		if (authenticationInfo != null && !(authenticationInfo is AuthenticationCredentials) && !(authenticationInfo is AuthenticationToken) && !(authenticationInfo is AuthenticationHeaders))
		{
			errorHandler(new ReportPlusError("Invalid credentials type for WebResource provider"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Maps each authentication type onto the builder. Credentials become basic-auth credentials. A
	/// token becomes an OAuth provider plus its token state. A headers object is added as raw
	/// request headers once the builder chain is complete. The pre-execute block runs before the
	/// request is sent: for a non-HTTP base URL it reports the error and never invokes completion,
	/// so the request does not proceed.
	/// </summary>
	private HttpRequestBuilder CreateHttpRequestBuilder(IDataLayerRequestContext requestContext, string url, SessionHTTPMethod method, AuthenticationInfo authenticationInfo, ProcessHeadersBlock headersHandler, FileDownloadedBlock successBlock, RequestErrorBlock errorBlock, DataLayerErrorBlock dataLayerErrorBlock, bool preemptiveAuthentication)
	{
		RQCredentials authentication = null;
		OAuthProvider oauthProvider = null;
		TokenState tokenState = null;
		if (authenticationInfo is AuthenticationCredentials)
		{
			AuthenticationCredentials authCredentials = (AuthenticationCredentials)(object)authenticationInfo;
			authentication = new RQCredentials(authCredentials.User, authCredentials.Password, authCredentials.Domain);
		}
		else if (authenticationInfo is AuthenticationToken)
		{
			AuthenticationToken tokenInfo = (AuthenticationToken)(object)authenticationInfo;
			oauthProvider = ProvidersHelper.CreateGenericOAuthProvider(requestContext.ApplicationContextId, tokenInfo);
			tokenState = tokenInfo.TokenState;
		}
		HttpRequestBuilder builder = HttpRequestBuilder.Create(oauthProvider, tokenState).SetURL(url).SetHttpMethod(method).SetBasicAuthCredentials(authentication, preemptiveAuthentication)
			.SetTimeout(DefaultTimeout)
			.SetCookieStorageMode(CookieStorageMode.Request)
			.SetHeadersHandler(headersHandler)
			.SetPreExecuteBlock((RequestPreExecuteBlock)delegate(GenericRequest r, ExecutionBlock completion)
			{
				if (!IsHttpUrl(r.ResolveBaseURL()))
				{
					dataLayerErrorBlock(new ReportPlusError("Unsupported protocol"));
				}
				else
				{
					completion.Invoke();
				}
				return null;
			})
			.SetFileDownloadedHandler(successBlock)
			.SetRequestErrorBlock(errorBlock)
			.DisableCallbacksOnMainThread();
		// AuthenticationHeaders needs no builder setting of its own, so its headers are added only
		// after the chain returns the builder.
		if (authenticationInfo is AuthenticationHeaders)
		{
			AddHeaders(builder, ((AuthenticationHeaders)(object)authenticationInfo).Headers);
		}
		return builder;
	}

	private static bool IsHttpUrl(string url)
	{
		string lowerCaseUrl = url.ToLowerInvariant();
		if (!lowerCaseUrl.StartsWith("http://"))
		{
			return lowerCaseUrl.StartsWith("https://");
		}
		return true;
	}

	/// <summary>
	/// A null dictionary adds nothing. Every value is cast to string, so each header value must be
	/// stored as a string.
	/// </summary>
	private static void AddHeaders(HttpRequestBuilder builder, CPDictionary headers)
	{
		if (headers == null)
		{
			return;
		}
		foreach (string header in headers.Keys)
		{
			builder.AddHeader(header, (string)((Dictionary<string, object>)headers)[header]);
		}
	}

	/// <summary>
	/// Returns the handle at once; its InternalTask is assigned only after the async block runs and
	/// authentication resolves. The handle then wraps a block that cancels the executing request.
	/// </summary>
	public TaskHandle LoadResource(IDataLayerContext context, RequestContext requestContext, BaseDataSource dataSource, string url, DataLayerResourceSuccessBlock handler, DataLayerErrorBlock errorHandler)
	{
		TaskHandle task = new TaskHandle();
		url.GetUrlDomain();
		context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate
		{
			task.InternalTask = ProvidersHelper.RunWithAuthenticationInfo(context, requestContext, dataSource, false, (DataLayerAuthenticatedSuccessBlock)delegate(AuthenticationInfo authenticationInfo)
			{
				// Each early exit returns an empty handle after the error has already gone to
				// errorHandler.
				if (!VerifyCredentialsType(authenticationInfo, errorHandler))
				{
					return new TaskHandle();
				}
				bool preemptive = dataSource.PreemptiveAuthentication();
				ResourceInfo resourceInfo = new ResourceInfo();
				SessionHTTPMethod dataSourceMethod = GetDataSourceMethod(dataSource);
				// resourceInfo is shared by the header callback and the file callback: the headers
				// fill it before the downloaded file path is delivered with it. Headers of
				// responses with status 400 or higher are not processed.
				HttpRequestBuilder httpRequestBuilder = CreateHttpRequestBuilder(requestContext, url, dataSourceMethod, authenticationInfo, new ProcessHeadersBlock(delegate(int statusCode, CPDictionary headers)
				{
					if (statusCode < 400)
					{
						ProcessResponseHeaders(headers, url, resourceInfo);
					}
					return false;
				}), new FileDownloadedBlock(delegate(string filePath)
				{
					WebResourceUtils.InvokeLoadResourceCallback(context, requestContext, _logger, handler, errorHandler, filePath, resourceInfo);
				}), new RequestErrorBlock(delegate(RequestBase r, CloudError e)
				{
					errorHandler(CreateErrorFromCloudError(e, url, dataSource.Id));
				}), errorHandler, preemptive);
				if (httpRequestBuilder == null)
				{
					return new TaskHandle();
				}
				// The size limit comes from the request context and applies to this download only.
				long? maxDownloadSize = ProvidersHelper.GetMaxDownloadSize(context, requestContext);
				httpRequestBuilder.SetMaxDownloadSize(maxDownloadSize);
				// A malformed data source header aborts before the request is executed; headers
				// added before it stay on the unused builder.
				if (!SetRequestDataSourceHeaders(httpRequestBuilder, dataSource, errorHandler))
				{
					return new TaskHandle();
				}
				// Only POST and PUT carry the configured content type and body; for GET both are
				// ignored.
				if (dataSourceMethod == SessionHTTPMethod.POST || dataSourceMethod == SessionHTTPMethod.PUT)
				{
					SetRequestDataSourceContentType(httpRequestBuilder, dataSource);
					SetRequestDataSourceBody(httpRequestBuilder, dataSource);
				}
				Request req = httpRequestBuilder.BuildAndExecute();
				return new TaskHandle(new DataLayerAsyncBlock(delegate
				{
					((RequestBase)req).Cancel();
				}));
			}, errorHandler);
		}), errorHandler);
		return task;
	}

	/// <summary>
	/// Compares the stored method case-insensitively: "Post" gives POST, "put" gives PUT, and a
	/// missing property or any other value, such as "DELETE", gives GET.
	/// </summary>
	private SessionHTTPMethod GetDataSourceMethod(BaseDataSource ds)
	{
		if (ds.Properties.ContainsKey(EngineConstants.MethodPropertyName))
		{
			string methodAsString = ((string)ds.Properties.GetObjectValue(EngineConstants.MethodPropertyName)).ToLowerInvariant();
			if (methodAsString.Equals(EngineConstants.HttpMethodPost.ToLowerInvariant()))
			{
				return SessionHTTPMethod.POST;
			}
			if (methodAsString.Equals(EngineConstants.HttpMethodPut.ToLowerInvariant()))
			{
				return SessionHTTPMethod.PUT;
			}
		}
		return SessionHTTPMethod.GET;
	}

	/// <summary>
	/// A List&lt;string&gt; is returned as is, and a CPList is copied element by element with a
	/// string cast. Null or any other type gives null, which the header code treats as having no
	/// headers.
	/// </summary>
	private static List<string> ToStringList(object o)
	{
		if (o == null)
		{
			return null;
		}
		if (o is List<string>)
		{
			return (List<string>)o;
		}
		if (o is CPList)
		{
			CPList list = (CPList)o;
			List<string> res = new List<string>();
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				res.Add((string)((List<object>)list)[i]);
			}
			return res;
		}
		return null;
	}

	/// <summary>
	/// Each entry is split by WebResourceUtils.SplitParameter. An entry that cannot be split is
	/// reported and makes this return false. A header named Accept, in any case, goes through
	/// SetAccept instead of being added as an ordinary header.
	/// </summary>
	private bool SetRequestDataSourceHeaders(HttpRequestBuilder builder, BaseDataSource ds, DataLayerErrorBlock errorHandler)
	{
		List<string> headers = ToStringList(ds.Properties.GetObjectValue(EngineConstants.HeadersPropertyName));
		if (headers != null && headers.Count > 0)
		{
			for (int j = 0; j < headers.Count; j++)
			{
				string[] header = WebResourceUtils.SplitParameter(headers[j]);
				if (header == null)
				{
					errorHandler(new ReportPlusError("Malformed request Header [" + headers[j] + "]"));
					return false;
				}
				string hname = header[0];
				if (hname.ToLower().Equals("accept"))
				{
					builder.SetAccept(header[1]);
				}
				else
				{
					builder.AddHeader(hname, header[1]);
				}
			}
		}
		return true;
	}

	private void SetRequestDataSourceContentType(HttpRequestBuilder builder, BaseDataSource ds)
	{
		string contentType = (string)ds.Properties.GetObjectValue(EngineConstants.ContentTypePropertyName);
		if (!string.IsNullOrEmpty(contentType))
		{
			builder.SetContentType(contentType);
		}
	}

	private void SetRequestDataSourceBody(HttpRequestBuilder builder, BaseDataSource ds)
	{
		string body = (string)ds.Properties.GetObjectValue(EngineConstants.BodyPropertyName);
		if (!string.IsNullOrEmpty(body))
		{
			builder.SetBody(body);
		}
	}

	private void ProcessResponseHeaders(CPDictionary headers, string url, ResourceInfo resourceInfo)
	{
		resourceInfo.FileName = GetFileNameFromContentDispositionHeader(headers);
		if (resourceInfo.FileName == null)
		{
			int paramsIndex = url.IndexOf("?");
			if (paramsIndex > 0)
			{
				url = url.SubstringToIndex(0, paramsIndex);
			}
			int idx = url.LastIndexOf("/");
			if (idx >= 0)
			{
				resourceInfo.FileName = url.SubstringToIndex(idx + 1, url.Length);
			}
		}
		string ct = RQHTTPUtils.GetHeaderValue(headers, "Content-Type");
		if (ct != null)
		{
			// Drops parameters after the media type: "text/csv; charset=utf-8" becomes "text/csv".
			ct = ct.Split(";")[0];
		}
		// A missing, blank or generic content type is replaced by one derived from the file name's
		// extension.
		if (ct == null || ct.Trim().Length == 0 || EngineUtility.GetGenericContentTypes().Contains(ct))
		{
			ct = BaseResourceMetadataProvider.GetContentType(resourceInfo.FileName.GetFileExtension());
		}
		resourceInfo.ContentType = ct;
		resourceInfo.LastModifiedOn = RQHTTPUtils.GetLastModifiedHeaderValue(headers);
	}

	private string GetFileNameFromContentDispositionHeader(CPDictionary headers)
	{
		CPDictionary parameters = ParseContentDispositionHeader(headers);
		if (parameters != null)
		{
			return (string)parameters.Get("filename");
		}
		return null;
	}

	/// <summary>
	/// Splits on ";" and trims each part. Parts with "=" after their first character become
	/// key/value pairs with one surrounding quote removed from each end of the value. Other parts
	/// are stored under "disposition-type". Example: attachment; filename="a.csv" gives
	/// {disposition-type: attachment, filename: a.csv}.
	/// </summary>
	private CPDictionary ParseContentDispositionHeader(CPDictionary headers)
	{
		string cd = RQHTTPUtils.GetHeaderValue(headers, "Content-Disposition");
		if (cd != null)
		{
			CPDictionary parameters = new CPDictionary();
			string[] parts = cd.Split(";");
			foreach (string param in parts)
			{
				string t = param.Trim();
				int separatorIndex = t.IndexOf("=");
				if (separatorIndex > 0)
				{
					string key = t.SubstringToIndex(0, separatorIndex);
					string value = t.SubstringToIndex(separatorIndex + 1, t.Length);
					if (value.StartsWith("\""))
					{
						value = value.SubstringToIndex(1, value.Length);
					}
					if (value.EndsWith("\""))
					{
						value = value.SubstringToIndex(0, value.Length - 1);
					}
					((Dictionary<string, object>)parameters)[key] = value;
				}
				else
				{
					((Dictionary<string, object>)parameters)["disposition-type"] = t;
				}
			}
			return parameters;
		}
		return null;
	}

	/// <summary>
	/// With no authentication info, it is resolved for the data source first; otherwise the given
	/// info is passed through UnwrapEmptyCredentials.
	/// </summary>
	public TaskHandle GetResourceInfo(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, string url, AuthenticationInfo authenticationInfo, DataLayerResourceInfoSuccessBlock handler, DataLayerErrorBlock errorHandler)
	{
		if (authenticationInfo == null)
		{
			return ProvidersHelper.RunWithAuthenticationInfo(context, requestContext, dataSource, false, (DataLayerAuthenticatedSuccessBlock)((AuthenticationInfo authInfo) => GetResourceInfoInternal(context, requestContext, dataSource, url, authInfo, handler, errorHandler)), (DataLayerErrorBlock)errorHandler);
		}
		return GetResourceInfoInternal(context, requestContext, dataSource, url, ProvidersHelper.UnwrapEmptyCredentials(authenticationInfo), handler, errorHandler);
	}

	/// <summary>
	/// A configured GET is sent as HEAD so that only the headers come back, while POST and PUT are
	/// kept. If HEAD fails, the request is repeated with GET, and that attempt's failure is logged
	/// and reported. The returned handle is not linked to the request.
	/// </summary>
	private TaskHandle GetResourceInfoInternal(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, string url, AuthenticationInfo authenticationInfo, DataLayerResourceInfoSuccessBlock handler, DataLayerErrorBlock errorHandler)
	{
		TaskHandle task = new TaskHandle();
		context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(delegate
		{
			if (VerifyCredentialsType(authenticationInfo, errorHandler))
			{
				SessionHTTPMethod dataSourceMethod = GetDataSourceMethod(dataSource);
				SessionHTTPMethod method = ((dataSourceMethod != SessionHTTPMethod.GET) ? dataSourceMethod : SessionHTTPMethod.HEAD);
				GetResourceInfoWithMethod(requestContext, url, method, dataSource, authenticationInfo, handler, (CloudErrorBlock)delegate(CloudError e)
				{
					if (method == SessionHTTPMethod.HEAD)
					{
						CloudErrorBlock cloudErrorBlock = delegate(CloudError e2)
						{
							_logger.Info("GetResourceInfo failed: {}", e2);
							errorHandler(CreateErrorFromCloudError(e2, url, dataSource.Id));
						};
						GetResourceInfoWithMethod(requestContext, url, SessionHTTPMethod.GET, dataSource, authenticationInfo, handler, cloudErrorBlock, errorHandler);
					}
					else
					{
						errorHandler(CreateErrorFromCloudError(e, url, dataSource.Id));
					}
				}, errorHandler);
			}
		}), errorHandler);
		return task;
	}

	/// <summary>
	/// Has no file-downloaded handler. For a status below 400 the header callback builds a fresh
	/// ResourceInfo and hands it to handler. A malformed data source header is wrapped as a
	/// CloudError with code 0 and sent to the same CloudErrorBlock, so on the HEAD path it also
	/// triggers the GET retry. Returns null when the request is not executed.
	/// </summary>
	private IRequest GetResourceInfoWithMethod(IDataLayerRequestContext requestContext, string url, SessionHTTPMethod method, BaseDataSource dataSource, AuthenticationInfo authenticationInfo, DataLayerResourceInfoSuccessBlock handler, CloudErrorBlock errorHandler, DataLayerErrorBlock dataLayerErrorBlock)
	{
		bool preemptive = dataSource.PreemptiveAuthentication();
		HttpRequestBuilder builder = CreateHttpRequestBuilder(requestContext, url, method, authenticationInfo, (ProcessHeadersBlock)delegate(int statusCode, CPDictionary headers)
		{
			if (statusCode < 400)
			{
				ResourceInfo resourceInfo = new ResourceInfo();
				ProcessResponseHeaders(headers, url, resourceInfo);
				handler(resourceInfo);
				return true;
			}
			return false;
		}, null, (RequestErrorBlock)delegate(RequestBase r, CloudError e)
		{
			errorHandler(e);
		}, dataLayerErrorBlock, preemptive);
		if (builder == null || !SetRequestDataSourceHeaders(builder, dataSource, (DataLayerErrorBlock)delegate(ReportPlusError error)
		{
			CloudError cloudError = new CloudError(error.ErrorMessage, (Exception)null)
			{
				ErrorCode = 0
			};
			errorHandler(cloudError);
		}))
		{
			return null;
		}
		if (method == SessionHTTPMethod.POST || method == SessionHTTPMethod.PUT)
		{
			SetRequestDataSourceContentType(builder, dataSource);
			SetRequestDataSourceBody(builder, dataSource);
		}
		return builder.BuildAndExecute();
	}

	private ReportPlusError CreateErrorFromCloudError(CloudError e, string url, string dsId)
	{
		return WebResourceMetadataProvider.GetRPErrorFromCloudError(e, url, dsId);
	}

	/// <summary>
	/// Success means the resource's headers could be read; the ResourceInfo itself is dropped.
	/// </summary>
	public TaskHandle VerifyConnection(IDataLayerContext context, IDataLayerRequestContext requestContext, BaseDataSource dataSource, string url, AuthenticationInfo authenticationInfo, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
	{
		return GetResourceInfo(context, requestContext, dataSource, url, authenticationInfo, delegate
		{
			handler();
		}, errorHandler);
	}
}
