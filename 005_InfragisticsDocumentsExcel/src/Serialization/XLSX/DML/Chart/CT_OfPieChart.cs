/*
 * Models a pie-of-pie or bar-of-pie chart element. SetProperty stores this element's own children,
 * merges custom-split point indices into one flat list and appends series lines. It hands any
 * other id to the lazily created EG_PieChartShared group when that group reports it can hold the
 * id. The group also supplies the series and vary-colors values read through IChart. GetChartType
 * chooses between PieOfPie and BarOfPie from the of-pie type, and GetGap reports only the gap
 * width.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_OfPieChart
	// class that serializes the f:CT_OfPieChart element
	internal class CT_OfPieChart: ISupportSetProperty, IChart
	{
		#region Member Variables

		private CT_OfPieType				ofPieTypeField;
		private CT_GapAmount				gapWidthField;
		private CT_SplitType				splitTypeField;
		private CT_Double					splitPosField;
		private List<CT_UnsignedInt>		custSplitField;
		private CT_SecondPieSize			secondPieSizeField;
		private List<CT_ChartLines>		serLinesField;
		private List<CT_Extension>			extLstField;
		/// <summary>
		/// Created on first access of Group, so Group never returns null. Settings held by the
		/// group, such as the series, live there and not in fields of this class.
		/// </summary>
		private EG_PieChartShared			_group;
		#endregion Member Variables

		#region Constructor

		public CT_OfPieChart()
		{
		}
		#endregion Constructor

		#region Public Properties
		#region OfPieType
		public CT_OfPieType OfPieType
		{
			get { return this.ofPieTypeField; }
			set { this.ofPieTypeField = value; }
		}
		#endregion //OfPieType
		#region GapWidth
		public CT_GapAmount GapWidth
		{
			get { return this.gapWidthField; }
			set { this.gapWidthField = value; }
		}
		#endregion //GapWidth
		#region SplitType
		public CT_SplitType SplitType
		{
			get { return this.splitTypeField; }
			set { this.splitTypeField = value; }
		}
		#endregion //SplitType
		#region SplitPos
		public CT_Double SplitPos
		{
			get { return this.splitPosField; }
			set { this.splitPosField = value; }
		}
		#endregion //SplitPos
		#region CustSplit
		public List<CT_UnsignedInt> CustSplit
		{
			get { return this.custSplitField; }
			set { this.custSplitField = value; }
		}
		#endregion //CustSplit
		#region SecondPieSize
		public CT_SecondPieSize SecondPieSize
		{
			get { return this.secondPieSizeField; }
			set { this.secondPieSizeField = value; }
		}
		#endregion //SecondPieSize
		#region SerLines
		public List<CT_ChartLines> SerLines
		{
			get { return this.serLinesField; }
			set { this.serLinesField = value; }
		}
		#endregion //SerLines
		#region ExtLst
		public List<CT_Extension> ExtLst
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		#endregion //ExtLst
		#region Group

		public EG_PieChartShared Group
		{
			get 
			{
				// Lazy creation: whichever comes first, SetProperty's fallback or an IChart
				// member, allocates the group.
				if ( null == this._group )
					this._group = new EG_PieChartShared();
				return this._group;
			}
		}
		#endregion //Group
		#endregion //Public Properties			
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

		#region ISupportSetProperty Members

		void ISupportSetProperty.SetProperty( ElementPropertyIds propId, object value )
		{
			switch ( propId )
			{
				case ElementPropertyIds.OfPieType:
					this.OfPieType = value as CT_OfPieType;
					break;
				case ElementPropertyIds.GapWidth:
					this.GapWidth = value as CT_GapAmount;
					break;
				case ElementPropertyIds.SplitType:
					this.SplitType = value as CT_SplitType;
					break;
				case ElementPropertyIds.SplitPos:
					this.SplitPos = value as CT_Double;
					break;
				case ElementPropertyIds.CustSplit:
					// A custSplit child arrives as a wrapper whose SecondPiePt entries are copied
					// into the flat list. Several custSplit children add to the same list instead
					// of replacing it. Example: wrappers holding points {1, 3} and then {4} leave
					// CustSplit as [1, 3, 4].
					CT_CustSplit custSplit = value as CT_CustSplit;
					if ( null == this.CustSplit )
						this.CustSplit = new List<CT_UnsignedInt>();
					foreach ( CT_UnsignedInt secondPiePt in custSplit.SecondPiePt )
						this.CustSplit.Add( secondPiePt );
					break;
				case ElementPropertyIds.SecondPieSize:
					this.SecondPieSize = value as CT_SecondPieSize;
					break;
				case ElementPropertyIds.SerLines:
					// Series lines accumulate in delivery order, but GetSerLines reports only the
					// first one.
					this.SerLines.Add( value as CT_ChartLines );
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				default:
					// Ids this class does not own fall through to the shared group. Ids that
					// neither this class nor the group accepts are dropped without error.
					if ( this.Group.HasProperty( propId ) )
					{
						this.Group.SetProperty( propId, value );
						break;
					}					
					break;
			}
		}
		#endregion

		#region IChart Members

		Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// A missing of-pie type element falls back to the enum's default value. That value,
			// pie, and any value not listed all map to PieOfPie; only bar gives BarOfPie.
			switch ( (ST_OfPieType)(this.OfPieType?.Val ?? default) )
			{
				default:
				case ST_OfPieType.pie:
					return Charts.ChartType.PieOfPie;
				case ST_OfPieType.bar:
					return Charts.ChartType.BarOfPie;
			}
		}

		Charts.SeriesType IChart.SeriesType
		{
			get { return Charts.SeriesType.Pie; }
		}

		ST_Shape? IChart.ST_Shape
		{
			get { return null; }
		}

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList<CT_PieSer>(this.Group.Ser);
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
			// A null or empty list gives null. Otherwise only the first entry is returned.
			return ( null != this.SerLines && this.SerLines.Count > 0 ) ? this.SerLines[0] : null;
		}

		int? IChart.GetOverlap()
		{
			return null;
		}

		bool? IChart.GetVaryColors()
		{
			// Vary-colors is read from the shared group, not from this class. Null means the
			// element was not present.
			return null == this.Group.VaryColors ? null : (bool?)this.Group.VaryColors;
		}

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			depth = null;
			// Only the gap width is reported; depth is always null for this chart type.
			width = this.GapWidth;
		}

		List<CT_UnsignedInt> IChart.AxisIds
		{
			// No axis ids are kept for this chart type, so this returns null rather than an empty
			// list and callers must handle null.
			get { return null; }
		}

		#endregion IChart Members
	}
}
