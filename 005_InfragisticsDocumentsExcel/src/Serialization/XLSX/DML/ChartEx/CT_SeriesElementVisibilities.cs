/*
 * Carries five optional on/off flags for series elements: connector lines, mean line, mean marker,
 * non-outliers and outliers. Each flag is a nullable bool, where null means the attribute was not
 * present. Read parses the current element's attributes through ST_OnOff and wraps the results in
 * an instance. Write starts a cx element and emits only the flags that have values, so absent
 * flags stay absent across a read and write.
 */
using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_SeriesElementVisibilities
	{
		private bool? connectorLinesField;
		private bool? meanLineField;
		private bool? meanMarkerField;
		private bool? nonoutliersField;
		private bool? outliersField;
		public bool? ConnectorLines
		{
			get { return this.connectorLinesField; }
			set { this.connectorLinesField = value; }
		}
		public bool? MeanLine
		{
			get { return this.meanLineField; }
			set { this.meanLineField = value; }
		}
		public bool? MeanMarker
		{
			get { return this.meanMarkerField; }
			set { this.meanMarkerField = value; }
		}
		public bool? Nonoutliers
		{
			get { return this.nonoutliersField; }
			set { this.nonoutliersField = value; }
		}
		public bool? Outliers
		{
			get { return this.outliersField; }
			set { this.outliersField = value; }
		}
		internal static CT_SeriesElementVisibilities Read(XmlPartManagerBase partManager)
		{
			bool? connectorLinesVal = default(bool?);
			bool? meanLineVal = default(bool?);
			bool? meanMarkerVal = default(bool?);
			bool? nonoutliersVal = default(bool?);
			bool? outliersVal = default(bool?);
			// Delegates to the out overload, then copies all five flags onto a new instance.
			CT_SeriesElementVisibilities.Read(partManager, out connectorLinesVal, out meanLineVal, out meanMarkerVal, out nonoutliersVal, out outliersVal);
			return new CT_SeriesElementVisibilities()
			{
				ConnectorLines = connectorLinesVal,
				MeanLine = meanLineVal,
				MeanMarker = meanMarkerVal,
				Nonoutliers = nonoutliersVal,
				Outliers = outliersVal,
			};
		}
	    
		internal static void Read(XmlPartManagerBase partManager, out bool? connectorLines, out bool? meanLine, out bool? meanMarker, out bool? nonoutliers, out bool? outliers)
		{
			// All outputs start null, so a flag missing from the element stays unset rather than
			// becoming false.
			connectorLines = default(bool?);
			meanLine = default(bool?);
			meanMarker = default(bool?);
			nonoutliers = default(bool?);
			outliers = default(bool?);

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo att = a.AttributeName;
				// Unknown names fall through the switch, and a repeated name keeps the last parsed
				// value.
				switch (att.GetStrictQualifiedName(partManager.DocumentManager))
				{
				case "connectorLines":
					// The text of each flag is interpreted entirely by ST_OnOff.ParseBool; this
					// method adds no checks of its own.
					connectorLines = ST_OnOff.ParseBool(a.Value);
					break;
				case "meanLine":
					meanLine = ST_OnOff.ParseBool(a.Value);
					break;
				case "meanMarker":
					meanMarker = ST_OnOff.ParseBool(a.Value);
					break;
				case "nonoutliers":
					nonoutliers = ST_OnOff.ParseBool(a.Value);
					break;
				case "outliers":
					outliers = ST_OnOff.ParseBool(a.Value);
					break;
				}
			}
		}
		/// <summary>
		/// Every flag defaults to null, so a caller can name just the flags to write; for example,
		/// Write(pm, name, meanLine: true) emits only meanLine.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			bool? connectorLines = default(bool?),
			bool? meanLine = default(bool?),
			bool? meanMarker = default(bool?),
			bool? nonoutliers = default(bool?),
			bool? outliers = default(bool?))
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				// false still counts as a value and is written; only null is skipped.
				if ((connectorLines.HasValue))
				{
					name = "connectorLines";
					// ST_OnOff.ToString produces the attribute text, the counterpart of ParseBool
					// on read.
					elementText = ST_OnOff.ToString(connectorLines.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((meanLine.HasValue))
				{
					name = "meanLine";
					elementText = ST_OnOff.ToString(meanLine.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((meanMarker.HasValue))
				{
					name = "meanMarker";
					elementText = ST_OnOff.ToString(meanMarker.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((nonoutliers.HasValue))
				{
					name = "nonoutliers";
					elementText = ST_OnOff.ToString(nonoutliers.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

			{
				string elementText = null;
				string name = null;
				if ((outliers.HasValue))
				{
					name = "outliers";
					elementText = ST_OnOff.ToString(outliers.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);

				}
			}

		}
		public override string ToString()
		{
			Type type = this.GetType();        
			return type != null ? type.Name : base.ToString();
		}
	}
}
