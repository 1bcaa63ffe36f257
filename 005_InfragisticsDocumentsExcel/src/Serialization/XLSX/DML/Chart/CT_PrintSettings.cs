/*
 * Groups the chart's print settings: header and footer, page margins, page setup, and a CT_RelId
 * held under LegacyDrawingHF. Each child is built separately and handed in one at a time through
 * SetProperty, which stores it in the field for its element id.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_PrintSettings

	/// <remarks/>
	internal class CT_PrintSettings : ISupportSetProperty
	{
		#region Variables

		// Element Level

		// <complex Property>
		private CT_HeaderFooter_Chart headerFooterField;

		// <complex Property>
		private CT_PageMargins_Chart pageMarginsField;

		// <complex Property>
		private CT_PageSetup_Chart pageSetupField;

		// <complex Property>
		private CT_RelId legacyDrawingHFField;
		#endregion //Variables

		#region Properties

		#region Element Properties

		/// <remarks/>
		public CT_HeaderFooter_Chart HeaderFooter
		{
			get
			{
				return this.headerFooterField;
			}
			set
			{
				this.headerFooterField = value;
			}
		}

		/// <remarks/>
		public CT_PageMargins_Chart PageMargins
		{
			get
			{
				return this.pageMarginsField;
			}
			set
			{
				this.pageMarginsField = value;
			}
		}

		/// <remarks/>
		public CT_PageSetup_Chart PageSetup
		{
			get
			{
				return this.pageSetupField;
			}
			set
			{
				this.pageSetupField = value;
			}
		}

		/// <remarks/>
		public CT_RelId LegacyDrawingHF
		{
			get
			{
				return this.legacyDrawingHFField;
			}
			set
			{
				this.legacyDrawingHFField = value;
			}
		} 
		#endregion // Element Properties
		#endregion //Properties	

		#region SetProperty Method
		/// <summary>
		/// Implementation of ISupportSetProperty.SetProperty.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Unknown ids are ignored, and a second value for the same id replaces the first. A
			// value of the wrong type is stored as null because each case uses 'as'.
			switch (propId)
			{
				case ElementPropertyIds.DmlChartPrintSettingsHeaderFooter:
					this.HeaderFooter = value as CT_HeaderFooter_Chart;
					break;
				case ElementPropertyIds.DmlChartPrintSettingsPageMargins:
					// The margins object arrives complete, since its own Read builds it from the
					// attributes in one step. Unlike the other children here, it has no
					// SetProperty of its own.
					this.PageMargins = value as CT_PageMargins_Chart;
					break;
				case ElementPropertyIds.DmlChartPrintSettingsPageSetup:
					this.PageSetup = value as CT_PageSetup_Chart;
					break;
				case ElementPropertyIds.DmlChartPrintSettingsLegacyDrawingHF:
					this.LegacyDrawingHF = value as CT_RelId;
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
			// Returns the type name CT_PrintSettings for display.
			Type tType = this.GetType();
			return (tType != null)
				? tType.Name
				: base.ToString();
		}
		#endregion //ToString
	}

	#endregion //CT_PrintSettings
}
