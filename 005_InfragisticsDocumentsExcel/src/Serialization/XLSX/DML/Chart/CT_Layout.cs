/*
 * Wraps an optional manual layout and an extension list, filled through SetProperty as children
 * arrive. If neither child is supplied, both properties stay null.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
	using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

	internal class CT_Layout : ISupportSetProperty
	{
		private CT_ManualLayout manualLayoutField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		public CT_ManualLayout ManualLayout {
			get { return this.manualLayoutField; }
			set { this.manualLayoutField = value; }
		}
		public System.Collections.Generic.List<CT_Extension> ExtLst {
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		public CT_Layout()
		{
		}

		#region Generated methods
		#region ISupportSetProperty Members

		/// <summary>
		/// Only the ManualLayout and extension-list ids are handled, and any other id is silently
		/// dropped. A repeated id replaces the earlier value, and the as cast stores null for a
		/// value of the wrong type.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				case ElementPropertyIds.ManualLayout:
					this.ManualLayout = value as CT_ManualLayout;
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
