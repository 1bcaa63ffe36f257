/*
 * Abstract base holding the nullable BwMode and the Fill choice shared by shape property types
 * such as CT_ShapeProperties.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal abstract class CT_ShapePropertiesBase
	{
		#region Public Properties

		public ST_BlackWhiteMode? BwMode { get; set; }

		public IEG_FillProperties Fill { get; set; }

		#endregion //Public Properties
	}
}
