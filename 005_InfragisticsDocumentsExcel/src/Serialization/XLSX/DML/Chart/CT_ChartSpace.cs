/*
 * Holds the parsed contents of a chart-space element as a plain property bag. Each child element,
 * once built, is handed to SetProperty with an ElementPropertyIds value and stored in the matching
 * field. The fields have no logic and no defaults, so any child that was never supplied stays
 * null. SetProperty keeps no ordering rule: a later call for the same id replaces the earlier
 * value. Excel2007ChartData sits beside these parsed children and is not filled by SetProperty.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region ChartSpace

	/// <remarks/>
	internal class CT_ChartSpace : ISupportSetProperty
	{
		#region Variables
		// Document Level

		// </simple Property>
		private CT_Boolean date1904Field;

		// <simple Property>
		private CT_TextLanguageID langField;

		/// <summary>
		/// Like the other child fields, this stays null until SetProperty receives
		/// DmlChartRoundedCorners, so null means no value was supplied rather than false.
		/// </summary>
		private CT_Boolean roundedCornersField;

		// </simple Property>
		private CT_Style styleField;

		// </simple Property>
		private CT_ColorMapping clrMapOvrField;

		// </simple Property>
		private CT_PivotSource pivotSourceField;

		// </simple Property>
		private CT_Protection protectionField;

		// </simple Property>
		private CT_Chart chartField;

		// </simple Property>
		private CT_ShapeProperties_DML spPrField;

		// </simple Property>
		private CT_TextBody_DML txPrField;

		// </simple Property>
		private CT_ExternalData externalDataField;

		// </simple Property>
		private CT_PrintSettings printSettingsField;

		// </complex Property>
		private CT_RelId userShapesField;

		// </complex Property>
		private List<CT_Extension> extLstField;
		#endregion //Variables

		#region Properties

		/// <remarks/>
		public CT_Boolean Date1904
		{
			get
			{
				return this.date1904Field;
			}
			set
			{
				this.date1904Field = value;
			}
		}

		/// <remarks/>
		public CT_TextLanguageID Lang
		{
			get
			{
				return this.langField;
			}
			set
			{
				this.langField = value;
			}
		}

		/// <remarks/>
		public CT_Boolean RoundedCorners
		{
			get
			{
				return this.roundedCornersField;
			}
			set
			{
				this.roundedCornersField = value;
			}
		}

		/// <remarks/>
		public CT_Style Style
		{
			get
			{
				return this.styleField;
			}
			set
			{
				this.styleField = value;
			}
		}

		/// <remarks/>
		public CT_ColorMapping ClrMapOvr
		{
			get
			{
				return this.clrMapOvrField;
			}
			set
			{
				this.clrMapOvrField = value;
			}
		}

		/// <remarks/>
		public CT_PivotSource PivotSource
		{
			get
			{
				return this.pivotSourceField;
			}
			set
			{
				this.pivotSourceField = value;
			}
		}

		/// <remarks/>
		public CT_Protection Protection
		{
			get
			{
				return this.protectionField;
			}
			set
			{
				this.protectionField = value;
			}
		}

		/// <remarks/>
		public CT_Chart Chart
		{
			get
			{
				return this.chartField;
			}
			set
			{
				this.chartField = value;
			}
		}

		/// <remarks/>
		public CT_ShapeProperties_DML SpPr
		{
			get
			{
				return this.spPrField;
			}
			set
			{
				this.spPrField = value;
			}
		}

		/// <remarks/>
		public CT_TextBody_DML TxPr
		{
			get
			{
				return this.txPrField;
			}
			set
			{
				this.txPrField = value;
			}
		}

		/// <remarks/>
		public CT_ExternalData ExternalData
		{
			get
			{
				return this.externalDataField;
			}
			set
			{
				this.externalDataField = value;
			}
		}

		/// <remarks/>
		public CT_PrintSettings PrintSettings
		{
			get
			{
				return this.printSettingsField;
			}
			set
			{
				this.printSettingsField = value;
			}
		}

		/// <remarks/>
		public CT_RelId UserShapes
		{
			get
			{
				return this.userShapesField;
			}
			set
			{
				this.userShapesField = value;
			}
		}

		/// <remarks/>
		public List<CT_Extension> ExtLst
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
		#endregion //Properties

		#region SetProperty Method
		/// <summary>
		/// Implementation of ISupportSetProperty.SetProperty
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Dispatches on the element id. An id with no case here falls through the switch and
			// is ignored without error, leaving every field unchanged.
			switch (propId)
			{
				case ElementPropertyIds.DmlChartDate1904:
					// Each case uses 'as', so a value of the wrong type is stored as null instead
					// of throwing. For example, passing a CT_Style with DmlChartDate1904 clears
					// Date1904.
					this.Date1904 = value as CT_Boolean;
					break;
				case ElementPropertyIds.DmlChartLang:
					this.Lang = value as CT_TextLanguageID;
					break;
				case ElementPropertyIds.DmlChartRoundedCorners:
					this.RoundedCorners = value as CT_Boolean;
					break;
				case ElementPropertyIds.DmlChartStyle:
					this.Style = value as CT_Style;
					break;
				case ElementPropertyIds.DmlChartClrMapOvr:
					this.ClrMapOvr = value as CT_ColorMapping;
					break;
				case ElementPropertyIds.DmlChartPivotSource:
					this.PivotSource = value as CT_PivotSource;
					break;
				case ElementPropertyIds.DmlChartProtection:
					this.Protection = value as CT_Protection;
					break;
				case ElementPropertyIds.DmlChartChart:
					this.Chart = value as CT_Chart;
					break;
				// SpPr is filled from the DmlChartSeriesSpPr id, so a caller sending chart-space
				// shape properties has to use that id for them to land here.
				case ElementPropertyIds.DmlChartSeriesSpPr:
					this.SpPr = value as CT_ShapeProperties_DML;
					break;
				case ElementPropertyIds.DmlChartTxPr:
					this.TxPr = value as CT_TextBody_DML;
					break;
				case ElementPropertyIds.DmlChartExternalData:
					this.ExternalData = value as CT_ExternalData;
					break;
				case ElementPropertyIds.DmlChartPrintSettings:
					this.PrintSettings = value as CT_PrintSettings;
					break;
				case ElementPropertyIds.DmlChartUserShapes:
					this.UserShapes = value as CT_RelId;
					break;
				case ElementPropertyIds.DmlChartExtList:
					// The extension list arrives as a CT_ExtensionList and is stored through a
					// cast to List<CT_Extension>, so ExtLst holds the list form rather than the
					// wrapper type.
					this.ExtLst = (List<CT_Extension>)(value as CT_ExtensionList);
					break;
			}
		}
		#endregion //SetProperty Method

		#region ToString
		/// <summary>
		/// Returns a friendly display string.
		/// </summary>
		/// <returns>The name of this type.</returns>
		public override string ToString()
		{
			// Returns the runtime type name, such as CT_ChartSpace for this class, which is what a
			// debugger or log shows for an instance.
			Type tType = this.GetType();
			return (tType != null)
				? tType.Name
				: base.ToString();
		}
		#endregion //ToString

        #region Excel2007ChartData
        /// <summary>
        /// Auto-property set outside SetProperty. No element id maps to it, so it stays null until
        /// code assigns it directly.
        /// </summary>
        public Excel2007ChartData Excel2007ChartData
        {
            get;
            set;
        } 
        #endregion // Excel2007ChartData
	}

	#endregion //ChartSpace
}
