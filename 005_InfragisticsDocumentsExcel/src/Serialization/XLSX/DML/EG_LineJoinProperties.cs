/*
 * Holds the line-join children (bevel, miter and round) and writes whichever are non-null.
 * SetProperty fills them by property id with type-checked casts, HasProperty reports the three
 * accepted ids, and Save writes them in the order Bevel, Miter, Round.
 */
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_LineJoinProperties
	{
		#region Constructor

		public EG_LineJoinProperties()
		{
		}
		#endregion // Constructor
	
		#region Properties
				
		public CT_LineJoinBevel Bevel { get; set; }
		public CT_LineJoinMiterProperties Miter { get; set; }
		public CT_LineJoinRound Round { get; set; }
		#endregion // Properties

		#region Methods
		#region Public

		#region Save
		/// <summary>
		/// Each child that is set is written under its own fixed name. If more than one is set, all
		/// of them are written, because nothing here selects just one.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName = null)
		{
			if (this.Bevel != null)
			{
				Bevel.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/bevel");
			}
			
			if (this.Miter != null)
			{
				Miter.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/miter");
			}
			
			if (this.Round != null)
			{
				Round.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/round");
			}
		}
		#endregion // Save

		#endregion // Public

		#region Internal

		#region SetProperty
		public
			void SetProperty(ElementPropertyIds propId, object value)
		{
			// A value whose type does not match the property for its id becomes null through the
			// 'as' cast. Unlisted ids are ignored, so this switch and HasProperty must list the
			// same ids.
			switch (propId)
			{
				case ElementPropertyIds.Bevel:
					this.Bevel = value as CT_LineJoinBevel;
					break;
				case ElementPropertyIds.Miter:
					this.Miter = value as CT_LineJoinMiterProperties;
					break;
				case ElementPropertyIds.Round:
					this.Round = value as CT_LineJoinRound;
					break;
				default:
					break;
			}
		}
		#endregion // SetProperty

		#region HasProperty
		public
			bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.Bevel:
				case ElementPropertyIds.Miter:
				case ElementPropertyIds.Round:
					return true;
				default:
					return false;
			}
		}
		#endregion // HasProperty
		#endregion // Internal
		#endregion // Methods
	}
}
