using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Style of a grid visualization; its values are kept as they were read and written back
	/// unchanged.
	/// </summary>
	public class GridVisualizationStyle : IDashboardModelObject, IJSONSerializable
	{
		private readonly Dictionary<string, object> values;

		public GridVisualizationStyle()
		{
			values = new Dictionary<string, object>();
		}

		public GridVisualizationStyle(GridVisualizationStyle other)
		{
			values = new Dictionary<string, object>(other.values);
		}

		public GridVisualizationStyle(IReadOnlyDictionary<string, object> json)
		{
			values = new Dictionary<string, object>();
			foreach (var pair in json)
			{
				values[pair.Key] = pair.Value;
			}
		}

		public virtual object Clone()
		{
			return new GridVisualizationStyle(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			return new Dictionary<string, object>(values);
		}
	}
}
