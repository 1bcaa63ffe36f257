/*
 * Produces an ad hoc hierarchy table by checking the summarization spec, building a
 * HierarchyDataBuilder over a clone of the data spec, and letting that builder fetch each
 * sub-table through the given service. Validation and builder initialization errors go straight to
 * the error handler with an empty TaskHandle. Otherwise the builder is retained while its
 * asynchronous work runs and released in both completion callbacks, and on success its Data2 table
 * goes to the handler.
 */
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine.AdHoc
{
	class AdHocBuilder
	{
		public static TaskHandle GetAdHocData(IDataLayerContext context, TabularDataService service, TabularDataServiceRequest request,
		    DataLayerDataTableSuccessBlock handler, DataLayerErrorBlock errorHandler)
		{
			TabularDataSpec dataSpec = request.DataSpec;
			int adfCount = DashboardModelUtils.GetAdhocFieldCount(dataSpec.SummarizationSpec);
			// With the ad hoc hierarchy summarization, 0 or 1 ad hoc fields is rejected before any
			// request is issued.
			if (DashboardModelUtils.IsSummarizedWithAdHocHierarchy(dataSpec.SummarizationSpec) && adfCount < 2)
			{
				errorHandler(new ReportPlusError("AdHocFields count should be greater or equals to 2 in order to be able to create an actual hierarchy."));
				return new TaskHandle();
			}
			
			// making sure the AdHocFields are set correctly before the actual building (correcting older specs (< 19.10) that had adHocFields === undefined)
			dataSpec.SummarizationSpec.AdHocFields = adfCount;
			
			HierarchyDataBuilder dataBuilder = new HierarchyDataBuilder(context, request.RequestContext,
			    dataSpec.SummarizationSpec, (TabularDataSpec)dataSpec.Clone(), 0, null);
			
			
			if(dataBuilder.InitializationError != null)
			{
				errorHandler(dataBuilder.InitializationError);
				return new TaskHandle();
			}
			
			var retainer = AsyncObjectRetainer.CreateRetainer();
			retainer.RetainObject(dataBuilder);

			// The first delegate serves each sub-request of the builder: it wraps the inner spec
			// in an internal request over the original one and counts it as a tabular request
			// before calling the service.
			return dataBuilder.BuildData(delegate (TabularDataSpec dataSpecInn, System.Action<IDataTable> successInn,
				DataLayerErrorBlock errorHandlerInn)
			{
				InternalAdHocTabularDataServiceRequest adHocRequest = new InternalAdHocTabularDataServiceRequest(request, dataSpecInn);
				{
					request.RequestContext.ExecutionInfo.IncrementCounterMetric("numberOfTabularRequests");
					service.GetDataForRequest(context, adHocRequest, delegate (object result)
					{
						successInn((IDataTable)result);
					}, errorHandlerInn);
				}
			}, delegate ()
			{
				retainer.StopRetainingObject(dataBuilder);
				handler(dataBuilder.Data2);
			}, delegate (ReportPlusError error)
			{
				retainer.StopRetainingObject(dataBuilder);
				errorHandler(error);
			}, null);
		}
	}
}
