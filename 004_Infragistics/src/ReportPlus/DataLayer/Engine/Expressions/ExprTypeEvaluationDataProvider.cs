/*
 * Column data provider for type inference only: column types come from a name-to-type map, while
 * values are null, there is no iterator and the row is 0.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
	public class ExprTypeEvaluationDataProvider : IExprColumnDataProvider
	{

		private Dictionary<String, Object> columnTypes;

		public ExprTypeEvaluationDataProvider(Dictionary<String, Object> columnTypes) {
			this.columnTypes = columnTypes;
		}

		/// <summary>
		/// Unknown columns are treated as String; a stored value must unbox to DashboardDataType or
		/// the cast throws.
		/// </summary>
		public DashboardDataType GetColumnType(String columnName) {
			if (!this.columnTypes.ContainsKey(columnName)) {
				return DashboardDataType.String;
			}

			return (DashboardDataType)this.columnTypes[columnName];
		}

		public Object GetColumnValue(String columnName) {
			return null;
		}

		public IExprDataIterator GetIterator() {
			return null;
		}

		public int GetCurrentRow() {
			return 0;
		}
	}
}
