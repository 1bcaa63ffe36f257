/*
 * Line fill group that adds nothing of its own. Save, SetProperty and HasProperty each forward
 * unchanged to EG_FillPropertiesBase, so any fill child the base accepts is stored and written the
 * same way for lines.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	// baseType:EG_FillPropertiesBase
	internal class EG_LineFillProperties : EG_FillPropertiesBase
	{
		#region Constructor

		public EG_LineFillProperties()
		{
		}
		#endregion // Constructor
	
		#region Properties

		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Unlike the sibling groups, this passes the caller's elementName on to the base rather
		/// than a fixed name.
		/// </summary>
		public override void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
		{
			base.Save(partManager, saveManager, writer, elementName);
		}
		#endregion // Save
		#endregion // Public

		#region Internal

		#region SetProperty
		/// <summary>
		/// Kept as an override so that calls made through the base type reach this class. Any
		/// line-only property id would have to be handled here, before or instead of the base call.
		/// </summary>
		public override // needs to align with base
			void SetProperty(ElementPropertyIds propId, object value)
		{
			base.SetProperty(propId, value);
		}
		#endregion // SetProperty

		#region HasProperty
		public override // needs to align with base
			bool HasProperty(ElementPropertyIds propId)
		{
			return base.HasProperty(propId);
		}
		#endregion // HasProperty
		#endregion // Internal
		#endregion // Methods
	}
}
