/*
 * Groups the scaling children: log base, orientation, maximum, minimum and an extension list. The
 * object is filled through SetProperty, one slot per id, and every slot is null until set.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_Scaling : ISupportSetProperty
	{
		/// <summary>
		/// Null when no log base child was supplied, which is different from a CT_LogBase whose Val
		/// is 0.
		/// </summary>
		private CT_LogBase logBaseField;
		private CT_Orientation orientationField;
		private CT_Double maxField;
		private CT_Double minField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_LogBase LogBase {
			get { return this.logBaseField; }
			set { this.logBaseField = value; }
		}
		public CT_Orientation Orientation {
			get { return this.orientationField; }
			set { this.orientationField = value; }
		}
		public CT_Double Max {
			get { return this.maxField; }
			set { this.maxField = value; }
		}
		public CT_Double Min {
			get { return this.minField; }
			set { this.minField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_Scaling()
		{
		}

		#region Generated methods
		#region ISupportSetProperty Members

		/// <summary>
		/// A repeated id replaces the earlier value, and ids not listed are ignored. The as casts
		/// store null for a value of the wrong type.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				case ElementPropertyIds.LogBase:
					this.LogBase = value as CT_LogBase;
					break;
				case ElementPropertyIds.Orientation:
					this.Orientation = value as CT_Orientation;
					break;
				// Max and Min are stored as given, and nothing here checks that Min is below Max.
				case ElementPropertyIds.Max:
					this.Max = value as CT_Double;
					break;
				case ElementPropertyIds.Min:
					this.Min = value as CT_Double;
					break;
				case ElementPropertyIds.EG_ExtensionList:
					this.ExtLst = (value as CT_ExtensionList);
					break;
			}
		}

		#endregion // ISupportSetProperty Members

		public override string ToString()
		{
			var type = GetType();
			return (type != null) ? type.Name : base.ToString();
		}
		#endregion // Generated methods
	}
}
