/*
 * Looks up credentials for a data source through an injected credentials manager and reports them
 * asynchronously as authentication info. It also reads the user id. Both come from the user
 * context carried by the request.
 */
using Infragistics.Reveal;
using Infragistics.ReportPlus.DashboardModel;
using Reveal.Sdk.Data;

namespace Infragistics.ReportPlus.DataLayer
{
	//class DefaultSecurityLayerService
	public class DefaultSecurityLayerService : ISecurityLayerService
	{
		private readonly ICredentialsManager credentialsManager;

		public DefaultSecurityLayerService(ICredentialsManager credentialsManager)
		{
			this.credentialsManager = credentialsManager;
		}

		public void GetAuthenticationInfo(IDataLayerContext context, IDataLayerRequestContext dlRequestContext, BaseDataSource dataSource, DataLayerAuthenticationInfoSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			global::Reveal.Sdk.IRequestContext requestContext = GetRequestContext(dlRequestContext);
			// The callbacks run in the continuation. A completed lookup calls handler with
			// converted info, or with null when no credential came back. A faulted lookup calls
			// errorHandler, and a canceled one calls neither.
			credentialsManager.GetCredentialsForDataSourceId(dataSource.Id, requestContext).ContinueWith(delegate (System.Threading.Tasks.Task<Credential> task)
			{
				if (task.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
				{
					Credential credential = task.Result;
					AuthenticationInfo info = null;
					if (credential != null)
					{
						info = AuthenticationInfo.FromCredentials(credential);
					}
					handler.Invoke(info);
				}
				else if (task.IsFaulted)
				{
					errorHandler.Invoke(ReportPlusError.CreateError(task.Exception));
				}
			});
		}

		/// <summary>
		/// Null when the user context isn't a UserContext or its UserData isn't a request context.
		/// </summary>
		private static global::Reveal.Sdk.IRequestContext GetRequestContext(IDataLayerRequestContext requestContext)
		{
			UserContext context = requestContext.UserContext as UserContext;
			return context?.UserData as global::Reveal.Sdk.IRequestContext;
		}

		/// <summary>
		/// Null when the request's user context isn't a UserContext.
		/// </summary>
		public string GetUserId(IDataLayerContext context, IDataLayerRequestContext requestContext)
		{
			UserContext userContext = requestContext.UserContext as UserContext;
			return userContext?.UserId;
		}
	}
}
