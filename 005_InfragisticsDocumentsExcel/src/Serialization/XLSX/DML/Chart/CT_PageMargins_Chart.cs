/*
 * Holds the six page margins of a chart's print settings and converts them to and from the
 * attributes of a single XML element. The first Read overload gets the raw numbers from the second
 * one and builds an instance. Write takes the numbers directly, so callers unpack an instance
 * themselves. Unlike its sibling chart types, it has no SetProperty, since all its content is
 * attributes.
 */
#region Using directives

using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_PageMargins_Chart

	/// <remarks/>
	internal class CT_PageMargins_Chart
	{
		#region Private Members

		#region Attribute Private Members
		// Element Level
		private double lField;

		
		// </simple Property>
		private double rField;

		
		// </simple Property>
		private double tField;

		
		// </simple Property>
		private double bField;

		
		// </simple Property>
		private double headerField;

		
		// </simple Property>
		private double footerField; 

		#endregion // Attribute Private Members

		#endregion //Private Members

		#region Public Properties

		#region Element Properties

		#region Attribute Properties

		/// <remarks/>
		public double L
		{
			get
			{
				return this.lField;
			}
			set
			{
				this.lField = value;
			}
		}

		/// <remarks/>
		public double R
		{
			get
			{
				return this.rField;
			}
			set
			{
				this.rField = value;
			}
		}

		/// <remarks/>
		public double T
		{
			get
			{
				return this.tField;
			}
			set
			{
				this.tField = value;
			}
		}

		/// <remarks/>
		public double B
		{
			get
			{
				return this.bField;
			}
			set
			{
				this.bField = value;
			}
		}

		/// <remarks/>
		public double Header
		{
			get
			{
				return this.headerField;
			}
			set
			{
				this.headerField = value;
			}
		}

		/// <remarks/>
		public double Footer
		{
			get
			{
				return this.footerField;
			}
			set
			{
				this.footerField = value;
			}
		} 
		#endregion // Attribute Properties

		#endregion // Element Properties

		#endregion //Public Properties	

		#region Methods

		#region Read
		/// <summary>
		/// Reads the page margins from the attributes of the current element.
		/// </summary>
		/// <param name="partManager">The Core.XmlPartManagerBase.</param>
		/// <returns>The loaded page margins.</returns>
		internal static CT_PageMargins_Chart Read(XmlPartManagerBase partManager)
		{
			// Variable Definitions
			double l = 0.0;
            // These starting values are replaced through the out parameters of the overload below,
            // which sets each one to 0.0 itself.
            double r = 0.0;
            double t = 0.0;
            double b = 0.0;
            double header = 0.0;
            double footer = 0.0;
			// End Variable Definitions
			
			Read(partManager, out l, out r, out t, out b, out header, out footer);
			// Any margin missing from the element therefore comes back as 0.0 in the new instance.
			return new CT_PageMargins_Chart() { B = b, Footer = footer, Header = header, L = l, R = r, T = t, };
		}


		/// <summary>
		/// Does the parsing for the overload above, and can be called alone when only the raw
		/// numbers are needed.
		/// </summary>
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out double l, out double r, out double t, out double b, out double header, out double footer)
		{
			// Every output starts at 0.0, so an absent attribute reads as zero. A repeated
			// attribute overwrites, so the last one wins.
			l = 0.0;
			r = 0.0;
			t = 0.0;
			b = 0.0;
			header = 0.0;
			footer = 0.0;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attInfo = attribute.AttributeName;
				switch ( attInfo.GetStrictQualifiedName((partManager).DocumentManager))
				{
					case "l":
						// Parses with the invariant culture, so "0.75" is 0.75 even when the
						// current culture uses a comma as the decimal separator. A value such as
						// "abc" makes double.Parse throw FormatException, which is not caught
						// here.
						l = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "r":
						r = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "t":
						t = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "b":
						b = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "header":
						header = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "footer":
						footer = double.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
				} 
			}
		} 
		#endregion // Read

		#region Write
		/// <summary>
		/// Writes the page margins as an element with the specified name.
		/// </summary>
		/// <param name="partManager">The Core.XmlPartManagerBase.</param>
		/// <param name="elementName">Name of the element.</param>
		internal static void Write(XmlPartManagerBase partManager, string elementName, double b, double footer, double header, double l, double r, double t)
		{
			// Parameters run b, footer, header, l, r, t, a different order from Read's l, r, t, b,
			// header, footer, so positional arguments must be mapped with care. All six attributes
			// are always written, in this alphabetical order.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string valueStr = null;
			string attrName = null;
			attrName = "b";
			// The "R" round-trip format writes enough digits that parsing the text back gives the
			// same double, so a margin of 0.7 that is read and rewritten stays exactly 0.7.
			valueStr = b.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "footer";
			valueStr = footer.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "header";
			valueStr = header.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "l";
			valueStr = l.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "r";
			valueStr = r.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "t";
			valueStr = t.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
		} 
		#endregion // Write 
		#endregion // Methods

		#region ToString
		/// <summary>
		/// Returns a friendly display string.
		/// </summary>
		/// <returns>The name of this type.</returns>
		public override string ToString()
		{
			Type tType = this.GetType();
			return (tType != null)
				? tType.Name
				: base.ToString();
		}
		#endregion //ToString
	}

	#endregion //CT_PageMargins_Chart
}
