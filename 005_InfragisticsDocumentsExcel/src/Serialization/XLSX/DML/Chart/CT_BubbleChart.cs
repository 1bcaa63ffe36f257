/*
 * Models a bubble chart element. A reader pushes each parsed child into SetProperty, which stores
 * single-valued children in fields and appends the repeating ones, series and axis ids, to lists.
 * Chart-building code then reads the object back through the explicit IChart members. GetChartType
 * picks the flat or 3D bubble type from the Bubble3D flag and GetSeries wraps the series list. The
 * hole, slice-angle, overlap, series-line and gap queries return null, and vary-colors is passed
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// CT_BubbleChart
	internal class CT_BubbleChart : ISupportSetProperty, IChart
	{
		#region Member Variables
		
		private CT_Boolean							varyColorsField;
		/// <summary>
		/// The constructor does not create this list or the axis-id list. SetProperty appends to
		/// both, so each has to be assigned before the first series or axId child is delivered.
		/// </summary>
		private List<CT_BubbleSer>					serField;
		private CT_DLbls							dLblsField;
		private CT_Boolean							bubble3DField;
		private CT_BubbleScale						bubbleScaleField;
		private CT_Boolean							showNegBubblesField;
		private CT_SizeRepresents					sizeRepresentsField;
		private List<CT_UnsignedInt>				axIdField;
		private List<CT_Extension>					extLstField;

		#endregion Member Variables

		#region Constructor
		public CT_BubbleChart()
		{
		}
		#endregion Constructor

		#region Public Properties

		#region VaryColors

		public CT_Boolean VaryColors
		{
			get { return this.varyColorsField; }
			set { this.varyColorsField = value; }
		}

		#endregion //VaryColors	
    
		#region Ser

		public List<CT_BubbleSer> Ser
		{
			get { return this.serField; }
			set { this.serField = value; }
		}

		#endregion //Ser	
    
		#region DLbls

		public CT_DLbls DLbls
		{
			get { return this.dLblsField; }
			set { this.dLblsField = value; }
		}

		#endregion //DLbls	

		#region Bubble3D

		public CT_Boolean Bubble3D
		{
			get { return this.bubble3DField; }
			set { this.bubble3DField = value; }
		}

		#endregion //Bubble3D	
    
		#region BubbleScale

		public CT_BubbleScale BubbleScale
		{
			get { return this.bubbleScaleField; }
			set { this.bubbleScaleField = value; }
		}

		#endregion //BubbleScale	
    
		#region ShowNegBubbles

		public CT_Boolean ShowNegBubbles
		{
			get { return this.showNegBubblesField; }
			set { this.showNegBubblesField = value; }
		}

		#endregion //ShowNegBubbles	
    
		#region SizeRepresents

		public CT_SizeRepresents SizeRepresents
		{
			get { return this.sizeRepresentsField; }
			set { this.sizeRepresentsField = value; }
		}

		#endregion //SizeRepresents	
    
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
    
		#endregion //Public Properties			
    
		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Single-valued children overwrite any earlier value. Series and AxId accumulate in
			// the order they are delivered, so list order follows the order of the XML.
			switch ( propId )
			{
				case ElementPropertyIds.VaryColors:
					this.VaryColors = value as CT_Boolean;
					break;

				case ElementPropertyIds.Series:
					this.Ser.Add( value as CT_BubbleSer );
					break;
				
				
				case ElementPropertyIds.Dlbls:
					this.DLbls = value as CT_DLbls;
					break;
				
				case ElementPropertyIds.Bubble3D:
					this.Bubble3D = value as CT_Boolean;
					break;
				
				case ElementPropertyIds.BubbleScale:
					this.BubbleScale = value as CT_BubbleScale;
					break;
				
				case ElementPropertyIds.ShowNegBubbles:
					this.ShowNegBubbles = value as CT_Boolean;
					break;
				
				case ElementPropertyIds.SizeRepresents:
					this.SizeRepresents = value as CT_SizeRepresents;
					break;
				
				case ElementPropertyIds.AxId:
					this.AxId.Add( value as CT_UnsignedInt );
					break;
				
				case ElementPropertyIds.ExtLst:
					// The extension-list object is stored directly as the List<CT_Extension>
					// field. This compiles only because CT_ExtensionList is assignable to that
					// list type.
					this.ExtLst = value as CT_ExtensionList;
					break;
				
				default:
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

		Charts.ChartType IChart.GetChartType(CT_ChartSpace chartSpace, ISeries ser)
		{
			// Only a Bubble3D whose ValResolved is true gives the 3D-effect type. Example: with no
			// bubble3D child, Bubble3D is null, the null-conditional yields null, and null == true
			// is false, so the result is Bubble. An explicit false also gives Bubble.
			return this.Bubble3D?.ValResolved == true ? Charts.ChartType.Bubble3DEffect : Charts.ChartType.Bubble;
		}

		Infragistics.Documents.Excel.Charts.SeriesType IChart.SeriesType
		{
			get { return Charts.SeriesType.Bubble; }
		}

		ST_Shape? IChart.ST_Shape
		{
			get { return null; }
		}

		List<ISeries> IChart.GetSeries()
		{
			return DMLChartUtils.ToISeriesList<CT_BubbleSer>(this.Ser);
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
			// A missing element stays null, so callers can tell "not specified" apart from false.
			// Otherwise the CT_Boolean is cast to bool?.
			return this.VaryColors == null ? null : (bool?)(this.VaryColors);
		}

		void IChart.GetGap(out CT_GapAmount depth, out CT_GapAmount width)
		{
			// No gap width or depth is kept for bubble charts, so both out values are null.
			depth = null;
			width = null;
		}

		List<CT_UnsignedInt> IChart.AxisIds
		{
			// Returns the live list, not a copy, so anything a caller adds also shows up in AxId.
			get { return this.AxId; }
		}

		#endregion //IChart Members
	}
}
