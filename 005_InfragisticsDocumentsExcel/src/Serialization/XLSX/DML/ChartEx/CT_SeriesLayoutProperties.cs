/*
 * Gathers the layout children of a chart-ex series, which are parent and region label layout,
 * visibilities, aggregation, binning, geography, statistics, subtotals and extensions. The
 * children are filled one at a time through SetProperty, keyed by element property id. The
 * extension list is created in the constructor and grows by one entry on each ExtLst call, while
 * every other id replaces its slot.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_SeriesLayoutProperties : ISupportSetProperty
	{
		private CT_ParentLabelLayout parentLabelLayoutField;
		private CT_RegionLabelLayout regionLabelLayoutField;
		private CT_SeriesElementVisibilities visibilityField;
		private CT_Geography geographyField;
		private CT_Statistics statisticsField;
		public CT_SeriesLayoutProperties()
		{
			// Created up front so SetProperty can Add without a null check; assigning null through
			// the public setter would make that Add throw.
			this.ExtLst = new List<CT_Extension>();
		}
		public CT_ParentLabelLayout ParentLabelLayout
		{
			get { return this.parentLabelLayoutField; }
			set { this.parentLabelLayoutField = value; }
		}
		public CT_RegionLabelLayout RegionLabelLayout
		{
			get { return this.regionLabelLayoutField; }
			set { this.regionLabelLayoutField = value; }
		}
		public CT_SeriesElementVisibilities Visibility
		{
			get { return this.visibilityField; }
			set { this.visibilityField = value; }
		}
		public CT_Aggregation Aggregation { get; set; }

		public CT_Binning Binning { get; set; }

		public CT_Geography Geography
		{
			get { return this.geographyField; }
			set { this.geographyField = value; }
		}
		public CT_Statistics Statistics
		{
			get { return this.statisticsField; }
			set { this.statisticsField = value; }
		}
		public CT_Subtotals Subtotals { get; set; }

		public List<CT_Extension> ExtLst { get; set; }

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.ParentLabelLayout: 
					// For a value of the wrong type, as gives null, so the slot is cleared rather
					// than an exception being raised.
					this.ParentLabelLayout = value as CT_ParentLabelLayout;
				break;
				case ElementPropertyIds.RegionLabelLayout: 
					this.RegionLabelLayout = value as CT_RegionLabelLayout;
				break;
				case ElementPropertyIds.Visibility: 
					this.Visibility = value as CT_SeriesElementVisibilities;
				break;
				case ElementPropertyIds.Aggregation: 
					this.Aggregation = value as CT_Aggregation;
				break;
				case ElementPropertyIds.Binning: 
					this.Binning = value as CT_Binning;
				break;
				case ElementPropertyIds.Geography: 
					this.Geography = value as CT_Geography;
				break;
				case ElementPropertyIds.Statistics: 
					this.Statistics = value as CT_Statistics;
				break;
				case ElementPropertyIds.Subtotals: 
					// Unlike the other cases, this is a direct cast: a wrong type throws
					// InvalidCastException, while null is still accepted.
					this.Subtotals = (CT_Subtotals)value;
				break;
				case ElementPropertyIds.ExtLst: 
					// Appends rather than replaces, so repeated extensions accumulate in call
					// order; a value that is not a CT_Extension adds a null entry.
					this.ExtLst.Add(value as CT_Extension);
				break;
			}
		}        
		public override string ToString()
		{
			Type type = this.GetType();        
			return type != null ? type.Name : base.ToString();
		}

	}
}
