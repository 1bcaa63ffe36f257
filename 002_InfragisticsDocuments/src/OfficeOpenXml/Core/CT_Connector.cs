using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Represents a connector object which ties shapes together between connection sites.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_Connector : IGraphicalObjectContent, ICT_ShapePropertiesOwner, ICT_ShapeStyleOwner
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
		/// macro
		/// </summary>
		/// <value>
		/// ST_Macroname
		/// </value>
		public string Macro { get; set; }

		/// <summary>
		/// Non-Visual Connection Shape Properties
		/// </summary>
		public CT_ConnectorNonVisual NvCxnSpPr { get; set; }

		/// <summary>
		/// Shape Visual Properties and Geometry
		/// </summary>
		public CT_ShapeProperties SpPr { get; set; }

		/// <summary>
		/// Shape Style
		/// </summary>
		public CT_ShapeStyle Style { get; set; }

		#endregion // Public Properties

		#region IGraphicalObjectContent Members

		/// <summary>
		/// Routes to the connector visitor overload.
		/// </summary>
		TResult IGraphicalObjectContent.Accept<TArg, TResult>( IGraphicalObjectContentVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_Connector( this, argument );
		}

		/// <summary>
		/// The element name comes from the manager's drawing namespace, so it follows that
		/// document's namespace set.
		/// </summary>
		string IGraphicalObjectContent.GetStrictElementName( OfficeDocumentManager manager )
		{
			return manager.DrawingPropertiesNamespace.cxnSp;
		}

		#endregion //IGraphicalObjectContent Members
	}
}
