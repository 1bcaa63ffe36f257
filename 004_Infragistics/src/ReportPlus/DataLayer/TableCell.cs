/*
 * The base cell, holding a raw value, its formatted text and a highlight flag. It supports JSON
 * load and save and has two copy paths that subclasses such as HierarchyCell build on.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer
{
    public class TableCell
    {
        public object Value { get; private set;  }
        public string FormattedValue { get; private set; }
        public bool IsHighlighted { get; set; }

        public TableCell() { }

        public TableCell(object value, string formattedValue)
        {
            this.Value = value;
            this.FormattedValue = formattedValue;
        }

        public void UpdateTableCell(object value, string formattedValue)
        {
            this.Value = value;
            this.FormattedValue = formattedValue;
		}

		public TableCell(IReadOnlyDictionary<string, object> json)
		{
			Value = JsonUtility.LoadObject(json, "Value");
			FormattedValue = JsonUtility.LoadString(json, "FormattedValue");
		}

		public TableCell(TableCell other)
		{
			// The copy constructor passes Value through CloneUtils, while CopyPropertiesTo assigns
			// the same Value reference; ShallowClone in subclasses relies on the latter.
			Value = CloneUtils.CloneObject(other.Value);
			FormattedValue = other.FormattedValue;
			IsHighlighted = other.IsHighlighted;
		}

		protected void CopyPropertiesTo(TableCell other)
		{
			other.Value = Value;
			other.FormattedValue = FormattedValue;
			other.IsHighlighted = IsHighlighted;
		}

		public virtual Dictionary<string, object> ToJson()
		{
			// The "_type" entry is computed from this instance. IsHighlighted is neither written
			// here nor read by the JSON constructor, so it does not survive a JSON round trip,
			// although both copy paths keep it.
			Dictionary<string, object> json = new Dictionary<string, object>()
			{
				["_type"] = JsonUtility.GetClassTypeName(this),
			};

			JsonUtility.SaveObject(json, "Value", Value);
			JsonUtility.SaveObject(json, "FormattedValue", FormattedValue);
			return json;
		}

		internal virtual TableCell Clone() => new TableCell(this);
    }
}
