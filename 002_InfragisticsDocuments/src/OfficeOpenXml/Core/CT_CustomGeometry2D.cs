using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_CustomGeometry2D
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_CustomGeometry2D : IEG_Geometry
	{
		#region Public Properties
		/// <summary>
		/// avLst
		/// </summary>
		/// <value>
		/// CT_GeomGuideList
		/// </value>
		public CT_GeomGuideList AvLst { get; set; }

		/// <summary>
		/// gdLst
		/// </summary>
		/// <value>
		/// CT_GeomGuideList
		/// </value>
		public CT_GeomGuideList GdLst { get; set; }

		/// <summary>
		/// ahLst
		/// </summary>
		/// <value>
		/// CT_AdjustHandleList
		/// </value>
		public CT_AdjustHandleList AhLst { get; set; }

		/// <summary>
		/// cxnLst
		/// </summary>
		/// <value>
		/// CT_ConnectionSiteList
		/// </value>
		public CT_ConnectionSiteList CxnLst { get; set; }

		/// <summary>
		/// rect
		/// </summary>
		/// <value>
		/// CT_GeomRect
		/// </value>
		public CT_GeomRect Rect { get; set; }

		/// <summary>
		/// pathLst
		/// </summary>
		/// <value>
		/// CT_Path2DList
		/// </value>
		public CT_Path2DList PathLst { get; set; }

		/// <summary>
		/// Raw XML text kept alongside the parsed members. This class does not keep it in step with
		/// them.
		/// </summary>
		public string XmlCache
		{
			get;
			set;
		}
		#endregion // Public Properties

		#region IEG_Geometry Members

		/// <summary>
		/// Routes to the custom-geometry visitor overload.
		/// </summary>
		TResult IEG_Geometry.Accept<TArg, TResult>( IEG_GeometryVisitor<TArg, TResult> visitor, TArg argument )
		{
			return visitor.VisitCT_CustomGeometry2D( this, argument );
		}

		#endregion //IEG_Geometry Members
	}
}
