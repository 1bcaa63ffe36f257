/*
 * Carries the inputs of one server-side summarization request: the widget context, the tabular
 * data spec and the filter list. ServerSideSingleQueryGenerator builds it, and
 * ServerSideSingleQueryStorage casts it back to read those values.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.ServerSide
{
	using DatasetField = Infragistics.ReportPlus.DataLayer.Engine.DatasetField;
	using Field = Infragistics.ReportPlus.DashboardModel.Field;
	using TabularDataSpec = Infragistics.ReportPlus.DashboardModel.TabularDataSpec;

	public class ServerSideSingleQuery : IQuery
	{
		private WidgetContext _widgetContext;
		private TabularDataSpec _dataSpec;
		private System.Collections.Generic.List<Field> _filters;

		public ServerSideSingleQuery(WidgetContext widgetContext, TabularDataSpec spec, System.Collections.Generic.List<Field> filters)
		{
			_widgetContext = widgetContext;
			_dataSpec = spec;
			_filters = filters;
		}

		/// <summary>
		/// Returns null; this query computes no field list of its own.
		/// </summary>
		public System.Collections.Generic.List<DatasetField> ResultFields
		{
			get
			{
				return null;
			}
		}

		public WidgetContext WidgetContext
		{
			get
			{
				return _widgetContext;
			}
		}

		public System.Collections.Generic.List<Field> Filters
		{
			get
			{
				return _filters;
			}
		}

		public TabularDataSpec DataSpec
		{
			get
			{
				return _dataSpec;
			}
		}
	}
}
