/*
 * Represents the headerFooter element of a chart's print settings: six optional header and footer
 * text children plus three boolean attributes. Read and Write handle only the three attributes,
 * converting them through ST_OnOff. The text children reach an instance one by one through
 * SetProperty. Instances only store values; nothing here links the DifferentFirst or
 * DifferentOddEven flags to which texts are present.
 */
using System;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;

#region CT_HeaderFooter_Chart

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	/// <remarks/>
	internal class CT_HeaderFooter_Chart : ISupportSetProperty
	{
		/// <summary>
		/// Named defaults for the three attributes. Read below does not consult them and starts
		/// every output at false.
		/// </summary>
		internal const bool DefaultDifferentFirst = false;
		internal const bool DefaultDifferentOddEven = false;
		internal const bool DefaultAlignWithMargins = true;

		#region Variables

		// Element Level

		// <simple Property>
		private string oddHeaderField;

		// <simple Property>
		private string oddFooterField;

		// <simple Property>
		private string evenHeaderField;

		// <simple Property>
		private string evenFooterField;

		// <simple Property>
		private string firstHeaderField;

		// <simple Property>
		private string firstFooterField; 

		#region Attribute Variables

		// <simple Property>
		private bool alignWithMarginsField;

		// <simple Property>
		private bool differentOddEvenField;

		// <simple Property>
		private bool differentFirstField;
		#endregion //Attribute Variables 
		#endregion //Variables

		#region Properties

		#region Element Properties
		/// <remarks/>
		public string OddHeader
		{
			get
			{
				return this.oddHeaderField;
			}
			set
			{
				this.oddHeaderField = value;
			}
		}

		/// <remarks/>
		public string OddFooter
		{
			get
			{
				return this.oddFooterField;
			}
			set
			{
				this.oddFooterField = value;
			}
		}

		/// <remarks/>
		public string EvenHeader
		{
			get
			{
				return this.evenHeaderField;
			}
			set
			{
				this.evenHeaderField = value;
			}
		}

		/// <remarks/>
		public string EvenFooter
		{
			get
			{
				return this.evenFooterField;
			}
			set
			{
				this.evenFooterField = value;
			}
		}

		/// <remarks/>
		public string FirstHeader
		{
			get
			{
				return this.firstHeaderField;
			}
			set
			{
				this.firstHeaderField = value;
			}
		}

		/// <remarks/>
		public string FirstFooter
		{
			get
			{
				return this.firstFooterField;
			}
			set
			{
				this.firstFooterField = value;
			}
		} 
		#endregion // Element Properties

		#region Attribute Properties
		/// <remarks/>
		public bool AlignWithMargins
		{
			get
			{
				return this.alignWithMarginsField;
			}
			set
			{
				this.alignWithMarginsField = value;
			}
		}

		/// <remarks/>
		public bool DifferentOddEven
		{
			get
			{
				return this.differentOddEvenField;
			}
			set
			{
				this.differentOddEvenField = value;
			}
		}

		/// <remarks/>
		public bool DifferentFirst
		{
			get
			{
				return this.differentFirstField;
			}
			set
			{
				this.differentFirstField = value;
			}
		} 
		#endregion //Attribute Properties

		#endregion //Properties	
	
		#region Methods

		#region Read
		internal static void Read(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out bool alignWithMargins, out bool differentOddEven, out bool differentFirst)
		{
			// All three outputs start at false, so an element with no attributes reads as
			// alignWithMargins false, differentOddEven false and differentFirst false. A repeated
			// attribute overwrites the earlier value.
			alignWithMargins = false;
			differentOddEven = false;
			differentFirst = false;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attInfo = attribute.AttributeName;
				// The case names carry no namespace, so only unqualified attributes match. Any
				// other attribute, whether namespaced or unknown, drops to the default case and is
				// ignored.
				switch ( attInfo.GetStrictQualifiedName((partManager).DocumentManager))
				{
					case "alignWithMargins":
						alignWithMargins = ST_OnOff.ParseBool(attribute.Value); 
						break;
					case "differentOddEven":
						differentOddEven = ST_OnOff.ParseBool(attribute.Value); 
						break;
					case "differentFirst":
						differentFirst = ST_OnOff.ParseBool(attribute.Value); 
						break;
					default:
						break;
				} 
			}
		} 
		#endregion // Read

		#region Write
		/// <summary>
		/// Parameter order here is alignWithMargins, differentFirst, differentOddEven, unlike
		/// Read's alignWithMargins, differentOddEven, differentFirst. Positional calls that pass
		/// Read's results straight through must swap the last two.
		/// </summary>
		internal static void Write(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, bool alignWithMargins, bool differentFirst, bool differentOddEven)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string valueStr = null;
			string attrName = null;
			// All three attributes are written every time, even when they equal the defaults. For
			// example, Write(pm, "headerFooter", true, false, false) still emits differentFirst
			// and differentOddEven with the ST_OnOff text for false. The element is started here
			// but not ended.
			attrName = "alignWithMargins";
			valueStr = ST_OnOff.ToString(alignWithMargins);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "differentFirst";
			valueStr = ST_OnOff.ToString(differentFirst);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			attrName = "differentOddEven";
			valueStr = ST_OnOff.ToString(differentOddEven);
			partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
		} 
		#endregion // Write

		#region SetProperty Method
		/// <summary>
		/// Implementation of ISupportSetProperty.SetProperty.
		/// </summary>
		/// <param name="propId"></param>
		/// <param name="value"></param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Only the six text children are handled; the attribute flags have no element ids and
			// are set through their properties. Unknown ids are ignored, and a non-string value is
			// stored as null because of 'as'.
			switch (propId)
			{
				case ElementPropertyIds.DmlChartHeaderFooterEvenFooter:
					this.EvenFooter = value as string;
					break;
				case ElementPropertyIds.DmlChartHeaderFooterEvenHeader:
					this.EvenHeader = value as string;
					break;
				case ElementPropertyIds.DmlChartHeaderFooterFirstFooter:
					this.FirstFooter = value as string;
					break;
				case ElementPropertyIds.DmlChartHeaderFooterFirstHeader:
					this.FirstHeader = value as string;
					break;
				case ElementPropertyIds.DmlChartHeaderFooterOddFooter:
					this.OddFooter = value as string;
					break;
				case ElementPropertyIds.DmlChartHeaderFooterOddHeader:
					this.OddHeader = value as string;
					break;
			}
		}
		#endregion //SetProperty Method 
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
}

#endregion //CT_HeaderFooter_Chart
