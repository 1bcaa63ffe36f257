/*
 * Reads and writes the page setup attributes of a chartex element and keeps them as nullable
 * values, where null means the attribute was absent. The out-parameter Read walks the current
 * element's attributes and parses each known one. The other Read wraps those results in a new
 * instance. Write starts the element with the cx prefix and emits only the attributes that have
 * values, in alphabetical order. It never ends the element.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_PageSetup
	{
		/// <summary>
		/// Neither Read nor Write applies these defaults: an absent attribute stays null, and a
		/// null is never written.
		/// </summary>
		internal const ST_PageOrientation DefaultOrientation = ST_PageOrientation._default;

		internal const uint DefaultFirstPageNumber = 1u;

		internal const uint DefaultPaperSize = 1u;

		internal const uint DefaultCopies = 1u;

		/// <summary>
		/// The DPI values are signed int, while paperSize, firstPageNumber and copies are uint, and
		/// the fields and parsing follow the same split.
		/// </summary>
		internal const int DefaultVerticalDpi = 600;

		internal const int DefaultHorizontalDpi = 600;

		internal const bool DefaultUseFirstPageNumber = false;

		internal const bool DefaultDraft = false;

		internal const bool DefaultBlackAndWhite = false;

		/// <summary>
		/// Each backing field stays null until set, and Write treats null as omitting that
		/// attribute.
		/// </summary>
		private uint? paperSizeField;

		private uint? firstPageNumberField;

		private ST_PageOrientation? orientationField;

		private bool? blackAndWhiteField;

		private bool? draftField;

		private bool? useFirstPageNumberField;

		private int? horizontalDpiField;

		private int? verticalDpiField;

		private uint? copiesField;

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

		public ST_PageOrientation? Orientation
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

		/// <summary>
		/// Builds an instance from the current element's attributes; any attribute not present
		/// leaves its property null.
		/// </summary>
		internal static CT_PageSetup Read(XmlPartManagerBase partManager)
		{
			uint? paperSize = null;
			uint? firstPageNumber = null;
			ST_PageOrientation? orientation = null;
			bool? blackAndWhite = null;
			bool? draft = null;
			bool? useFirstPageNumber = null;
			int? horizontalDpi = null;
			int? verticalDpi = null;
			uint? copies = null;
			// Delegates to the out-parameter overload, then copies every out value into the new
			// object.
			CT_PageSetup.Read(partManager, out paperSize, out firstPageNumber, out orientation, out blackAndWhite, out draft, out useFirstPageNumber, out horizontalDpi, out verticalDpi, out copies);
			return new CT_PageSetup
			{
				PaperSize = paperSize,
				FirstPageNumber = firstPageNumber,
				Orientation = orientation,
				BlackAndWhite = blackAndWhite,
				Copies = copies,
				Draft = draft,
				UseFirstPageNumber = useFirstPageNumber,
				HorizontalDpi = horizontalDpi,
				VerticalDpi = verticalDpi
			};
		}

		internal static void Read(XmlPartManagerBase partManager, out uint? paperSize, out uint? firstPageNumber, out ST_PageOrientation? orientation, out bool? blackAndWhite, out bool? draft, out bool? useFirstPageNumber, out int? horizontalDpi, out int? verticalDpi, out uint? copies)
		{
			// All outs start at null, so an attribute missing from the element stays unset.
			paperSize = null;
			firstPageNumber = null;
			orientation = null;
			blackAndWhite = null;
			draft = null;
			useFirstPageNumber = null;
			horizontalDpi = null;
			verticalDpi = null;
			copies = null;
			// If an attribute appears twice, the last occurrence wins, because each case
			// overwrites its local.
			foreach (AttributeValue attributeValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo attributeName = attributeValue.AttributeName;
				// Matches on the strict qualified name from the document manager; an unrecognized
				// attribute falls through the switch and is skipped.
				switch (attributeName.GetStrictQualifiedName(((PartManagerBase)partManager).DocumentManager))
				{
				case "paperSize":
					// Numbers parse with the invariant culture, and uint.Parse throws on malformed
					// or out-of-range text, for example a paperSize of -1.
					paperSize = new uint?(uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture));
					break;
				case "firstPageNumber":
					firstPageNumber = new uint?(uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture));
					break;
				case "orientation":
					// Passes _default as the fallback value to the enum parser.
					orientation = new ST_PageOrientation?(XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PageOrientation>(attributeValue.Value, ST_PageOrientation._default));
					break;
				case "blackAndWhite":
					blackAndWhite = new bool?(ST_OnOff.ParseBool(attributeValue.Value));
					break;
				case "draft":
					draft = new bool?(ST_OnOff.ParseBool(attributeValue.Value));
					break;
				case "useFirstPageNumber":
					useFirstPageNumber = new bool?(ST_OnOff.ParseBool(attributeValue.Value));
					break;
				case "horizontalDpi":
					// These parse as signed int, so a DPI of -1 is accepted here, whereas the uint
					// attributes would throw.
					horizontalDpi = new int?(int.Parse(attributeValue.Value, CultureInfo.InvariantCulture));
					break;
				case "verticalDpi":
					verticalDpi = new int?(int.Parse(attributeValue.Value, CultureInfo.InvariantCulture));
					break;
				case "copies":
					copies = new uint?(uint.Parse(attributeValue.Value, CultureInfo.InvariantCulture));
					break;
				}
			}
		}

		/// <summary>
		/// Every attribute parameter defaults to null, so a caller names only the attributes it
		/// wants written.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, bool? blackAndWhite = null, uint? copies = null, bool? draft = null, uint? firstPageNumber = null, int? horizontalDpi = null, ST_PageOrientation? orientation = null, uint? paperSize = null, bool? useFirstPageNumber = null, int? verticalDpi = null)
		{
			// Opens the element with the cx prefix and leaves it open, so the caller can add
			// content after the attributes.
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");
			// Scratch variables reused by each attribute block below.
			string value = null;
			string attributeName = null;
			if (blackAndWhite.HasValue)
			{
				attributeName = "blackAndWhite";
				// Booleans are written through ST_OnOff, the same type Read parses them with.
				value = ST_OnOff.ToString(blackAndWhite.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (copies.HasValue)
			{
				attributeName = "copies";
				// Invariant culture keeps the digits locale-neutral, so copies 2 is written as "2"
				// on any machine and parses back to 2.
				value = copies.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (draft.HasValue)
			{
				attributeName = "draft";
				value = ST_OnOff.ToString(draft.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (firstPageNumber.HasValue)
			{
				attributeName = "firstPageNumber";
				value = firstPageNumber.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (horizontalDpi.HasValue)
			{
				attributeName = "horizontalDpi";
				value = horizontalDpi.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (orientation.HasValue)
			{
				attributeName = "orientation";
				// Orientation becomes its attribute text through the same namespace helper class
				// that Read parses it with.
				value = XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_PageOrientation>(orientation.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (paperSize.HasValue)
			{
				attributeName = "paperSize";
				value = paperSize.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (useFirstPageNumber.HasValue)
			{
				attributeName = "useFirstPageNumber";
				value = ST_OnOff.ToString(useFirstPageNumber.Value);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
			if (verticalDpi.HasValue)
			{
				attributeName = "verticalDpi";
				value = verticalDpi.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}
		}

		/// <summary>
		/// Returns the runtime type's simple name, for example CT_PageSetup.
		/// </summary>
		public override string ToString()
		{
			System.Type type = base.GetType();
			if (type != null)
			{
				return type.Name;
			}
			return base.ToString();
		}
	}
}
