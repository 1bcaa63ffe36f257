/*
 * A table cell that adds hierarchy data (unique names, caption, indentation, total and expanded
 * flags) and an optional RowDescriptor to the base value and formatted text. It can be built from
 * values or from a JSON dictionary, or it can be copied. The copy constructor clones the
 * RowDescriptor, while ShallowClone shares it. ToJson writes the same keys the JSON constructor
 * reads, storing the RowDescriptor as its flat int array.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
	public class HierarchyCell : TableCell
	{
		// ---------------------------------------------------------------------
		public string UniqueName { get; set; }
		public string Caption { get; private set; }
		public int Indentation { get; set; }
		public string HierarchyUniqueName { get; set; }
		public string LevelUniqueName { get; set; }
		public bool IsTotal { get; set; }
		public bool IsExpanded { get; set; }
		public RowDescriptor RowDescriptor { get; set; }

		public HierarchyCell() { }

		public HierarchyCell(object value, string caption, string formattedValue) : base(value, formattedValue)
		{
			this.Caption = caption;
		}

		/// <summary>
		/// Caption has a private setter, so this overload and the constructor are the only ways to
		/// change it after creation. The base overload then sets Value and FormattedValue, whose
		/// setters are private to TableCell.
		/// </summary>
		public void UpdateTableCell(object value, string caption, string formattedValue)
		{
			this.Caption = caption;
			UpdateTableCell(value, formattedValue);
		}

		public HierarchyCell(IReadOnlyDictionary<string, object> json) : base(json)
		{
			UniqueName = JsonUtility.LoadString(json, "UniqueName");
			Caption = JsonUtility.LoadString(json, "Caption");
			Indentation = JsonUtility.LoadInt(json, "Indentation");
			HierarchyUniqueName = JsonUtility.LoadString(json, "HierarchyUniqueName");
			LevelUniqueName = JsonUtility.LoadString(json, "LevelUniqueName");
			IsTotal = JsonUtility.LoadBool(json, "IsTotal");
			IsExpanded = JsonUtility.LoadBool(json, "IsExpanded");
			// The RowDescriptor key is optional, and when it is absent the property stays null.
			// ToJson also omits the key for a null descriptor, so a round trip keeps it null.
			if (JsonUtility.ContainsKey(json, "RowDescriptor"))
				this.RowDescriptor = new RowDescriptor(NativeDataLayerUtility.GetJsonIntArray(json, "RowDescriptor"));
		}

		public HierarchyCell(HierarchyCell other) : base(other)
		{
			UniqueName = other.UniqueName;
			Caption = other.Caption;
			Indentation = other.Indentation;
			HierarchyUniqueName = other.HierarchyUniqueName;
			LevelUniqueName = other.LevelUniqueName;
			IsTotal = other.IsTotal;
			IsExpanded = other.IsExpanded;
			if (other.RowDescriptor != null)
				this.RowDescriptor = other.RowDescriptor.Clone();
		}

		/// <summary>
		/// Value and RowDescriptor are assigned by reference here rather than cloned as in the copy
		/// constructor. Changing the descriptor's indexes on either cell therefore shows in both.
		/// </summary>
		public HierarchyCell ShallowClone()
		{
			HierarchyCell newCell = new HierarchyCell();
			CopyPropertiesTo(newCell);

			newCell.UniqueName = this.UniqueName;
			newCell.Caption = this.Caption;
			newCell.Indentation = this.Indentation;
			newCell.HierarchyUniqueName = this.HierarchyUniqueName;
			newCell.LevelUniqueName = this.LevelUniqueName;
			newCell.IsTotal = this.IsTotal;
			newCell.IsExpanded = this.IsExpanded;
			newCell.RowDescriptor = this.RowDescriptor;

			return newCell;
		}

		public override Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = base.ToJson();

			JsonUtility.SaveObject(json, "UniqueName", UniqueName);
			JsonUtility.SaveObject(json, "Caption", Caption);
			JsonUtility.SaveInt(json, "Indentation", Indentation);
			JsonUtility.SaveObject(json, "HierarchyUniqueName", HierarchyUniqueName);
			JsonUtility.SaveObject(json, "LevelUniqueName", LevelUniqueName);
			JsonUtility.SaveBool(json, "IsTotal", IsTotal);
			JsonUtility.SaveBool(json, "IsExpanded", IsExpanded);
			if (this.RowDescriptor != null)
				JsonUtility.SaveIntArray(json, "RowDescriptor", this.RowDescriptor.GetRaw());

			return json;
		}

		internal override TableCell Clone() => new HierarchyCell(this);
	}
}
