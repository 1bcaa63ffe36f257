/*
 * A picture element holding BlipFill, NvPicPr, SpPr, Macro and FPublished. Visitors of graphical
 * object content reach it through the explicit Accept, which dispatches to VisitCT_Picture; it
 * also implements ICT_ShapePropertiesOwner.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Picture : IGraphicalObjectContent, ICT_ShapePropertiesOwner
	{
		#region IGraphicalObjectContent Members
		TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_Picture(this, argument);
		}

		/// <summary>
		/// The name comes from the manager's DrawingPropertiesNamespace, so it follows whatever
		/// namespace set that manager holds.
		/// </summary>
		string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
		{
			return manager.DrawingPropertiesNamespace.pic;
		}
		#endregion //IGraphicalObjectContent Members

		#region Public Properties

		public CT_BlipFillProperties BlipFill { get; set; }

		public bool FPublished { get; set; }

		public string Macro { get; set; }

		public CT_PictureNonVisual NvPicPr { get; set; }

		public CT_ShapeProperties SpPr { get; set; }

		#endregion //Public Properties
	}
}
