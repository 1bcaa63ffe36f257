/*
 * Adds the picture-specific CNvPicPr settings to the non-visual data inherited from
 * CT_NonVisualBase.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PictureNonVisual : CT_NonVisualBase
	{
		#region Public Properties

		public CT_NonVisualPictureProperties CNvPicPr { get; set; }

		#endregion //Public Properties
	}
}
