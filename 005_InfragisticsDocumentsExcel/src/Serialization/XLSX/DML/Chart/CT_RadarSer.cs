/*
 * Holds one parsed radar series and presents it to the chart model through ISeries. SetProperty
 * stores radar-specific child elements in their own fields. It hands any other id the shared group
 * claims to a lazily created EG_SerShared, which carries properties such as the index. ISeries
 * members expose markers, values, categories, labels and data points, and return null or false for
 * features not kept here. The series' chart type is resolved with help from the parent chart.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	internal class CT_RadarSer : ISupportSetProperty, ISeries
	{

		#region Member Variables

		private CT_Marker_Chart markerField;
		private System.Collections.Generic.List<CT_DPt> dPtField;
		private CT_DLbls dLblsField;
		private CT_AxDataSource catField;
		private CT_NumDataSource valField;
		private System.Collections.Generic.List<CT_Extension> extLstField;
		/// <summary>
		/// Created on first access to Group, so it exists only once something reads it or
		/// SetProperty reaches its default case.
		/// </summary>
		private EG_SerShared _group;

		#endregion // Member Variables

		#region Constructor
		public CT_RadarSer()
		{
		}
		#endregion // Constructor

		#region Marker

		public CT_Marker_Chart Marker
		{
			get
			{
				return this.markerField;
			}
			set
			{
				this.markerField = value;
			}
		}

		#endregion //Marker

		#region DPt

		public System.Collections.Generic.List<CT_DPt> DPt
		{
			get
			{
				return this.dPtField;
			}
			set
			{
				this.dPtField = value;
			}
		}

		#endregion //DPt

		#region DLbls

		public CT_DLbls DLbls
		{
			get
			{
				return this.dLblsField;
			}
			set
			{
				this.dLblsField = value;
			}
		}

		#endregion //DLbls

		#region Cat

		public CT_AxDataSource Cat
		{
			get
			{
				return this.catField;
			}
			set
			{
				this.catField = value;
			}
		}

		#endregion //Cat

		#region Val

		public CT_NumDataSource Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}

		#endregion //Val

		#region ExtLst

		public System.Collections.Generic.List<CT_Extension> ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		#endregion //ExtLst
		/// <summary>
		/// Never returns null: the first read allocates an empty EG_SerShared and later reads
		/// return that same instance.
		/// </summary>
		public EG_SerShared Group
		{
			get
			{
				if (this._group == null)
					this._group = new EG_SerShared();
				return this._group;
			}
		}

		#region ISupportSetProperty Implementation
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Marker_Chart:
					this.Marker = value as CT_Marker_Chart;
					break;

				case ElementPropertyIds.DPt:
					this.DPt.Add(value as CT_DPt);
					break;

				case ElementPropertyIds.DLbls:
					this.DLbls = value as CT_DLbls;
					break;

				case ElementPropertyIds.Cat:
					this.Cat = value as CT_AxDataSource;
					break;

				case ElementPropertyIds.Val:
					this.Val = value as CT_NumDataSource;
					break;

				case ElementPropertyIds.ExtLst:
					this.ExtLst = (System.Collections.Generic.List<CT_Extension>)(value as CT_ExtensionList);
					break;

				default:
					// Ids this class does not store itself go to the shared group when it claims
					// them; others are ignored. Evaluating the condition creates the group even if
					// the id is rejected.
					if (this.Group.HasProperty(propId))
						this.Group.SetProperty(propId, value);
					break;
			}
		}
		#endregion  // ISupportSetProperty Implementation

		public override string ToString()
		{
			Type type = this.GetType();
			if (type != null)
				return type.Name;

			return base.ToString();
		}

		#region ISeries

		/// <summary>
		/// Not assigned by this class; ISeries.Chart and the Combo path of GetSeriesChartType both
		/// read it.
		/// </summary>
		internal IChart ParentChart { get; set; }
		IChart ISeries.Chart { get { return this.ParentChart; } }
		SeriesType ISeries.SeriesType { get { return SeriesType.Radar; } }
		EG_SerShared ISeries.SharedProps { get { return this.Group; } }

		SeriesValues ISeries.GetBubbleSizes(Sheet sheet, WorkbookLoadManagerExcel2007 loadManager)
		{
			return null;
		}

		CT_ErrBars ISeries.CT_ErrBars { get { return null; } }
		bool ISeries.InvertIfNegativeValue { get { return false; } }
		CT_NumDataSource ISeries.CT_NumDataSource { get { return this.Val; } }
		CT_AxDataSource ISeries.CT_AxDataSource { get { return this.Cat; } }
		CT_Marker_Chart ISeries.CT_Marker { get { return this.Marker; } }
		CT_PictureOptions ISeries.CT_PictureOptions { get { return null; } }

		CT_UnsignedInt ISeries.GetExplosion()
		{
			return null;
		}

		CT_Boolean ISeries.GetSmooth()
		{
			return null;
		}

		/// <summary>
		/// Reads the idx value from the shared group and narrows it to int, so it relies on
		/// Group.Idx being present.
		/// </summary>
		int ISeries.Index { get { return (int)this.Group.Idx.Val; } }

		List<CT_Trendline> ISeries.GetTrendlines()
		{
			return null;
		}

		CT_DLbls ISeries.GetDLbls(out CT_Extension_DataLabelsRange dataLabelsRangeExtension)
		{
			// The data labels range extension is looked up in this series' extension list, while
			// the labels themselves come from the dLbls element.
			dataLabelsRangeExtension = CT_Extension_DataLabelsRange.GetDataLabelsRangeExtension((CT_ExtensionList)this.ExtLst);
			return this.DLbls;
		}

		List<CT_DPt> ISeries.GetDataPoints()
		{
			return this.DPt;
		}

		bool ISeries.IsExplicitlyNoFill { get { return DMLChartUtils.IsExplicitlyNoFill(this.Group); } }
		bool ISeries.IsBubble3D { get { return false; } }
		#endregion // ISeries

		/// <summary>
		/// In a combo chart, the parent chart recomputes the type for this series alone, so its own
		/// marker symbol can change the result. For a radar parent with style standard, a non-none
		/// symbol gives RadarMarkers. Parent types that WorksheetChart flags as special are
		/// replaced by the type for seriesType; any other parent type is inherited as is.
		/// </summary>
		ChartType ISeries.GetSeriesChartType(ChartType parentChartType, SeriesType seriesType)
		{
			if (parentChartType == ChartType.Combo)
				return this.ParentChart.GetChartType(null, this);
			else if (WorksheetChart.HasSpecialSeriesType(parentChartType))
				return WorksheetChart.ToChartType(seriesType);

			return parentChartType;
		}
	}
}
