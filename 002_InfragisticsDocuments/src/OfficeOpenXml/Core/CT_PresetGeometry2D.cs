/*
 * A preset geometry: Prst names the shape type and AvLst holds its guide list. Accept is explicit,
 * so it is reachable only through an IEG_Geometry reference, and it dispatches to
 * VisitCT_PresetGeometry2D.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PresetGeometry2D : IEG_Geometry
	{
		#region Public Properties

		public CT_GeomGuideList AvLst { get; set; }

		public ST_ShapeType Prst { get; set; }

		#endregion //Public Properties

		#region IEG_Geometry Members

		TResult IEG_Geometry.Accept<TArg, TResult>(IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument)
		{
			return visitor.VisitCT_PresetGeometry2D(this, argument);
		}

		#endregion IEG_Geometry Members
	}
}
