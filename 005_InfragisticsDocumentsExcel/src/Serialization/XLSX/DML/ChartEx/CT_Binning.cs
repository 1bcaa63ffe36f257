/*
 * Holds the binning settings of a chart-ex series and moves them between instances and the
 * attributes of a cx element. One Read overload scans the current element's attributes into out
 * values, and the other Read overload packages those values as a new instance. ReadBinCount and
 * ReadBinSize each pull a single val attribute from a separate element, and their results reach an
 * instance only through SetProperty. Write opens a cx element and emits only the attributes that
 * have values.
 */
using System;
using System.Globalization;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_Binning : ISupportSetProperty
	{
		private object itemField;
		private ST_IntervalClosedSide? intervalClosedField;
		private ST_DoubleOrAutomatic underflowField;
		private ST_DoubleOrAutomatic overflowField;
		/// <summary>
		/// Left null by Read; filled only through SetProperty with ElementPropertyIds.BinSize, as
		/// is BinCount below.
		/// </summary>
		public CT_Double BinSize { get; set; }

		public CT_UnsignedInt BinCount { get; set; }

		public ST_IntervalClosedSide? IntervalClosed
		{
			get { return this.intervalClosedField; }
			set { this.intervalClosedField = value; }
		}
		public ST_DoubleOrAutomatic Underflow
		{
			get { return this.underflowField; }
			set { this.underflowField = value; }
		}
		public ST_DoubleOrAutomatic Overflow
		{
			get { return this.overflowField; }
			set { this.overflowField = value; }
		}
		internal static CT_Binning Read(XmlPartManagerBase partManager)
		{
			ST_IntervalClosedSide? intervalClosedVal = default(ST_IntervalClosedSide?);
			ST_DoubleOrAutomatic underflowVal = null;
			ST_DoubleOrAutomatic overflowVal = null;
			// The out-parameter overload does all the parsing; this overload only copies
			// intervalClosed, underflow and overflow onto the new instance.
			CT_Binning.Read(partManager, out intervalClosedVal, out underflowVal, out overflowVal);
			return new CT_Binning()
			{
				IntervalClosed = intervalClosedVal,
				Overflow = overflowVal,
				Underflow = underflowVal,
			};
		}
	    
		internal static void Read(XmlPartManagerBase partManager, out ST_IntervalClosedSide? intervalClosed, out ST_DoubleOrAutomatic underflow, out ST_DoubleOrAutomatic overflow)
		{
			// These defaults survive for any attribute that is absent, so null here means "not
			// present" rather than a parsed value.
			intervalClosed = default(ST_IntervalClosedSide?);
			underflow = null;
			overflow = null;

			// Names not in the switch are ignored, and if a name repeats, the last occurrence wins
			// because each match overwrites the output.
			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo att = a.AttributeName;
				switch (att.GetStrictQualifiedName(partManager.DocumentManager))
				{
				case "intervalClosed":
					intervalClosed = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_IntervalClosedSide>(a.Value, ST_IntervalClosedSide.l);
					break;
				case "underflow":
					underflow = ST_DoubleOrAutomatic.Parse(a.Value);
					break;
				case "overflow":
					overflow = ST_DoubleOrAutomatic.Parse(a.Value);
					break;
				}
			}
		}

		internal static void ReadBinCount(XmlPartManagerBase partManager, out uint? binCount)
		{
			binCount = default(uint?);

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name;
				QualifiedNameInfo att = a.AttributeName;
				name = att.GetStrictQualifiedName(partManager.DocumentManager);
				if ("val" == name)
				{
					// The invariant culture keeps parsing independent of the machine locale; text
					// that is negative, non-numeric or above uint.MaxValue throws from uint.Parse
					// instead of leaving binCount null.
					binCount = uint.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		internal static void ReadBinSize(XmlPartManagerBase partManager, out double? binSize)
		{
			binSize = default(double?);

			foreach (AttributeValue a in partManager.XmlReadManager.CurrentElementAttributes)
			{
				string name;
				QualifiedNameInfo att = a.AttributeName;
				name = att.GetStrictQualifiedName(partManager.DocumentManager);
				if ("val" == name)
				{
					// With the invariant culture, "2.5" reads as 2.5 whatever the locale's decimal
					// separator is; malformed text throws FormatException.
					binSize = double.Parse(a.Value, System.Globalization.CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// overflow comes before underflow and both have the same type, so a positional call can
		/// swap them with no compile error; named arguments avoid that. Attributes are written in
		/// the order intervalClosed, overflow, underflow.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, 
			string elementName,
			ST_IntervalClosedSide? intervalClosed = default(ST_IntervalClosedSide?),
			ST_DoubleOrAutomatic overflow = default(ST_DoubleOrAutomatic),
			ST_DoubleOrAutomatic underflow = default(ST_DoubleOrAutomatic))
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			{
				string elementText = null;
				string name = null;
				// Each optional attribute is written only when its argument has a value, so a null
				// argument leaves that attribute out entirely.
				if ((intervalClosed.HasValue))
				{
					name = "intervalClosed";
					elementText = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_IntervalClosedSide>(intervalClosed.Value);
					partManager.XmlWriteManager.WriteAttribute(name, elementText);
				}
			}

			{
				string elementText = null;
				string name = null;
				if ((overflow != null))
				{
					name = "overflow";
					elementText = overflow.ToXLSX();
					partManager.XmlWriteManager.WriteAttribute(name, elementText);
				}
			}

			{
				string elementText = null;
				string name = null;
				if ((underflow != null))
				{
					name = "underflow";
					elementText = underflow.ToXLSX();
					partManager.XmlWriteManager.WriteAttribute(name, elementText);
				}
			}

		}
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
			case ElementPropertyIds.BinSize:
				// The value is unboxed to double first, so it must be a boxed double: a boxed int
				// throws InvalidCastException, and null throws NullReferenceException.
				this.BinSize = (CT_Double)(double)value;
				break;
			case ElementPropertyIds.BinCount:
				// The same unboxing rule applies with uint: a boxed int fails here even when its
				// value would fit.
				this.BinCount = (CT_UnsignedInt)(uint)value;
				break;

			}
		}
		/// <summary>
		/// Reports the runtime type name, so a derived type shows its own name.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();        
			return type != null ? type.Name : base.ToString();
		}
	}
}
