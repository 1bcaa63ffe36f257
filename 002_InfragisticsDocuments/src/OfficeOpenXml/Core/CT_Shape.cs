/*
 * A shape element holding NvSpPr, SpPr, Style, TxBody and the FLocksText, FPublished, Macro and
 * Textlink values. It implements the graphical object content interface, with Accept dispatching
 * to VisitCT_Shape, and the owner interfaces matching its SpPr and Style members.
 */
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_Shape : IGraphicalObjectContent, ICT_ShapePropertiesOwner, ICT_ShapeStyleOwner
	{
		#region IGraphicalObjectContent Members
		TResult IGraphicalObjectContent.Accept<TArg, TResult>(IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_Shape(this, argument);
		}

		/// <summary>
		/// Takes the sp name from the manager's DrawingPropertiesNamespace, just as CT_Picture
		/// takes pic.
		/// </summary>
		string IGraphicalObjectContent.GetStrictElementName(OfficeDocumentManager manager)
		{
			return manager.DrawingPropertiesNamespace.sp;
		}
		#endregion //IGraphicalObjectContent Members

		#region Public Properties

		public bool FLocksText { get; set; }

		public bool FPublished { get; set; }

		public string Macro { get; set; }

		public string Textlink { get; set; }

		public CT_ShapeNonVisual NvSpPr { get; set; }

		public CT_ShapeProperties SpPr { get; set; }

		public CT_ShapeStyle Style { get; set; }

		public CT_TextBody TxBody { get; set; }

		#endregion //Public Properties
	}
}
