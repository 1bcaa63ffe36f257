/*
 * Models one surface-chart series. SetProperty keeps the category data source, value data source
 * and extensions, and routes every other id to a lazily created EG_SerShared group that holds
 * properties common to series, such as the index. Through ISeries the class exposes those data
 * sources, the shared group and the owning chart from ParentChart. It returns null or false for
 * bubble sizes, error bars, markers, pictures, explosion, smoothing, trendlines, data labels, data
 * points, invert-if-negative and bubble 3D.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_SurfaceSer
	// class that serializes the f:CT_SurfaceSer element
	internal class CT_SurfaceSer : ISupportSetProperty, ISeries
	{
		#region Member Variables

		private CT_AxDataSource			catField;
		private CT_NumDataSource		valField;
		private List<CT_Extension>		extLstField;

		/// <summary>
		/// Created on first access, so SharedProps, Index and the no-fill check always find a group
		/// object.
		/// </summary>
		private EG_SerShared			_group;
		#endregion Member Variables

		#region Constructor
		public CT_SurfaceSer()
		{
		}
		#endregion Constructor

		#region Public Properties
		#region Cat
		public CT_AxDataSource Cat
		{
			get { return this.catField; }
			set { this.catField = value; }
		}
		#endregion //Cat
		#region Val
		public CT_NumDataSource Val
		{
			get { return this.valField; }
			set { this.valField = value; }
		}
		#endregion //Val
		#region ExtLst
		public List<CT_Extension> ExtLst
		{
			get { return this.extLstField; }
			set { this.extLstField = value; }
		}
		#endregion //ExtLst
		#region Group

		public EG_SerShared Group
		{
			get 
			{
				if ( null == this._group )
					this._group = new EG_SerShared();
				return this._group;
			}
		}
		#endregion //Group
		#endregion //Public Properties			
    
		#region ISupportSetProperty Members

		/// <summary>
		/// Category and value children replace earlier ones. Other ids go to the shared group only
		/// if it claims them, and everything else is ignored.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				case ElementPropertyIds.Cat:
					this.Cat = value as CT_AxDataSource;
					break;
				case ElementPropertyIds.Val:
					this.Val = value as CT_NumDataSource;
					break;
				case ElementPropertyIds.ExtLst:
					this.ExtLst = value as CT_ExtensionList;
					break;
				default:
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
    
		#region ISeries implementation


		/// <summary>
		/// SetProperty does not fill this; it has to be assigned from outside. GetSeriesChartType
		/// calls through it when the parent is a combo chart.
		/// </summary>
		internal IChart ParentChart { get; set; }

		IChart ISeries.Chart
		{
			get { return this.ParentChart; }
		}

		Charts.SeriesType ISeries.SeriesType
		{
			get { return Charts.SeriesType.Surface; }
		}

		EG_SerShared ISeries.SharedProps
		{
			get { return this.Group; }
		}

		Charts.SeriesValues ISeries.GetBubbleSizes( Sheet sheet, WorkbookLoadManagerExcel2007 loadManager )
		{
			return null;
		}

		CT_ErrBars ISeries.CT_ErrBars
		{
			get { return null; }
		}

		bool ISeries.InvertIfNegativeValue
		{
			get { return false; }
		}

		CT_NumDataSource ISeries.CT_NumDataSource
		{
			get { return this.Val; }
		}

		CT_AxDataSource ISeries.CT_AxDataSource
		{
			get { return this.Cat; }
		}

		CT_Marker_Chart ISeries.CT_Marker
		{
			get { return null; }
		}

		CT_PictureOptions ISeries.CT_PictureOptions
		{
			get { return null; }
		}

		CT_UnsignedInt ISeries.GetExplosion()
		{
			return null;
		}

		CT_Boolean ISeries.GetSmooth()
		{
			return null;
		}

		int ISeries.Index
		{
			// The series index is taken from the idx child held in the shared group and cast to
			// int.
			get { return (int)this.Group.Idx.Val; }
		}

		List<CT_Trendline> ISeries.GetTrendlines()
		{
			return null;
		}

		CT_DLbls ISeries.GetDLbls( out CT_Extension_DataLabelsRange dataLabelsRangeExtension )
		{
			// Both the out extension and the result are null, because no data labels are kept for
			// a surface series.
			dataLabelsRangeExtension = null;
			return null;
		}

		List<CT_DPt> ISeries.GetDataPoints()
		{
			return null;
		}

		bool ISeries.IsExplicitlyNoFill
		{
			// The check is handed to DMLChartUtils together with the shared group, where the
			// series fill settings are kept.
			get { return DMLChartUtils.IsExplicitlyNoFill( this.Group ); }
		}

		bool ISeries.IsBubble3D
		{
			get { return false; }
		}

		Charts.ChartType ISeries.GetSeriesChartType( Charts.ChartType parentChartType, Charts.SeriesType seriesType )
		{
			// For a combo parent, the series asks its own parent chart for its type. Parent types
			// for which HasSpecialSeriesType returns true are replaced by the type mapped from
			// seriesType. Any other parent type is returned unchanged. Example: a Surface parent
			// that is neither combo nor special returns Surface.
			if ( Charts.ChartType.Combo == parentChartType )
				return this.ParentChart.GetChartType( null, this );
			else if ( WorksheetChart.HasSpecialSeriesType( parentChartType ) )
				return WorksheetChart.ToChartType( seriesType );

			return parentChartType;
		}
		#endregion //ISeries implementation
	}
}
