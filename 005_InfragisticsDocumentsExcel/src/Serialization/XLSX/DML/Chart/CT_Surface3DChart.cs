/*
 * Models a 3D surface chart element. Only axis ids and extensions are stored in this class;
 * SetProperty passes every other child id to the lazily created EG_SurfaceChartShared group, which
 * holds the wireframe flag and the series. The IChart members read from that group: GetChartType
 * picks the wireframe or plain top-view surface type, and GetSeries wraps the group's series. The
 * gap, hole, angle, overlap, series-line and vary-colors queries all return null.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_Surface3DChart
	// class to serialize the f:CT_Surface3DChart element
	internal class CT_Surface3DChart: ISupportSetProperty, IChart, IChart3D
	{
		#region Member Variables

		private List<CT_UnsignedInt>	axIdField;
		private List<CT_Extension>		extLstField;
		
		/// <summary>
		/// Allocated on the first read of Group, so Group never returns null.
		/// </summary>
		private EG_SurfaceChartShared	_group;
		#endregion Member Variables

		#region Constructor
		public CT_Surface3DChart()
		{
		}
		#endregion Constructor

		#region Public Properties
		#region AxId
		public List<CT_UnsignedInt> AxId
		{
			get { return this.axIdField; }
			set { this.axIdField = value; }
		}
		#endregion //AxId
		#region ExtLst
		public List<CT_Extension> ExtLst
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		#endregion //ExtLst
		#region Group

		public EG_SurfaceChartShared Group
		{
			get 
			{
				if ( null == this._group )
					this._group = new EG_SurfaceChartShared();
				return this._group;
			}
		}
		#endregion //Group
		#endregion //Public Properties			
    
		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				case ElementPropertyIds.AxId:
					// Axis ids accumulate in delivery order. The list is not created here, so it
					// must already exist when the first axId arrives.
					this.AxId.Add( value as CT_UnsignedInt );
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				default:
					// An unknown id reaches the group only if HasProperty accepts it; otherwise it
					// is ignored.
					if ( this.Group.HasProperty( propId ) )
					{
						this.Group.SetProperty( propId, value );
						break;
					}					
					break;
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Returns the name of the type
		/// </summary>
		/// <returns>A string representation of the type's name.</returns>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( null != type )
				return type.Name;
			else
				return base.ToString();
		}
		#endregion //Overrides

		#region IChart Members

		Infragistics.Documents.Excel.Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// Only a wireframe flag whose ValResolved is true gives SurfaceTopViewWireframe.
			// Example: with no wireframe child, Wireframe is null, null == true is false, and the
			// result is SurfaceTopView.
			return this.Group.Wireframe?.ValResolved == true ? Infragistics.Documents.Excel.Charts.ChartType.SurfaceTopViewWireframe : Infragistics.Documents.Excel.Charts.ChartType.SurfaceTopView;
		}

		Infragistics.Documents.Excel.Charts.SeriesType IChart.SeriesType
		{
			get { return Charts.SeriesType.Surface; }
		}

		ST_Shape? IChart.ST_Shape
		{
			get { return null; }
		}

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList<CT_SurfaceSer>(this.Group.Ser);
		}

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			depth = null;
			width = null;
		}

		int? IChart.GetHoleSize()
		{
			return null;
		}

		int? IChart.GetFirstSliceAngle()
		{
			return null;
		}

		CT_ChartLines IChart.GetSerLines()
		{
			return null;
		}

		int? IChart.GetOverlap()
		{
			return null;
		}

		bool? IChart.GetVaryColors()
		{
			return null;
		}

		List<CT_UnsignedInt> IChart.AxisIds
		{
			// Returns the live axis-id list itself, so callers see and share the same instance.
			get { return this.AxId; }
		}

		#endregion IChart Members
	}
}
