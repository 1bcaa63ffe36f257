using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML2009
{
	/// <summary>
	/// A CT_SparklineGroup element
	/// </summary>
	internal class CT_SparklineGroup
	{
		// Fields
		internal const bool DefaultRightToLeft = false;
		internal const ST_SparklineAxisMinMax DefaultMaxAxisType = ST_SparklineAxisMinMax.individual;
		internal const ST_SparklineAxisMinMax DefaultMinAxisType = ST_SparklineAxisMinMax.individual;
		internal const bool DefaultDisplayHidden = false;
		internal const bool DefaultDisplayXAxis = false;
		internal const bool DefaultNegative = false;
		internal const bool DefaultLast = false;
		internal const bool DefaultFirst = false;
		internal const bool DefaultLow = false;
		internal const bool DefaultHigh = false;
		internal const bool DefaultMarkers = false;
		internal const ST_DispBlanksAs DefaultDisplayEmptyCellsAs = ST_DispBlanksAs.zero;
		internal const bool DefaultDateAxis = false;
		internal const ST_SparklineType DefaultType = ST_SparklineType.line;
		internal const double DefaultLineWeight = 0.75;
		private ColorInfo colorSeriesField;
		private ColorInfo colorNegativeField;
		private ColorInfo colorAxisField;
		private ColorInfo colorMarkersField;
		private ColorInfo colorFirstField;
		private ColorInfo colorLastField;
		private ColorInfo colorHighField;
		private ColorInfo colorLowField;
		private string fField;
		private List<CT_Sparkline> sparklinesField;
		private double? manualMaxField;
		private double? manualMinField;
		private double? lineWeightField;
		private ST_SparklineType? typeField;
		private bool? dateAxisField;
		private ST_DispBlanksAs? displayEmptyCellsAsField;
		private bool? markersField;
		private bool? highField;
		private bool? lowField;
		private bool? firstField;
		private bool? lastField;
		private bool? negativeField;
		private bool? displayXAxisField;
		private bool? displayHiddenField;
		private ST_SparklineAxisMinMax? minAxisTypeField;
		private ST_SparklineAxisMinMax? maxAxisTypeField;
		private bool? rightToLeftField;

		/// <summary>
		/// Creates a new CT_SparklineGroup instance.
		/// </summary>
		public CT_SparklineGroup()
		{
		}

		// Properties
		/// <summary>
		/// Gets or sets the ColorSeries child element
		/// </summary>
		public ColorInfo ColorSeries
		{
			get { return this.colorSeriesField; }
			set { this.colorSeriesField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorNegative child element
		/// </summary>
		public ColorInfo ColorNegative
		{
			get { return this.colorNegativeField; }
			set { this.colorNegativeField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorAxis child element
		/// </summary>
		public ColorInfo ColorAxis
		{
			get { return this.colorAxisField; }
			set { this.colorAxisField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorMarkers child element
		/// </summary>
		public ColorInfo ColorMarkers
		{
			get { return this.colorMarkersField; }
			set { this.colorMarkersField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorFirst child element
		/// </summary>
		public ColorInfo ColorFirst
		{
			get { return this.colorFirstField; }
			set { this.colorFirstField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorLast child element
		/// </summary>
		public ColorInfo ColorLast
		{
			get { return this.colorLastField; }
			set { this.colorLastField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorHigh child element
		/// </summary>
		public ColorInfo ColorHigh
		{
			get { return this.colorHighField; }
			set { this.colorHighField = value; }
		}

		/// <summary>
		/// Gets or sets the ColorLow child element
		/// </summary>
		public ColorInfo ColorLow
		{
			get { return this.colorLowField; }
			set { this.colorLowField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the F property
		/// </summary>
		public string F
		{
			get { return this.fField; }
			set { this.fField = value; }
		}

		/// <summary>
		/// Gets or sets the Sparklines child element
		/// </summary>
		public List<CT_Sparkline> Sparklines
		{
			get { return this.sparklinesField; }
			set { this.sparklinesField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the manualMax attribute
		/// </summary>
		public double? ManualMax
		{
			get { return this.manualMaxField; }
			set { this.manualMaxField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the manualMin attribute
		/// </summary>
		public double? ManualMin
		{
			get { return this.manualMinField; }
			set { this.manualMinField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the lineWeight attribute
		/// </summary>
		public double? LineWeight
		{
			get { return this.lineWeightField; }
			set { this.lineWeightField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the type attribute
		/// </summary>
		/// <remarks>The type of displayed cell of the sparkline - line/column/stacked.</remarks>
		public ST_SparklineType? Type
		{
			get { return this.typeField; }
			set { this.typeField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the dateAxis attribute
		/// </summary>
		public bool? DateAxis
		{
			get { return this.dateAxisField; }
			set { this.dateAxisField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the displayEmptyCellsAs attribute
		/// </summary>
		/// <remarks>How empty cells are displayed as on sparkline.</remarks>
		public ST_DispBlanksAs? DisplayEmptyCellsAs
		{
			get { return this.displayEmptyCellsAsField; }
			set { this.displayEmptyCellsAsField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the markers attribute
		/// </summary>
		public bool? Markers
		{
			get { return this.markersField; }
			set { this.markersField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the high attribute
		/// </summary>
		public bool? High
		{
			get { return this.highField; }
			set { this.highField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the low attribute
		/// </summary>
		public bool? Low
		{
			get { return this.lowField; }
			set { this.lowField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the first attribute
		/// </summary>
		public bool? First
		{
			get { return this.firstField; }
			set { this.firstField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the last attribute
		/// </summary>
		public bool? Last
		{
			get { return this.lastField; }
			set { this.lastField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the negative attribute
		/// </summary>
		public bool? Negative
		{
			get { return this.negativeField; }
			set { this.negativeField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the displayXAxis attribute
		/// </summary>
		public bool? DisplayXAxis
		{
			get { return this.displayXAxisField; }
			set { this.displayXAxisField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the displayHidden attribute
		/// </summary>
		public bool? DisplayHidden
		{
			get { return this.displayHiddenField; }
			set { this.displayHiddenField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the minAxisType attribute
		/// </summary>
		public ST_SparklineAxisMinMax? MinAxisType
		{
			get { return this.minAxisTypeField; }
			set { this.minAxisTypeField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the maxAxisType attribute
		/// </summary>
		/// <remarks>The vertical axes scaling type. These determine if higher value bars should be considered relative to all sparklines or just this one.</remarks>
		public ST_SparklineAxisMinMax? MaxAxisType
		{
			get { return this.maxAxisTypeField; }
			set { this.maxAxisTypeField = value; }
		}

		/// <summary>
		/// Gets or sets the value of the rightToLeft attribute
		/// </summary>
		public bool? RightToLeft
		{
			get { return this.rightToLeftField; }
			set { this.rightToLeftField = value; }
		}

		#region Methods

		#region Internal Methods

		#region Read

		/// <summary>
		/// Reads every attribute of the current element. Each out value starts as null, so null
		/// marks an absent attribute, and the Default constants are not applied here.
		/// </summary>
		internal static void Read(XmlPartManagerBase partManager, out double? manualMax, out double? manualMin, out double? lineWeight, out ST_SparklineType? type, out bool? dateAxis, out ST_DispBlanksAs? displayEmptyCellsAs, out bool? markers, out bool? high, out bool? low, out bool? first, out bool? last, out bool? negative, out bool? displayXAxis, out bool? displayHidden, out ST_SparklineAxisMinMax? minAxisType, out ST_SparklineAxisMinMax? maxAxisType, out bool? rightToLeft)
		{
			manualMax = null;
			manualMin = null;
			lineWeight = null;
			type = null;
			dateAxis = null;
			displayEmptyCellsAs = null;
			markers = null;
			high = null;
			low = null;
			first = null;
			last = null;
			negative = null;
			displayXAxis = null;
			displayHidden = null;
			minAxisType = null;
			maxAxisType = null;
			rightToLeft = null;

			foreach (AttributeValue attribValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attribName = attribValue.AttributeName;
				switch (attribName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "manualMax":
					{
						// The three double attributes are parsed with the invariant culture, so a
						// value like 0.75 reads the same under any locale. A malformed value makes
						// double.Parse throw, and the exception leaves this method.
						manualMax = double.Parse(attribValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case "manualMin":
					{
						manualMin = double.Parse(attribValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case "lineWeight":
					{
						lineWeight = double.Parse(attribValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case "type":
					{
						// The second argument passed to ParseAttributeEnumValue differs from
						// attribute to attribute; here it is line, the same as DefaultType.
						type = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineType>(attribValue.Value, ST_SparklineType.line);
						break;
					}
					case "dateAxis":
					{
						dateAxis = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "displayEmptyCellsAs":
					{
						// The value passed to the enum parser here is span, while
						// DefaultDisplayEmptyCellsAs is zero, so the two are not interchangeable.
						displayEmptyCellsAs = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_DispBlanksAs>(attribValue.Value, ST_DispBlanksAs.span);
						break;
					}
					case "markers":
					{
						markers = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "high":
					{
						high = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "low":
					{
						low = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "first":
					{
						first = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "last":
					{
						last = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "negative":
					{
						negative = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "displayXAxis":
					{
						displayXAxis = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "displayHidden":
					{
						displayHidden = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
					case "minAxisType":
					{
						// Both axis types pass individual, the same as their Default constants.
						minAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineAxisMinMax>(attribValue.Value, ST_SparklineAxisMinMax.individual);
						break;
					}
					case "maxAxisType":
					{
						maxAxisType = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_SparklineAxisMinMax>(attribValue.Value, ST_SparklineAxisMinMax.individual);
						break;
					}
					case "rightToLeft":
					{
						rightToLeft = ST_OnOff.ParseBool(attribValue.Value);
						break;
					}
				}
			}
		}

		#endregion Read

		#region Write

		/// <summary>
		/// Opens the element and writes each attribute only when it has a value. All parameters are
		/// optional, so callers name the ones they set; attributes are written in alphabetical
		/// order by name. Closing the element is left to the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? dateAxis = null, ST_DispBlanksAs? displayEmptyCellsAs = null, bool? displayHidden = null, bool? displayXAxis = null, bool? first = null, bool? high = null, bool? last = null, double? lineWeight = null, bool? low = null, double? manualMax = null, double? manualMin = null, bool? markers = null, ST_SparklineAxisMinMax? maxAxisType = null, ST_SparklineAxisMinMax? minAxisType = null, bool? negative = null, bool? rightToLeft = null, ST_SparklineType? type = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName);
			string attribVal = null;
			string attribName = null;
			if (dateAxis.HasValue == true)
			{
				attribName = "dateAxis";
				attribVal = ST_OnOff.ToString(dateAxis.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			// Enum values are turned into their attribute strings through GetEnumAttributeString,
			// which pairs with ParseAttributeEnumValue on read.
			if (displayEmptyCellsAs.HasValue == true)
			{
				attribName = "displayEmptyCellsAs";
				attribVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_DispBlanksAs>(displayEmptyCellsAs.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (displayHidden.HasValue == true)
			{
				attribName = "displayHidden";
				attribVal = ST_OnOff.ToString(displayHidden.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (displayXAxis.HasValue == true)
			{
				attribName = "displayXAxis";
				attribVal = ST_OnOff.ToString(displayXAxis.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (first.HasValue == true)
			{
				attribName = "first";
				attribVal = ST_OnOff.ToString(first.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (high.HasValue == true)
			{
				attribName = "high";
				attribVal = ST_OnOff.ToString(high.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (last.HasValue == true)
			{
				attribName = "last";
				attribVal = ST_OnOff.ToString(last.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (lineWeight.HasValue == true)
			{
				attribName = "lineWeight";
				// The "R" round-trip format with the invariant culture means the written text
				// parses back to the same double. For example, 0.75 is written as "0.75" and never
				// with a comma.
				attribVal = lineWeight.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (low.HasValue == true)
			{
				attribName = "low";
				attribVal = ST_OnOff.ToString(low.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (manualMax.HasValue == true)
			{
				attribName = "manualMax";
				attribVal = manualMax.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (manualMin.HasValue == true)
			{
				attribName = "manualMin";
				attribVal = manualMin.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (markers.HasValue == true)
			{
				attribName = "markers";
				attribVal = ST_OnOff.ToString(markers.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (maxAxisType.HasValue == true)
			{
				attribName = "maxAxisType";
				attribVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SparklineAxisMinMax>(maxAxisType.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (minAxisType.HasValue == true)
			{
				attribName = "minAxisType";
				attribVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SparklineAxisMinMax>(minAxisType.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (negative.HasValue == true)
			{
				attribName = "negative";
				attribVal = ST_OnOff.ToString(negative.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (rightToLeft.HasValue == true)
			{
				attribName = "rightToLeft";
				attribVal = ST_OnOff.ToString(rightToLeft.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
			if (type.HasValue == true)
			{
				attribName = "type";
				attribVal = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_SparklineType>(type.Value);
				partManager.XmlWriteManager.WriteAttribute(attribName, attribVal);
			}
		} 

		#endregion Write

		#endregion Internal Methods

		#endregion Methods
	}
}
