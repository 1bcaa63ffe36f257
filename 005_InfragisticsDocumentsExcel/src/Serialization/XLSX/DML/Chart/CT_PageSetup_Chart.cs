/*
 * Represents the pageSetup element of a chart's print settings, whose nine settings are all
 * attributes. Each field is nullable, so an attribute absent from the file stays distinct from one
 * explicitly set to its default value. Read turns the current element's attributes into nine
 * nullable outputs, and Write emits only the non-null ones. A value that is read and written back
 * therefore keeps the same set of attributes. Neither method consults the Default constants.
 */
#region Using directives

using System;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Xml.Serialization;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

#endregion // Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_PageSetup_Chart

	/// <remarks/>
	internal class CT_PageSetup_Chart
	{
		/// <summary>
		/// Named defaults for each attribute. Read and Write below never refer to them, so a null
		/// value is passed through as null and not replaced by one of these.
		/// </summary>
		internal const uint DefaultCopies = (uint)1;
		internal const int DefaultVerticalDpi = 600;
		internal const int DefaultHorizontalDpi = 600;
		internal const bool DefaultUseFirstPageNumber = false;
		internal const bool DefaultDraft = false;
		internal const bool DefaultBlackAndWhite = false;
		internal const ST_PageSetupOrientation DefaultOrientation = ST_PageSetupOrientation.@default;
		internal const uint DefaultFirstPageNumber = (uint)1;
		internal const uint DefaultPaperSize = (uint)1;

		#region Private Members

		#region Attribute Private Members
		// Element Level
		// </simple Property>
		private uint? paperSizeField;

		// </simple Property>
		private uint? firstPageNumberField;

		// </simple Property>
		private ST_PageSetupOrientation? orientationField;

		// </simple Property>
		private bool? blackAndWhiteField;

		// </simple Property>
		private bool? draftField;

		// </simple Property>
		private bool? useFirstPageNumberField;

		// </simple Property>
		private int? horizontalDpiField;

		// </simple Property>
		private int? verticalDpiField;

		// </simple Property>
		private uint? copiesField; 

		#endregion // Attribute Private Members

		#endregion //Private Members

		#region Public Properties

		#region Element Properties

		#region Attribute Properties

		/// <remarks/>
		public uint? PaperSize
		{
			get
			{
				return this.paperSizeField;
			}
			set
			{
				this.paperSizeField = value;
			}
		}

		/// <remarks/>
		public uint? FirstPageNumber
		{
			get
			{
				return this.firstPageNumberField;
			}
			set
			{
				this.firstPageNumberField = value;
			}
		}

		/// <remarks/>
		public ST_PageSetupOrientation? Orientation
		{
			get
			{
				return this.orientationField;
			}
			set
			{
				this.orientationField = value;
			}
		}

		/// <remarks/>
		public bool? BlackAndWhite
		{
			get
			{
				return this.blackAndWhiteField;
			}
			set
			{
				this.blackAndWhiteField = value;
			}
		}

		/// <remarks/>
		public bool? Draft
		{
			get
			{
				return this.draftField;
			}
			set
			{
				this.draftField = value;
			}
		}

		/// <remarks/>
		public bool? UseFirstPageNumber
		{
			get
			{
				return this.useFirstPageNumberField;
			}
			set
			{
				this.useFirstPageNumberField = value;
			}
		}

		/// <remarks/>
		public int? HorizontalDpi
		{
			get
			{
				return this.horizontalDpiField;
			}
			set
			{
				this.horizontalDpiField = value;
			}
		}

		/// <remarks/>
		public int? VerticalDpi
		{
			get
			{
				return this.verticalDpiField;
			}
			set
			{
				this.verticalDpiField = value;
			}
		}

		/// <remarks/>
		public uint? Copies
		{
			get
			{
				return this.copiesField;
			}
			set
			{
				this.copiesField = value;
			}
		} 
		#endregion // Attribute Properties

		#endregion // Element Properties

		#endregion //Public Properties	

		#region Methods

		#region Read
		internal static void Read(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out uint? paperSize, out uint? firstPageNumber, out ST_PageSetupOrientation? orientation, out bool? blackAndWhite, out bool? draft, out bool? useFirstPageNumber, out int? horizontalDpi, out int? verticalDpi, out uint? copies)
		{
			// All outputs start as null, so a missing attribute stays null and the caller decides
			// what that means.
			paperSize = null;
			firstPageNumber = null;
			orientation = null;
			blackAndWhite = null;
			draft = null;
			useFirstPageNumber = null;
			horizontalDpi = null;
			verticalDpi = null;
			copies = null;

			foreach (var attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				var attInfo = attribute.AttributeName;
				// Names are matched without a namespace. Unrecognised attributes hit the default
				// case and are skipped, and a repeated one overwrites the earlier value.
				switch ( attInfo.GetStrictQualifiedName((partManager).DocumentManager))
				{
					case "paperSize":
						// UInt32.Parse with the invariant culture accepts digits such as "9". A
						// negative value like "-1" throws OverflowException and non-numeric text
						// throws FormatException. Neither is caught here, so one bad attribute
						// stops the whole read.
						paperSize = UInt32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "firstPageNumber":
						firstPageNumber = UInt32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "orientation":
						// Orientation is not parsed as a number; its text is mapped to the enum by
						// ParseAttributeEnumValue, which is passed @default as its second
						// argument.
						orientation = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PageSetupOrientation>(attribute.Value, ST_PageSetupOrientation.@default); 
						break;
					case "blackAndWhite":
						blackAndWhite = ST_OnOff.ParseBool(attribute.Value); 
						break;
					case "draft":
						draft = ST_OnOff.ParseBool(attribute.Value); 
						break;
					case "useFirstPageNumber":
						useFirstPageNumber = ST_OnOff.ParseBool(attribute.Value); 
						break;
					case "horizontalDpi":
						// The DPI values are parsed as signed Int32, so a negative number parses.
						// The paperSize, firstPageNumber and copies attributes are UInt32 and
						// reject it.
						horizontalDpi = Int32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "verticalDpi":
						verticalDpi = Int32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					case "copies":
						copies = UInt32.Parse(attribute.Value, System.Globalization.CultureInfo.InvariantCulture); 
						break;
					default:
						break;
				} 
			}
		} 
		#endregion // Read

		#region Write
		/// <summary>
		/// Every value parameter is optional and defaults to null, so callers name only the
		/// attributes to write. For example, Write(pm, "pageSetup", copies: 2, orientation:
		/// ST_PageSetupOrientation.@default) emits just copies and orientation.
		/// </summary>
		internal static void Write(global::Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, string elementName, bool? blackAndWhite = null, uint? copies = null, bool? draft = null, uint? firstPageNumber = null, int? horizontalDpi = null, ST_PageSetupOrientation? orientation = null, uint? paperSize = null, bool? useFirstPageNumber = null, int? verticalDpi = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string valueStr = null;
			string attrName = null;
			// Each attribute is written only when its value is non-null, and always in
			// alphabetical order of attribute name regardless of argument order. The element is
			// started here but not closed.
			if (blackAndWhite != null)
			{
				attrName = "blackAndWhite";
				valueStr = ST_OnOff.ToString(blackAndWhite.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (copies != null)
			{
				attrName = "copies";
				// Formatted with the invariant culture to match the invariant parsing in Read, so
				// the written text goes back through UInt32.Parse there.
				valueStr = copies.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (draft != null)
			{
				attrName = "draft";
				valueStr = ST_OnOff.ToString(draft.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (firstPageNumber != null)
			{
				attrName = "firstPageNumber";
				valueStr = firstPageNumber.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (horizontalDpi != null)
			{
				attrName = "horizontalDpi";
				valueStr = horizontalDpi.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (orientation != null)
			{
				attrName = "orientation";
				// Orientation is turned back into its attribute text by the shared enum helper,
				// the writing counterpart of ParseAttributeEnumValue in Read.
				valueStr = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PageSetupOrientation>(orientation.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (paperSize != null)
			{
				attrName = "paperSize";
				valueStr = paperSize.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (useFirstPageNumber != null)
			{
				attrName = "useFirstPageNumber";
				valueStr = ST_OnOff.ToString(useFirstPageNumber.Value);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
			if (verticalDpi != null)
			{
				attrName = "verticalDpi";
				valueStr = verticalDpi.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attrName, valueStr);
			} 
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

	#endregion //CT_PageSetup_Chart
}
