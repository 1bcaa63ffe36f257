/*
 * Reads and writes the attributes of a run of SpreadsheetML elements, with one static Read/Write
 * pair per element. Each Read method first sets its out parameters to default values. It then
 * walks the current element's attributes through partManager.XmlReadManager, matches each one by
 * its strict qualified name and parses the ones it recognises, ignoring the rest. Each Write
 * method opens the element through partManager.XmlWriteManager and writes its attributes, mostly
 * leaving out those equal to the default its Read counterpart assumes, so that a write followed by
 * a read gives back the same values. No Write method here writes an end element, so the element
 * stays open for the caller.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using System.Drawing;

using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;


namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
    #pragma warning disable // Class member documentation
    internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
    {
        #region Methods

        #region Element specific public methods

        #region Ole Item Element

		/// <summary>
		/// Attributes the element omits keep their defaults: name stays null and the three flags
		/// stay false, which are the values WriteOleItemElement leaves out. Attributes are visited
		/// in the order the read manager supplies them, and each match overwrites the output, so
		/// the last matching one wins.
		/// </summary>
		public static void ReadOleItemElement(XmlPartManagerBase partManager, out string nameValue, out bool iconValue, out bool adviseValue, out bool preferPicValue)
		{
			nameValue = null;
			iconValue = false;
			adviseValue = false;
			preferPicValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Each case label has to equal the exact string this call returns. An attribute
				// whose returned name matches no label is silently ignored rather than rejected.
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = attribute.Value;
						break;
					case icon_Attribute:
						// ST_OnOff.ParseBool turns the on/off text into a bool, so a flag that is
						// present but false reads the same as an absent one.
						iconValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case advise_Attribute:
						adviseValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case preferPic_Attribute:
						preferPicValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// Writes the start tag and name unconditionally, then each flag only when it is true,
		/// because false is what ReadOleItemElement assumes when the attribute is missing. Example:
		/// iconValue true with the other flags false yields only the name and icon attributes.
		/// </summary>
		public static void WriteOleItemElement(XmlPartManagerBase partManager, string nameValue = null, bool iconValue = false, bool adviseValue = false, bool preferPicValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(oleItem, null);
			string attributeValue;
			attributeValue = nameValue;
			// name is written without a null check, unlike the optional flags below.
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, attributeValue);
	
			if (iconValue != false)
			{
				attributeValue = ST_OnOff.ToString(iconValue);
				partManager.XmlWriteManager.WriteAttribute(icon_Attribute, attributeValue);
			}

			if (adviseValue != false)
			{
				attributeValue = ST_OnOff.ToString(adviseValue);
				partManager.XmlWriteManager.WriteAttribute(advise_Attribute, attributeValue);
			}

			if (preferPicValue != false)
			{
				attributeValue = ST_OnOff.ToString(preferPicValue);
				partManager.XmlWriteManager.WriteAttribute(preferPic_Attribute, attributeValue);
			}
		}

        #endregion Ole Item Element

        #region Ole Items Element

		/// <summary>
		/// Conditional("DEBUG") makes the compiler drop every call to this method from builds that
		/// do not define DEBUG, and the attribute requires the void return it has. The body is
		/// empty, so even in debug builds reading oleItems yields nothing.
		/// </summary>
		[Conditional("DEBUG")]	// Xml Read Only
		public static void ReadOleItemsElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// oleItems carries no attributes, so only the start tag is written. Whatever is written
		/// next lands inside it until the caller ends the element.
		/// </summary>
		public static void WriteOleItemsElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(oleItems, null);
		}

        #endregion Ole Items Element

        #region Ole Link Element

		/// <summary>
		/// ECMA376 2.5.1.60 oleLink (External Linked Object Data)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="idValue">Relationship Id</param>
		/// <param name="progIdValue">ProgID</param>
		public static void ReadOleLinkElement(XmlPartManagerBase partManager, out string idValue, out string progIdValue)
		{
			// Both outputs stay null when their attribute is missing, so callers must handle a
			// null relationship id or ProgID.
			idValue = null;
			progIdValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{

					// The relationship id is matched by its full namespace-qualified text, not by
					// a constant. It is therefore found only when GetStrictQualifiedName yields
					// that same relationships-namespace form.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;

					case progId_Attribute:
						progIdValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// ECMA376 2.5.1.60 oleLink (External Linked Object Data)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="idValue">Relationship Id</param>
		/// <param name="progIdValue">ProgID</param>
		public static void WriteOleLinkElement(XmlPartManagerBase partManager, string idValue = null, string progIdValue = null)
		{
			// Both attributes are written with no null or default check, so a null id or ProgID is
			// passed straight to WriteAttribute.
			partManager.XmlWriteManager.WriteStartElement(oleLink, null);
			String attributeValue;
			attributeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attributeValue);
			attributeValue = progIdValue;
			partManager.XmlWriteManager.WriteAttribute(progId_Attribute, attributeValue);

		}

        #endregion Ole Link Element

        #region Element wihtout any attributes that has value only

        #region Outline Element

		/// <summary>
		/// Delegates to the shared CT_BooleanProperty reader, passing the outline element name, and
		/// that reader supplies valValue.
		/// </summary>
		public static void ReadOutlineElement(XmlPartManagerBase partManager, out bool valValue)
		{
            ReadCT_BooleanPropertyElement(partManager, outline, out valValue); 
		}

		/// <summary>
		/// valValue defaults to true, so calling without it writes outline with the true value; any
		/// omission rule belongs to WriteCT_BooleanPropertyElement.
		/// </summary>
		public static void WriteOutlineElement(XmlPartManagerBase partManager, bool valValue = true)
		{
			WriteCT_BooleanPropertyElement(partManager, outline, valValue);
		}

        #endregion Outline Element

        #endregion Element wihtout any attributes that has value only

        #region Outline Pr Element

		/// <summary>
		/// 2.5.1.62 outlinePr (Outline Properties)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="applyStylesValue">Apply Styles</param>
		/// <param name="summaryBelowValue">Summary Below</param>
		/// <param name="summaryRightValue">Summary Right</param>
		/// <param name="showOutlineSymbolsValue">Show Outline Symbols</param>
		public static void ReadOutlinePrElement(XmlPartManagerBase partManager, out bool applyStylesValue, out bool summaryBelowValue, out bool summaryRightValue, out bool showOutlineSymbolsValue)
		{
			// Defaults differ per flag: applyStyles starts false and the other three start true,
			// so only attributes present in the file change them. WriteOutlinePrElement uses the
			// same four defaults, which keeps a write-then-read round trip stable.
			applyStylesValue = false;
			summaryBelowValue = true;
			summaryRightValue = true;
			showOutlineSymbolsValue = true;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case applyStyles_Attribute:
						applyStylesValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case summaryBelow_Attribute:
						summaryBelowValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case summaryRight_Attribute:
						summaryRightValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case showOutlineSymbols_Attribute:
						showOutlineSymbolsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// 2.5.1.62 outlinePr (Outline Properties)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="applyStylesValue">Apply Styles</param>
		/// <param name="summaryBelowValue">Summary Below</param>
		/// <param name="summaryRightValue">Summary Right</param>
		/// <param name="showOutlineSymbolsValue">Show Outline Symbols</param>
		public static void WriteOutlinePrElement(XmlPartManagerBase partManager, bool applyStylesValue = false, bool summaryBelowValue = true, bool summaryRightValue = true, bool showOutlineSymbolsValue = true)
		{
			partManager.XmlWriteManager.WriteStartElement(outlinePr, null);

			string attributeValue;
			// applyStyles is written only when true, because false is the reader's default.
			if (applyStylesValue != false)
			{
				attributeValue = ST_OnOff.ToString(applyStylesValue);
				partManager.XmlWriteManager.WriteAttribute(applyStyles_Attribute, attributeValue);
			}

			// These three flags are written only when false, the inverse of applyStyles. Example:
			// summaryBelow false with the others at their defaults yields a single summaryBelow
			// attribute holding ST_OnOff's text for false.
			if (summaryBelowValue != true)
			{
				attributeValue = ST_OnOff.ToString(summaryBelowValue);
				partManager.XmlWriteManager.WriteAttribute(summaryBelow_Attribute, attributeValue);
			}

			if (summaryRightValue != true)
			{
				attributeValue = ST_OnOff.ToString(summaryRightValue);
				partManager.XmlWriteManager.WriteAttribute(summaryRight_Attribute, attributeValue);
			}

			if (showOutlineSymbolsValue != true)
			{
				attributeValue = ST_OnOff.ToString(showOutlineSymbolsValue);
				partManager.XmlWriteManager.WriteAttribute(showOutlineSymbols_Attribute, attributeValue);
			}
		}

        #endregion Outline Pr Element

        #region Page Margins Element

		/// <summary>
		/// 2.5.1.64 pageMargins (Page Margins)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="leftValue">Left Page Margin</param>
		/// <param name="rightValue">Right Page Margin</param>
		/// <param name="topValue">Top Page Margin</param>
		/// <param name="bottomValue">Bottom Page Margin</param>
		/// <param name="headerValue">Header Page Margin</param>
		/// <param name="footerValue">Footer Page Margin</param>
		public static void ReadPageMarginsElement(XmlPartManagerBase partManager, out double leftValue, out double rightValue, out double topValue, out double bottomValue, out double headerValue, out double footerValue)
		{
			// Absent margins read as 0. Double.Parse with the invariant culture expects a period
			// as the decimal separator whatever the machine's locale. It throws FormatException on
			// text it cannot parse, and that exception propagates to the caller.
			leftValue = 0;
			rightValue = 0;
			topValue = 0;
			bottomValue = 0;
			headerValue = 0;
			footerValue = 0;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case left_Attribute:
						leftValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case right_Attribute:
						rightValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case top_Attribute:
						topValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case bottom_Attribute:
						bottomValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case header_Attribute:
						headerValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case footer_Attribute:
						footerValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		/// <summary>
		/// 2.5.1.64 pageMargins (Page Margins)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="leftValue">Left Page Margin</param>
		/// <param name="rightValue">Right Page Margin</param>
		/// <param name="topValue">Top Page Margin</param>
		/// <param name="bottomValue">Bottom Page Margin</param>
		/// <param name="headerValue">Header Page Margin</param>
		/// <param name="footerValue">Footer Page Margin</param>
		public static void WritePageMarginsElement(XmlPartManagerBase partManager, double leftValue, double rightValue, double topValue, double bottomValue, double headerValue, double footerValue)
		{
			// All six margins are always written, zeros included; unlike the other writers here,
			// this method has no omission rule and no optional parameters.
			partManager.XmlWriteManager.WriteStartElement(pageMargins, null);
			string attributeValue;

			// The "R" round-trip format lets Double.Parse in ReadPageMarginsElement recover the
			// identical double. For example, 0.1 + 0.2 is written as 0.30000000000000004 rather
			// than being rounded to 0.3, and the invariant culture keeps the period separator.
			attributeValue = leftValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(left_Attribute, attributeValue);
			attributeValue = rightValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(right_Attribute, attributeValue);
			attributeValue = topValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(top_Attribute, attributeValue);
			attributeValue = bottomValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(bottom_Attribute, attributeValue);
			attributeValue = headerValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(header_Attribute, attributeValue);
			attributeValue = footerValue.ToString("R", CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(footer_Attribute, attributeValue);
		}

        #endregion Page Margins Element

        #region Page Setup Element

		/// <summary>
		/// 2.5.1.66 pageSetup (Worksheet Page Setup Settings)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="paperSizeValue">Paper Size</param>
		/// <param name="paperHeightValue">Specified Paper Height</param>
		/// <param name="paperWidthValue">Specified Paper Width</param>
		/// <param name="scaleValue">Specified Print Scale</param>
		/// <param name="firstPageNumberValue">First Printed Page Number</param>
		/// <param name="fitToWidthValue">Fit To Width Properties</param>
		/// <param name="fitToHeightValue">Fit To Height Properties</param>
		/// <param name="pageOrderValue">Page Order</param>
		/// <param name="orientationValue">Page Orientation</param>
		/// <param name="usePrinterDefaultsValue">Use Printer Defaults</param>
		/// <param name="blackAndWhiteValue">Black And White</param>
		/// <param name="draftValue">Draft Option</param>
		/// <param name="cellCommentsValue">Cell Comments</param>
		/// <param name="useFirstPageNumberValue">Use First Page Number</param>
		/// <param name="errorsValue">Error Printing Options</param>
		/// <param name="horizontalDpiValue">Horizontal Printing Dpi</param>
		/// <param name="verticalDpiValue">Vertical Printing Dpi</param>
		/// <param name="copiesValue">Copies Printed</param>
		/// <param name="idValue">Used to Associate Printer Settings With a Spreadsheet</param>
		public static void ReadPageSetupElement(XmlPartManagerBase partManager, out uint paperSizeValue, out string paperHeightValue, out string paperWidthValue, out uint scaleValue, out uint firstPageNumberValue, out uint fitToWidthValue, out uint fitToHeightValue, out ST_PageOrder pageOrderValue, out ST_Orientation orientationValue, out bool usePrinterDefaultsValue, out bool blackAndWhiteValue, out bool draftValue, out ST_CellComments cellCommentsValue, out bool useFirstPageNumberValue, out ST_PrintError errorsValue, out uint horizontalDpiValue, out uint verticalDpiValue, out uint copiesValue, out string idValue)
		{
			// These defaults must match the optional parameter values of WritePageSetupElement,
			// which leaves out any attribute equal to them. Changing one side alone would make an
			// omitted attribute read back as a different value. Example: a scale of 100 is never
			// written and reads back as 100 from here.
			paperSizeValue = 1;
			paperHeightValue = null;
			paperWidthValue = null;
			scaleValue = 100;
			firstPageNumberValue = 1;
			fitToWidthValue = 1;
			fitToHeightValue = 1;
			pageOrderValue = ST_PageOrder.downThenOver;
			orientationValue = ST_Orientation._default;
			usePrinterDefaultsValue = true;
			blackAndWhiteValue = false;
			draftValue = false;
			cellCommentsValue = ST_CellComments.none;
			useFirstPageNumberValue = false;
			errorsValue = ST_PrintError.displayed;
			horizontalDpiValue = 600;
			verticalDpiValue = 600;
			copiesValue = 1;
			idValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case paperSize_Attribute:
						// UInt32.Parse throws FormatException on non-numeric text and
						// OverflowException on negative numbers or on values above 4294967295, and
						// either exception ends the read.
						paperSizeValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case paperHeight_Attribute:
						// Paper height and width are kept as raw strings with no parsing, so their
						// text, units included, passes through unchanged.
						paperHeightValue = attribute.Value;
						break;
					case paperWidth_Attribute:
						paperWidthValue = attribute.Value;
						break;
					case scale_Attribute:
						scaleValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case firstPageNumber_Attribute:
						firstPageNumberValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case fitToWidth_Attribute:
						fitToWidthValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case fitToHeight_Attribute:
						fitToHeightValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case pageOrder_Attribute:
						// The enum parser receives the current default as its second argument,
						// which is the value assigned above before the loop.
						pageOrderValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PageOrder>(attribute.Value, pageOrderValue);
						break;
					case orientation_Attribute:
						orientationValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Orientation>(attribute.Value, orientationValue);
						break;
					case usePrinterDefaults_Attribute:
						usePrinterDefaultsValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case blackAndWhite_Attribute:
						blackAndWhiteValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case draft_Attribute:
						draftValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case cellComments_Attribute:
						cellCommentsValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_CellComments>(attribute.Value, cellCommentsValue);
						break;
					case useFirstPageNumber_Attribute:
						useFirstPageNumberValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case errors_Attribute:
						errorsValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PrintError>(attribute.Value, errorsValue);
						break;
					case horizontalDpi_Attribute:
						horizontalDpiValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case verticalDpi_Attribute:
						verticalDpiValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case copies_Attribute:
						copiesValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					// The relationship id is recognised through the same namespace-qualified text
					// that WritePageSetupElement writes.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}

		}

		/// <summary>
		/// 2.5.1.66 pageSetup (Worksheet Page Setup Settings)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="paperSizeValue">Paper Size</param>
		/// <param name="paperHeightValue">Specified Paper Height</param>
		/// <param name="paperWidthValue">Specified Paper Width</param>
		/// <param name="scaleValue">Specified Print Scale</param>
		/// <param name="firstPageNumberValue">First Printed Page Number</param>
		/// <param name="fitToWidthValue">Fit To Width Properties</param>
		/// <param name="fitToHeightValue">Fit To Height Properties</param>
		/// <param name="pageOrderValue">Page Order</param>
		/// <param name="orientationValue">Page Orientation</param>
		/// <param name="usePrinterDefaultsValue">Use Printer Defaults</param>
		/// <param name="blackAndWhiteValue">Black And White</param>
		/// <param name="draftValue">Draft Option</param>
		/// <param name="cellCommentsValue">Cell Comments</param>
		/// <param name="useFirstPageNumberValue">Use First Page Number</param>
		/// <param name="errorsValue">Error Printing Options</param>
		/// <param name="horizontalDpiValue">Horizontal Printing Dpi</param>
		/// <param name="verticalDpiValue">Vertical Printing Dpi</param>
		/// <param name="copiesValue">Copies Printed</param>
		/// <param name="idValue">Used to Associate Printer Settings With a Spreadsheet</param>
		public static void WritePageSetupElement(XmlPartManagerBase partManager, uint paperSizeValue = 1, string paperHeightValue = null, string paperWidthValue = null, uint scaleValue = 100, uint firstPageNumberValue = 1, uint fitToWidthValue = 1, uint fitToHeightValue = 1, ST_PageOrder pageOrderValue = ST_PageOrder.downThenOver, ST_Orientation orientationValue = ST_Orientation._default, bool usePrinterDefaultsValue = true, bool blackAndWhiteValue = false, bool draftValue = false, ST_CellComments cellCommentsValue = ST_CellComments.none, bool useFirstPageNumberValue = false, ST_PrintError errorsValue = ST_PrintError.displayed, uint horizontalDpiValue = 600, uint verticalDpiValue = 600, uint copiesValue = 1, string idValue = null)
		{
			// Every attribute here is conditional. Numbers, enums and flags are written only when
			// they differ from the defaults ReadPageSetupElement uses, while the two paper
			// dimensions and the relationship id are written only when non-null. Example: scale 85
			// and copies 2, with everything else at its default, produce exactly a scale attribute
			// of 85 and a copies attribute of 2.
			partManager.XmlWriteManager.WriteStartElement(pageSetup, null);
			string attributeValue;
	
			if (paperSizeValue != 1)
			{
				attributeValue = paperSizeValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(paperSize_Attribute, attributeValue);
			}

			// A null paper height is left out, which matches the null the reader assigns when the
			// attribute is absent.
			if (paperHeightValue != null)
			{
				attributeValue = paperHeightValue;
				partManager.XmlWriteManager.WriteAttribute(paperHeight_Attribute, attributeValue);
			}

			if (paperWidthValue != null)
			{
				attributeValue = paperWidthValue;
				partManager.XmlWriteManager.WriteAttribute(paperWidth_Attribute, attributeValue);
			}

			if (scaleValue != 100)
			{
				attributeValue = scaleValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(scale_Attribute, attributeValue);
			}

			if (firstPageNumberValue != 1)
			{
				attributeValue = firstPageNumberValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(firstPageNumber_Attribute, attributeValue);
			}

			if (fitToWidthValue != 1)
			{
				attributeValue = fitToWidthValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(fitToWidth_Attribute, attributeValue);
			}

			if (fitToHeightValue != 1)
			{
				attributeValue = fitToHeightValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(fitToHeight_Attribute, attributeValue);
			}

			if (pageOrderValue != ST_PageOrder.downThenOver)
			{
				// GetEnumAttributeString turns the enum value into its attribute text; this branch
				// never sees the downThenOver default.
				attributeValue = GetEnumAttributeString(pageOrderValue);
				partManager.XmlWriteManager.WriteAttribute(pageOrder_Attribute, attributeValue);
			}

			if (orientationValue != ST_Orientation._default)
			{
				attributeValue = GetEnumAttributeString(orientationValue);
				partManager.XmlWriteManager.WriteAttribute(orientation_Attribute, attributeValue);
			}

			// usePrinterDefaults is inverted relative to the other flags: it is written only when
			// false, because the reader's default is true.
			if (usePrinterDefaultsValue != true)
			{
				attributeValue = ST_OnOff.ToString(usePrinterDefaultsValue);
				partManager.XmlWriteManager.WriteAttribute(usePrinterDefaults_Attribute, attributeValue);
			}

			if (blackAndWhiteValue != false)
			{
				attributeValue = ST_OnOff.ToString(blackAndWhiteValue);
				partManager.XmlWriteManager.WriteAttribute(blackAndWhite_Attribute, attributeValue);
			}

			if (draftValue != false)
			{
				attributeValue = ST_OnOff.ToString(draftValue);
				partManager.XmlWriteManager.WriteAttribute(draft_Attribute, attributeValue);
			}

			if (cellCommentsValue != ST_CellComments.none)
			{
				attributeValue = GetEnumAttributeString(cellCommentsValue);
				partManager.XmlWriteManager.WriteAttribute(cellComments_Attribute, attributeValue);
			}

			if (useFirstPageNumberValue != false)
			{
				attributeValue = ST_OnOff.ToString(useFirstPageNumberValue);
				partManager.XmlWriteManager.WriteAttribute(useFirstPageNumber_Attribute, attributeValue);
			}

			if (errorsValue != ST_PrintError.displayed)
			{
				attributeValue = GetEnumAttributeString(errorsValue);
				partManager.XmlWriteManager.WriteAttribute(errors_Attribute, attributeValue);
			}

			// Both DPI values default to 600 on both sides, so only a different resolution
			// produces an attribute.
			if (horizontalDpiValue != 600)
			{
				attributeValue = horizontalDpiValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(horizontalDpi_Attribute, attributeValue);
			}

			if (verticalDpiValue != 600)
			{
				attributeValue = verticalDpiValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(verticalDpi_Attribute, attributeValue);
			}

			if (copiesValue != 1)
			{
				attributeValue = copiesValue.ToString( CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(copies_Attribute, attributeValue);
			}

			// The relationship id is written only when present, under the namespace-qualified name
			// the reader matches.
			if (idValue != null)
			{
				attributeValue = idValue;
				partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attributeValue);
			}
		}

        #endregion Page Setup Element

        #region Page Set Up Pr Element

		/// <summary>
		/// 2.5.1.67 pageSetUpPr (Page Setup Properties)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="autoPageBreaksValue">Automatic Page Breaks</param>
		/// <param name="fitToPageValue">Fit to Printed Page Size</param>
		public static void ReadPageSetUpPrElement(XmlPartManagerBase partManager, out bool autoPageBreaksValue, out bool fitToPageValue)
		{
			// autoPageBreaks starts true and fitToPage starts false, the same defaults that
			// WritePageSetUpPrElement leaves out.
			autoPageBreaksValue = true;
			fitToPageValue = false;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case autoPageBreaks_Attribute:
						autoPageBreaksValue = ST_OnOff.ParseBool(attribute.Value);
						break;
					case fitToPage_Attribute:
						fitToPageValue = ST_OnOff.ParseBool(attribute.Value);
						break;
				}
			}
		}

		/// <summary>
		/// 2.5.1.67 pageSetUpPr (Page Setup Properties)
		/// </summary>
		/// <param name="partManager">Xml Part Manager</param>
		/// <param name="autoPageBreaksValue">Automatic Page Breaks</param>
		/// <param name="fitToPageValue">Fit to Printed Page Size</param>
		public static void WritePageSetUpPrElement(XmlPartManagerBase partManager, bool autoPageBreaksValue = true, bool fitToPageValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(pageSetUpPr, null);

			string attributeValue;
			// autoPageBreaks is written only when false and fitToPage only when true, each being
			// the opposite of its default.
			if (autoPageBreaksValue != true)
			{
				attributeValue = ST_OnOff.ToString(autoPageBreaksValue);
				partManager.XmlWriteManager.WriteAttribute(autoPageBreaks_Attribute, attributeValue);
			}

			if (fitToPageValue != false)
			{
				attributeValue = ST_OnOff.ToString(fitToPageValue);
				partManager.XmlWriteManager.WriteAttribute(fitToPage_Attribute, attributeValue);
			}
		}

		#endregion Page Set Up Pr Element

        #region Pane Element

		/// <summary>
		/// With no attributes, the pane reads as no split at 0 and 0, a null top-left cell, the
		/// topLeft active pane and the split state. These match WritePaneElement's defaults, though
		/// that writer always writes topLeftCell.
		/// </summary>
		public static void ReadPaneElement(XmlPartManagerBase partManager, out double xSplitValue, out double ySplitValue, out string topLeftCellValue, out ST_Pane activePaneValue, out ST_PaneState stateValue)
		{
			xSplitValue = 0.0d;
			ySplitValue = 0.0d;
			topLeftCellValue = null;
			activePaneValue = ST_Pane.topLeft;
			stateValue = ST_PaneState.split;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case xSplit_Attribute:
						// Split positions are parsed as doubles with the invariant culture, and a
						// malformed value throws out of the method.
						xSplitValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case ySplit_Attribute:
						ySplitValue = Double.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case topLeftCell_Attribute:
						topLeftCellValue = attribute.Value;
						break;
					case activePane_Attribute:
						// Each enum parse is passed the value already assigned above as its second
						// argument.
						activePaneValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_Pane>(attribute.Value, activePaneValue);
						break;
					case state_Attribute:
						stateValue = XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PaneState>(attribute.Value, stateValue);
						break;
				}
			}
		}

		public static void WritePaneElement(XmlPartManagerBase partManager, double xSplitValue = 0.0d, double ySplitValue = 0.0d, string topLeftCellValue = null, ST_Pane activePaneValue = ST_Pane.topLeft, ST_PaneState stateValue = ST_PaneState.split)
		{
			partManager.XmlWriteManager.WriteStartElement(pane, null);

			string attributeValue;
			// The test uses double equality, so both 0.0 and -0.0 are left out. Any other value,
			// fractional ones included, is written in round-trip form.
			if (xSplitValue != 0.0d)
			{
				attributeValue = xSplitValue.ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(xSplit_Attribute, attributeValue);
			}

			if (ySplitValue != 0.0d)
			{
				attributeValue = ySplitValue.ToString("R", CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(ySplit_Attribute, attributeValue);
			}

			// topLeftCell is written even when null, unlike the conditional attributes around it.
			attributeValue = topLeftCellValue;
			partManager.XmlWriteManager.WriteAttribute(topLeftCell_Attribute, attributeValue);

			if (activePaneValue != ST_Pane.topLeft)
			{
				attributeValue = GetEnumAttributeString(activePaneValue);
				partManager.XmlWriteManager.WriteAttribute(activePane_Attribute, attributeValue);
			}

			if (stateValue != ST_PaneState.split)
			{
				attributeValue = GetEnumAttributeString(stateValue);
				partManager.XmlWriteManager.WriteAttribute(state_Attribute, attributeValue);
			}
		}

        #endregion Pane Element

        #region Pattern Fill Element

		public static void ReadPatternFillElement(XmlPartManagerBase partManager, out ST_PatternType? patternTypeValue)
		{
			// GetOnlyAttributeValue fetches just the patternType attribute, and this method treats
			// a null result as the attribute being absent.
			string attr = partManager.GetOnlyAttributeValue(patternType_Attribute);
		    
            // The nullable result lets callers tell an absent patternType, which reads as null,
            // apart from an explicit one. none is only the second argument handed to the enum
            // parser, not the value an absent attribute produces.
            patternTypeValue = attr == null 
                ? (ST_PatternType?)null 
                : XmlNamespaceDefinitionBase.ParseAttributeEnumValue<ST_PatternType>(attr, ST_PatternType.none);
		}

		public static void WritePatternFillElement(XmlPartManagerBase partManager, ST_PatternType? patternTypeValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(patternFill, null);

			// patternType is written only when a value is supplied. A null therefore round-trips
			// to null through ReadPatternFillElement, while an explicit none is still written.
			if (patternTypeValue != null)
			{
				string attributeValue;
				attributeValue = GetEnumAttributeString(patternTypeValue.Value);
				partManager.XmlWriteManager.WriteAttribute(patternType_Attribute, attributeValue);
			}
		}

        #endregion Pattern Fill Element

        #region Picture Element

		public static void ReadPictureElement(XmlPartManagerBase partManager, out string idValue)
		{
            // picture carries only a relationship id, which is fetched with GetOnlyAttributeValue
            // under the same namespace-qualified text that WritePictureElement writes.
            idValue = partManager.GetOnlyAttributeValue("http://purl.oclc.org/ooxml/officeDocument/relationships/id");
		}

		public static void WritePictureElement(XmlPartManagerBase partManager, string idValue)
		{
			// The start tag and relationship id are always written, and idValue is passed to
			// WriteAttribute without a null check.
			partManager.XmlWriteManager.WriteStartElement(picture, null);
			string attributeValue;
			attributeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attributeValue);
		}

		#endregion Picture Element

        #region Pivot Cache Element

		/// <summary>
		/// cacheId defaults to 0 and idValue to null when absent. A cacheId that is not an unsigned
		/// integer makes UInt32.Parse throw.
		/// </summary>
		public static void ReadPivotCacheElement(XmlPartManagerBase partManager, out uint cacheIdValue, out string idValue)
		{
			cacheIdValue = 0;
			idValue = null;

			foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attribute.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case cacheId_Attribute:
						cacheIdValue = UInt32.Parse(attribute.Value, CultureInfo.InvariantCulture);
						break;
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attribute.Value;
						break;
				}
			}
		}

		/// <summary>
		/// Both attributes are always written, cacheId even when it is 0 and the relationship id
		/// without a null check, so this writer has no default-omission rule.
		/// </summary>
		public static void WritePivotCacheElement(XmlPartManagerBase partManager, uint cacheIdValue, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(pivotCache, null);
			string attributeValue;
			// The invariant culture keeps the number in plain digits whatever the current locale,
			// which is the form ReadPivotCacheElement parses.
			attributeValue = cacheIdValue.ToString( CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(cacheId_Attribute, attributeValue);
			attributeValue = idValue;
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", attributeValue);
		}

        #endregion Pivot Cache Element

        #region Pivot Caches Element

		/// <summary>
		/// As with ReadOleItemsElement, calls to this method vanish from builds without DEBUG, and
		/// its empty body reads nothing from pivotCaches.
		/// </summary>
		[Conditional("DEBUG")]	// Xml Read Only
		public static void ReadPivotCachesElement(XmlPartManagerBase partManager)
		{
		}

		/// <summary>
		/// Opens pivotCaches with no attributes. Anything written next lands inside it while it
		/// stays open.
		/// </summary>
		public static void WritePivotCachesElement(XmlPartManagerBase partManager)
		{
			partManager.XmlWriteManager.WriteStartElement(pivotCaches, null);
		}

        #endregion Pivot Caches Element

        #endregion Element specific public methods

        #endregion Methods
    }
    #pragma warning restore // Class member documentation
}
