using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// This element specifies the existence of a graphics frame.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_GraphicalObjectFrame : IGraphicalObjectContent
	{
		#region Public Properties
		/// <summary>
		/// fPublished
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool FPublished { get; set; }

		/// <summary>
		/// Graphics Data
		/// </summary>
		/// <remarks>
		/// Documentation from ECMA02-4ed-1\WML\annex\Graphic
		/// </remarks>
		public CT_GraphicalObject Graphic { get; set; }

		/// <summary>
		/// macro
		/// </summary>
		/// <value>
		/// ST_Macroname
		/// </value>
		public string Macro { get; set; }

		/// <summary>
		/// Non-Visual Properties for the Graphic Frame
		/// </summary>
		public CT_GraphicalObjectFrameNonVisual NvGraphicFramePr { get; set; }

		/// <summary>
		/// 2D Transform for Graphic Frame
		/// </summary>
		public CT_Transform2D Xfrm { get; set; }

		#endregion // Public Properties

		#region IGraphicalObjectContent Members

		/// <summary>
		/// Routes to the graphic-frame visitor overload.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>( IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_GraphicalObjectFrame( this, argument );
		}

		/// <summary>
		/// The element name is resolved through the manager's drawing namespace rather than a fixed
		/// string.
		/// </summary>
		string IGraphicalObjectContent.GetStrictElementName( OfficeDocumentManager manager )
		{
			return manager.DrawingPropertiesNamespace.graphicFrame;
		}

		#endregion //IGraphicalObjectContent Members
	}
}
