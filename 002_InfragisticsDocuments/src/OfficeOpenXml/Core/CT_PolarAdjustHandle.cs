/*
 * A polar adjust handle at Pos; each guide reference and each radius or angle bound is nullable,
 * with null meaning the value was not given.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PolarAdjustHandle : IAdjustHandle
	{
		#region Public Properties

		public CT_AdjPoint2D Pos { get; set; }

		public ST_GeomGuideName? GdRefR { get; set; }

		public ST_AdjCoordinate? MinR { get; set; }

		public ST_AdjCoordinate? MaxR { get; set; }

		public ST_GeomGuideName? GdRefAng { get; set; }

		public ST_AdjAngle? MinAng { get; set; }

		public ST_AdjAngle? MaxAng { get; set; }

		#endregion //Public Properties
	}
}
