/*
 * Rewrites a widget for server-side processing within its widget context, returning a Boolean and
 * reporting failures through the error block.
 */
using System;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IServerSideProcessingTransformer {
        Boolean TransformToServerSideProcessing(IDataLayerContext context, Widget newWidget, WidgetContext widgetContext, DataLayerErrorBlock errorHandler);
    }
}
