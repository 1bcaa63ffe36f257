/*
 * Holds what an expression needs during evaluation: an optional column data provider for values,
 * types, the current row and iteration, and a dictionary of named runtime values. Without a
 * provider, a lookup returns null as the value, String as the type and 0 as the row. Runtime
 * values are stored wrapped so that a null can be kept as a real entry. ResetScope drops all of
 * them between scopes.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
	public class ExprEvaluationContext
	{

		private IExprColumnDataProvider columnDataProvider;

		private Dictionary<String, Object> runtimeValues;

		public String CalculatedFieldName {
			get;
			set;
		}

		public IDataLayerContext DataLayerContext { get; private set; }

		public ExprEvaluationContext() : this(null, null) {
		}

		public ExprEvaluationContext(IExprColumnDataProvider provider) : this(provider, null) {
			this.runtimeValues = new Dictionary<string, Object>();
			this.columnDataProvider = provider;
		}

		public ExprEvaluationContext(IExprColumnDataProvider provider, IDataLayerContext dataLayerContext) {
			this.runtimeValues = new Dictionary<string, Object>();
			this.columnDataProvider = provider;
			this.DataLayerContext = dataLayerContext;
		}

		public virtual Object GetColumnValue(String name) {
			if (this.columnDataProvider != null) {
				return this.columnDataProvider.GetColumnValue(name);
			}

			return null;
		}

		public virtual DashboardDataType GetColumnType(String name) {
			if (this.columnDataProvider != null) {
				return this.columnDataProvider.GetColumnType(name);
			}

			return DashboardDataType.String;
		}

		public int GetCurrentRow() {
			if (this.columnDataProvider != null) {
				return this.columnDataProvider.GetCurrentRow();
			}

			return 0;
		}

		/// <summary>
		/// Returns a child context tied to this one and to a fresh provider iterator. With no
		/// provider the iterator is null, and the child's MoveNext returns false at once.
		/// </summary>
		public ExprEvaluationIterationContext GetIterator() {
			return new ExprEvaluationIterationContext(this, this.columnDataProvider == null ? null : this.columnDataProvider.GetIterator());
		}

		/// <summary>
		/// A missing key and a stored null both come back as null, so callers cannot tell them
		/// apart.
		/// </summary>
		public Object GetRuntimeValue(String key) {
			if (this.runtimeValues.ContainsKey(key) == false) {
				return null;
			} else {
				return NativeDataLayerUtility.UnwrapNull(this.runtimeValues[key]);
			}
		}

		/// <summary>
		/// Runtime-value key under which the dictionary of global variables is stored before type
		/// evaluation.
		/// </summary>
		public static readonly String GlobalVariablesKey = "GlobalVariablesContext";

		public void SetRuntimeValue(String key, Object value) {
			this.runtimeValues[key] = NativeDataLayerUtility.WrapNull(value);
		}

		/// <summary>
		/// Case-sensitive match on the literal SELF or on the calculated field's own name when one
		/// is set. Example: with CalculatedFieldName "Total", both "SELF" and "Total" count as
		/// self.
		/// </summary>
		public bool IsSelfColumn(String columnName) {
			return columnName == ("SELF") || ((this.CalculatedFieldName != null) && columnName == (this.CalculatedFieldName));
		}

		public void ResetScope() {
			this.runtimeValues.Clear();
		}
	}
}
