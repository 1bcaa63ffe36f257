/*
 * Models a 2D surface chart element. It keeps axis ids and extensions itself and routes every
 * other child id through SetProperty to a lazily created EG_SurfaceChartShared group, which holds
 * the wireframe flag and the series. The IChart members read that group: GetChartType picks
 * Surface or SurfaceWireframe, and GetSeries wraps the group's series list. The gap, hole, angle,
 * overlap, series-line and vary-colors queries return null.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_SurfaceChart
	// class that serializes the f:CT_SurfaceChart element
	internal class CT_SurfaceChart: ISupportSetProperty, IChart
	{
		#region Member Variables

		private List<CT_UnsignedInt>	axIdField;
		private List<CT_Extension>		extLstField;
		/// <summary>
		/// Created on the first access of Group, so the group is never null once read.
		/// </summary>
		private EG_SurfaceChartShared	_group;
		#endregion Member Variables

		#region Constructor
		public CT_SurfaceChart()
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
					// Axis ids are appended in delivery order. The list must be assigned before
					// the first axId child arrives, because it is not created here.
					this.AxId.Add( value as CT_UnsignedInt );
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				default:
					// Ids the group does not claim through HasProperty are silently dropped.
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
			// Only a wireframe flag that resolves to true gives SurfaceWireframe. A missing
			// wireframe child makes the null-conditional yield null, which is not equal to true,
			// so the result is Surface.
			return this.Group.Wireframe?.ValResolved == true ? Infragistics.Documents.Excel.Charts.ChartType.SurfaceWireframe : Infragistics.Documents.Excel.Charts.ChartType.Surface;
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

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			// No gap settings are kept for surface charts, so both out values are null.
			depth = null; width = null;
		}

		List<CT_UnsignedInt> IChart.AxisIds
		{
			get { return this.AxId; }
		}
		#endregion IChart Members
	}
}
