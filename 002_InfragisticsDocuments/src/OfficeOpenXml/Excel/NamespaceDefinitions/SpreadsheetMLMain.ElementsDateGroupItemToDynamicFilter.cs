#region Header

using Infragistics.Shared;

using System.Diagnostics;
using System.Globalization;
using System.Xml.Schema;

using Infragistics.Documents;
using Infragistics.Documents.OfficeOpenXml;

using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;

#endregion // Header

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions
{
	internal sealed partial class SpreadsheetMLMain : XmlNamespaceDefinitionBase
	{

		#region xmlns:http://purl.oclc.org/ooxml/spreadsheetml/main

		#region Elements

		#region WriteDateGroupItemElement(XmlPartManagerBase partManager, ST_DateTimeGrouping dateTimeGroupingValue, ushort yearValue, ushort? monthValue = null, ushort? dayValue = null, ushort? hourValue = null, ushort? minuteValue = null, ushort? secondValue = null)

		/// <summary>
		/// Writes the dateGroupItem element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="dateTimeGroupingValue">
		///		The dateTimeGrouping attribute for the element to be written.
		/// </param>
		/// <param name="yearValue">
		///		The year attribute for the element to be written.
		/// </param>
		public static void WriteDateGroupItemElement(XmlPartManagerBase partManager, ST_DateTimeGrouping dateTimeGroupingValue, ushort yearValue, ushort? monthValue = null, ushort? dayValue = null, ushort? hourValue = null, ushort? minuteValue = null, ushort? secondValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(dateGroupItem);

			string valueString;

			// Year is always written; the finer parts follow only when they have a value, so a
			// month grouping for March of 2020 writes year="2020" month="3" and no day, hour,
			// minute or second.
			valueString = yearValue.ToString(CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(year_Attribute, valueString);

			// Each optional part is tested on HasValue, so a zero hour, minute or second is still
			// written; only null leaves the attribute out.
			if (monthValue.HasValue)
			{
				// The invariant culture keeps digits free of culture-specific formatting, so the
				// number parses back with uint-style invariant parsing.
				valueString = monthValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(month_Attribute, valueString);
			}

			if (dayValue.HasValue)
			{
				valueString = dayValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(day_Attribute, valueString);
			}

			if (hourValue.HasValue)
			{
				valueString = hourValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(hour_Attribute, valueString);
			}

			if (minuteValue.HasValue)
			{
				valueString = minuteValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(minute_Attribute, valueString);
			}

			if (secondValue.HasValue)
			{
				valueString = secondValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(second_Attribute, valueString);
			}

			// dateTimeGrouping is written after all the optional parts, so attribute order in the
			// output is year, month, day, hour, minute, second, then dateTimeGrouping, not the
			// parameter order.
			valueString = SpreadsheetMLMain.GetEnumAttributeString<ST_DateTimeGrouping>(dateTimeGroupingValue);
			partManager.XmlWriteManager.WriteAttribute(dateTimeGrouping_Attribute, valueString);
		}
		#endregion // WriteDateGroupItemElement(XmlPartManagerBase partManager, ST_DateTimeGrouping dateTimeGroupingValue, ushort yearValue, ushort? monthValue = null, ushort? dayValue = null, ushort? hourValue = null, ushort? minuteValue = null, ushort? secondValue = null)

		#region ReadDdeItemElement(XmlPartManagerBase partManager, out string nameValue, out bool oleValue, out bool adviseValue, out bool preferPicValue)

		/// <summary>
		/// Reads the current ddeItem element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="nameValue">
		///		The name attribute for the current element to read.
		///	</param>
		/// <param name="oleValue">
		///		The ole attribute for the current element to read.
		///	</param>
		/// <param name="adviseValue">
		///		The advise attribute for the current element to read.
		///	</param>
		/// <param name="preferPicValue">
		///		The preferPic attribute for the current element to read.
		///	</param>
		public static void ReadDdeItemElement(XmlPartManagerBase partManager, out string nameValue, out bool oleValue, out bool adviseValue, out bool preferPicValue)
		{
			// Defaults are set first so an element lacking any of these attributes returns null
			// for the name and false for each flag.
			nameValue = null;
			oleValue = false;
			adviseValue = false;
			preferPicValue = false;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				// Attribute names are resolved to their strict qualified form against the document
				// manager, so a file using either namespace variant matches the same case labels;
				// unrecognised attributes fall through the switch and are ignored.
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = attrValue.Value;
						break;

					case ole_Attribute:
						// ST_OnOff.ParseBool turns the attribute text into a bool, so any of its
						// accepted spellings of on and off are handled here, not by a plain
						// bool.Parse.
						oleValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case advise_Attribute:
						adviseValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case preferPic_Attribute:
						preferPicValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
				}
			}
		}
		#endregion // ReadDdeItemElement(XmlPartManagerBase partManager, out string nameValue, out bool oleValue, out bool adviseValue, out bool preferPicValue)

		#region WriteDdeItemElement(XmlPartManagerBase partManager, string nameValue=null, bool oleValue=false, bool adviseValue=false, bool preferPicValue=false)

		/// <summary>
		/// Writes the ddeItem element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="nameValue">
		///		The name attribute for the element to be written.
		/// </param>
		/// <param name="oleValue">
		///		The ole attribute for the element to be written.
		/// </param>
		/// <param name="adviseValue">
		///		The advise attribute for the element to be written.
		/// </param>
		/// <param name="preferPicValue">
		///		The preferPic attribute for the element to be written.
		/// </param>
		public static void WriteDdeItemElement(XmlPartManagerBase partManager, string nameValue = null, bool oleValue = false, bool adviseValue = false, bool preferPicValue = false)
		{
			// Only the start element is opened here; attributes must be written before any child
			// or content, so callers add the contents and close the element afterwards.
			partManager.XmlWriteManager.WriteStartElement(ddeItem);

			string valueString;

			valueString = nameValue;
			// The name is written even when null, unlike the flags below which are left out when
			// false.
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, valueString);

			// A false flag is omitted so that the reader's default of false restores it unchanged.
			if (oleValue)
			{
				valueString = ST_OnOff.ToString(oleValue);
				partManager.XmlWriteManager.WriteAttribute(ole_Attribute, valueString);
			}

			if (adviseValue)
			{
				valueString = ST_OnOff.ToString(adviseValue);
				partManager.XmlWriteManager.WriteAttribute(advise_Attribute, valueString);
			}

			if (preferPicValue)
			{
				valueString = ST_OnOff.ToString(preferPicValue);
				partManager.XmlWriteManager.WriteAttribute(preferPic_Attribute, valueString);
			}
		}
		#endregion // WriteDdeItemElement(XmlPartManagerBase partManager, string nameValue=null, bool oleValue=false, bool adviseValue=false, bool preferPicValue=false)

		#region ReadDdeItemsElement(XmlPartManagerBase partManager)

		/// <summary>
		/// Reads the current ddeItems element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		[Conditional( "DEBUG" )]
		public static void ReadDdeItemsElement(XmlPartManagerBase partManager)
		{
		}
		#endregion // ReadDdeItemsElement(XmlPartManagerBase partManager)

		#region WriteDdeItemsElement(XmlPartManagerBase partManager)

		/// <summary>
		/// Writes the ddeItems element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		public static void WriteDdeItemsElement(XmlPartManagerBase partManager)
		{
			// Opens ddeItems with no attributes; the caller writes the ddeItem children and closes
			// it.
			partManager.XmlWriteManager.WriteStartElement(ddeItems);
		}
		#endregion // WriteDdeItemsElement(XmlPartManagerBase partManager)

		#region ReadDdeLinkElement(XmlPartManagerBase partManager, out string service, out string topic)

		/// <summary>
		/// Reads the current ddeLink element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="service">
		///		The ddeService attribute for the current element to read.
		///	</param>
		/// <param name="topic">
		///		The ddeTopic attribute for the current element to read.
		///	</param>
		public static void ReadDdeLinkElement(XmlPartManagerBase partManager, out string service, out string topic)
		{
			// Both outputs start as null, so a ddeLink without ddeService or ddeTopic returns null
			// for the missing one.
			service = null;
			topic = null;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case ddeService_Attribute:
						service = attrValue.Value;
						break;

					case ddeTopic_Attribute:
						topic = attrValue.Value;
						break;
				}
			}
		}
		#endregion // ReadDdeLinkElement(XmlPartManagerBase partManager, out string service, out string topic)

		#region WriteDdeLinkElement(XmlPartManagerBase partManager, string service=null, string topic=null)

		/// <summary>
		/// Writes the ddeLink element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="service">
		///		The ddeService attribute for the element to be written.
		/// </param>
		/// <param name="topic">
		///		The ddeTopic attribute for the element to be written.
		/// </param>
		public static void WriteDdeLinkElement(XmlPartManagerBase partManager, string service = null, string topic = null)
		{
			partManager.XmlWriteManager.WriteStartElement(ddeLink);

			string valueString;

			// Both attributes are written unconditionally, including when the arguments are left
			// at their null defaults.
			valueString = service;
			partManager.XmlWriteManager.WriteAttribute(ddeService_Attribute, valueString);

			valueString = topic;
			partManager.XmlWriteManager.WriteAttribute(ddeTopic_Attribute, valueString);
		}
		#endregion // WriteDdeLinkElement(XmlPartManagerBase partManager, string service=null, string topic=null)

		#region ReadDefinedNameElement(XmlPartManagerBase partManager, out string value, out string nameValue, out string commentValue, out string customMenuValue, out string descriptionValue, out string helpValue, out string statusBarValue, out uint? localSheetIdValue, out bool hiddenValue, out bool functionValue, out bool vbProcedureValue, out bool xlmValue, out uint? functionGroupIdValue, out string shortcutKeyValue, out bool publishToServerValue, out bool workbookParameterValue)

		/// <summary>
		/// Reads the current definedName element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="value">
		///		The 'value' string value for the current element to read.
		/// </param>
		/// <param name="nameValue">
		///		The name attribute for the current element to read.
		///	</param>
		/// <param name="commentValue">
		///		The comment attribute for the current element to read.
		///	</param>
		/// <param name="customMenuValue">
		///		The customMenu attribute for the current element to read.
		///	</param>
		/// <param name="descriptionValue">
		///		The description attribute for the current element to read.
		///	</param>
		/// <param name="helpValue">
		///		The help attribute for the current element to read.
		///	</param>
		/// <param name="statusBarValue">
		///		The statusBar attribute for the current element to read.
		///	</param>
		/// <param name="localSheetIdValue">
		///		The localSheetId attribute for the current element to read.
		///	</param>
		/// <param name="hiddenValue">
		///		The hidden attribute for the current element to read.
		///	</param>
		/// <param name="functionValue">
		///		The function attribute for the current element to read.
		///	</param>
		/// <param name="vbProcedureValue">
		///		The vbProcedure attribute for the current element to read.
		///	</param>
		/// <param name="xlmValue">
		///		The xlm attribute for the current element to read.
		///	</param>
		/// <param name="functionGroupIdValue">
		///		The functionGroupId attribute for the current element to read.
		///	</param>
		/// <param name="shortcutKeyValue">
		///		The shortcutKey attribute for the current element to read.
		///	</param>
		/// <param name="publishToServerValue">
		///		The publishToServer attribute for the current element to read.
		///	</param>
		/// <param name="workbookParameterValue">
		///		The workbookParameter attribute for the current element to read.
		///	</param>
		public static void ReadDefinedNameElement(XmlPartManagerBase partManager, out string value, out string nameValue, out string commentValue, out string customMenuValue, out string descriptionValue, out string helpValue, out string statusBarValue, out uint? localSheetIdValue, out bool hiddenValue, out bool functionValue, out bool vbProcedureValue, out bool xlmValue, out uint? functionGroupIdValue, out string shortcutKeyValue, out bool publishToServerValue, out bool workbookParameterValue)
		{
			// Every out value is given its default before the loop, so an attribute missing from
			// the element yields null for strings and optional numbers and false for flags,
			// matching the values the writer omits.
			nameValue = null;
			commentValue = null;
			customMenuValue = null;
			descriptionValue = null;
			helpValue = null;
			statusBarValue = null;
			localSheetIdValue = null;
			hiddenValue = false;
			functionValue = false;
			vbProcedureValue = false;
			xlmValue = false;
			functionGroupIdValue = null;
			shortcutKeyValue = null;
			publishToServerValue = false;
			// Flags default to false here because the writer leaves out any flag that is false, so
			// an absent flag and an explicit off value read back the same.
			workbookParameterValue = false;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = attrValue.Value;
						break;

					case comment_Attribute:
						commentValue = attrValue.Value;
						break;

					case customMenu_Attribute:
						customMenuValue = attrValue.Value;
						break;

					case description_Attribute:
						descriptionValue = attrValue.Value;
						break;

					case help_Attribute:
						helpValue = attrValue.Value;
						break;

					case statusBar_Attribute:
						statusBarValue = attrValue.Value;
						break;

					case localSheetId_Attribute:
						// uint.Parse with the invariant culture throws FormatException on
						// non-digits and OverflowException above 4294967295 or on a negative sign,
						// so a malformed localSheetId aborts reading the whole element.
						localSheetIdValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case hidden_Attribute:
						hiddenValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case function_Attribute:
						functionValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case vbProcedure_Attribute:
						vbProcedureValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case xlm_Attribute:
						xlmValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case functionGroupId_Attribute:
						// Same parsing rule as localSheetId: a value outside 0 to 4294967295
						// throws rather than falling back to null.
						functionGroupIdValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case shortcutKey_Attribute:
						shortcutKeyValue = attrValue.Value;
						break;

					case publishToServer_Attribute:
						publishToServerValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					case workbookParameter_Attribute:
						workbookParameterValue = ST_OnOff.ParseBool(attrValue.Value);
						break;

					// The xml:space attribute is matched so it is not treated as an unknown
					// attribute; its value is evaluated and discarded, so preserve or default
					// makes no difference to the returned value.
					case "http://www.w3.org/XML/1998/namespace/space":
						// The result is assigned to a discard, so whitespace handling of the value
						// depends only on how CurrentElementValue and UnescapeVString treat it,
						// not on this attribute.
						_ = attrValue.Value == "preserve" ? true : false;
						break;
				}
			}

			// The element text is read only after the attribute loop, so the formula value is
			// unescaped from the element content regardless of attribute order; UnescapeVString
			// reverses the EscapeVString applied on write.
			value = UnescapeVString(partManager.XmlReadManager.CurrentElementValue, true);
		}
		#endregion // ReadDefinedNameElement(XmlPartManagerBase partManager, out string value, out string nameValue, out string commentValue, out string customMenuValue, out string descriptionValue, out string helpValue, out string statusBarValue, out uint? localSheetIdValue, out bool hiddenValue, out bool functionValue, out bool vbProcedureValue, out bool xlmValue, out uint? functionGroupIdValue, out string shortcutKeyValue, out bool publishToServerValue, out bool workbookParameterValue)

		#region WriteDefinedNameElement(XmlPartManagerBase partManager, string value, string nameValue, string commentValue = null, string customMenuValue = null, string descriptionValue = null, string helpValue = null, string statusBarValue = null, uint? localSheetIdValue = null, bool hiddenValue = false, bool functionValue = false, bool vbProcedureValue = false, bool xlmValue = false, uint? functionGroupIdValue = null, string shortcutKeyValue = null, bool publishToServerValue = false, bool workbookParameterValue = false)

		/// <summary>
		/// Writes the definedName element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="value">
		///		The 'value' string value to be written in the element.
		/// </param>
		/// <param name="nameValue">
		///		The name attribute for the element to be written.
		/// </param>
		/// <param name="commentValue">
		///		The comment attribute for the element to be written.
		/// </param>
		/// <param name="customMenuValue">
		///		The customMenu attribute for the element to be written.
		/// </param>
		/// <param name="descriptionValue">
		///		The description attribute for the element to be written.
		/// </param>
		/// <param name="helpValue">
		///		The help attribute for the element to be written.
		/// </param>
		/// <param name="statusBarValue">
		///		The statusBar attribute for the element to be written.
		/// </param>
		/// <param name="localSheetIdValue">
		///		The localSheetId attribute for the element to be written.
		/// </param>
		/// <param name="hiddenValue">
		///		The hidden attribute for the element to be written.
		/// </param>
		/// <param name="functionValue">
		///		The function attribute for the element to be written.
		/// </param>
		/// <param name="vbProcedureValue">
		///		The vbProcedure attribute for the element to be written.
		/// </param>
		/// <param name="xlmValue">
		///		The xlm attribute for the element to be written.
		/// </param>
		/// <param name="functionGroupIdValue">
		///		The functionGroupId attribute for the element to be written.
		/// </param>
		/// <param name="shortcutKeyValue">
		///		The shortcutKey attribute for the element to be written.
		/// </param>
		/// <param name="publishToServerValue">
		///		The publishToServer attribute for the element to be written.
		/// </param>
		/// <param name="workbookParameterValue">
		///		The workbookParameter attribute for the element to be written.
		/// </param>
		public static void WriteDefinedNameElement(XmlPartManagerBase partManager, string value, string nameValue, string commentValue = null, string customMenuValue = null, string descriptionValue = null, string helpValue = null, string statusBarValue = null, uint? localSheetIdValue = null, bool hiddenValue = false, bool functionValue = false, bool vbProcedureValue = false, bool xlmValue = false, uint? functionGroupIdValue = null, string shortcutKeyValue = null, bool publishToServerValue = false, bool workbookParameterValue = false)
		{
			partManager.XmlWriteManager.WriteStartElement(definedName);

			string valueString;

			// The name attribute is written unconditionally, even when nameValue is null, so
			// callers should always pass a name.
			valueString = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, valueString);

			if (commentValue != null)
			{
				valueString = commentValue;
				partManager.XmlWriteManager.WriteAttribute(comment_Attribute, valueString);
			}

			if (customMenuValue != null)
			{
				valueString = customMenuValue;
				partManager.XmlWriteManager.WriteAttribute(customMenu_Attribute, valueString);
			}

			if (descriptionValue != null)
			{
				valueString = descriptionValue;
				partManager.XmlWriteManager.WriteAttribute(description_Attribute, valueString);
			}

			if (helpValue != null)
			{
				valueString = helpValue;
				partManager.XmlWriteManager.WriteAttribute(help_Attribute, valueString);
			}

			if (statusBarValue != null)
			{
				valueString = statusBarValue;
				partManager.XmlWriteManager.WriteAttribute(statusBar_Attribute, valueString);
			}

			// localSheetId is written only when present; zero is a real value and is still
			// written, since the test is HasValue, not a non-zero check.
			if (localSheetIdValue.HasValue)
			{
				valueString = localSheetIdValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(localSheetId_Attribute, valueString);
			}

			// Flags are written only when true, so false is expressed by absence and round-trips
			// through the reader's false default.
			if (hiddenValue)
			{
				valueString = ST_OnOff.ToString(hiddenValue);
				partManager.XmlWriteManager.WriteAttribute(hidden_Attribute, valueString);
			}

			if (functionValue)
			{
				valueString = ST_OnOff.ToString(functionValue);
				partManager.XmlWriteManager.WriteAttribute(function_Attribute, valueString);
			}

			if (vbProcedureValue)
			{
				valueString = ST_OnOff.ToString(vbProcedureValue);
				partManager.XmlWriteManager.WriteAttribute(vbProcedure_Attribute, valueString);
			}

			if (xlmValue)
			{
				valueString = ST_OnOff.ToString(xlmValue);
				partManager.XmlWriteManager.WriteAttribute(xlm_Attribute, valueString);
			}

			if (functionGroupIdValue.HasValue)
			{
				valueString = functionGroupIdValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(functionGroupId_Attribute, valueString);
			}

			if (shortcutKeyValue != null)
			{
				valueString = shortcutKeyValue;
				partManager.XmlWriteManager.WriteAttribute(shortcutKey_Attribute, valueString);
			}

			if (publishToServerValue)
			{
				valueString = ST_OnOff.ToString(publishToServerValue);
				partManager.XmlWriteManager.WriteAttribute(publishToServer_Attribute, valueString);
			}

			if (workbookParameterValue)
			{
				valueString = ST_OnOff.ToString(workbookParameterValue);
				partManager.XmlWriteManager.WriteAttribute(workbookParameter_Attribute, valueString);
			}

			// A null value writes no element content at all, while an empty string would go
			// through EscapeVString and be written; reading either back gives whatever
			// UnescapeVString returns for empty content.
			if (value != null)
				partManager.XmlWriteManager.WriteValue(EscapeVString(value));
		}
		#endregion // WriteDefinedNameElement(XmlPartManagerBase partManager, string value, string nameValue, string commentValue = null, string customMenuValue = null, string descriptionValue = null, string helpValue = null, string statusBarValue = null, uint? localSheetIdValue = null, bool hiddenValue = false, bool functionValue = false, bool vbProcedureValue = false, bool xlmValue = false, uint? functionGroupIdValue = null, string shortcutKeyValue = null, bool publishToServerValue = false, bool workbookParameterValue = false)

		#region ReadDefinedNameElement(XmlPartManagerBase partManager, out string nameValue, out string refersToValue, out uint? sheetIdValue)

		/// <summary>
		/// Reads the current definedName element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="nameValue">
		///		The name attribute for the current element to read.
		///	</param>
		/// <param name="refersToValue">
		///		The refersTo attribute for the current element to read.
		///	</param>
		/// <param name="sheetIdValue">
		///		The sheetId attribute for the current element to read.
		///	</param>
		public static void ReadDefinedNameElement(XmlPartManagerBase partManager, out string nameValue, out string refersToValue, out uint? sheetIdValue)
		{
			// Defaults mean a missing name or refersTo comes back as null and a missing sheetId as
			// no value.
			nameValue = null;
			refersToValue = null;
			sheetIdValue = null;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case name_Attribute:
						nameValue = attrValue.Value;
						break;

					case refersTo_Attribute:
						refersToValue = attrValue.Value;
						break;

					case sheetId_Attribute:
						// A sheetId that is not a non-negative integer within uint range throws
						// from uint.Parse instead of being skipped.
						sheetIdValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion // ReadDefinedNameElement(XmlPartManagerBase partManager, out string nameValue, out string refersToValue, out uint? sheetIdValue)

		#region WriteDefinedNameElement(XmlPartManagerBase partManager, string nameValue, string refersToValue = null, uint? sheetIdValue = null)

		/// <summary>
		/// Writes the definedName element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="nameValue">
		///		The name attribute for the element to be written.
		/// </param>
		/// <param name="refersToValue">
		///		The refersTo attribute for the element to be written.
		/// </param>
		/// <param name="sheetIdValue">
		///		The sheetId attribute for the element to be written.
		/// </param>
		public static void WriteDefinedNameElement(XmlPartManagerBase partManager, string nameValue, string refersToValue = null, uint? sheetIdValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(definedName);

			string valueString;

			valueString = nameValue;
			partManager.XmlWriteManager.WriteAttribute(name_Attribute, valueString);

			// refersTo is written even when left at its null default, while sheetId below is only
			// written when it has a value.
			valueString = refersToValue;
			partManager.XmlWriteManager.WriteAttribute(refersTo_Attribute, valueString);

			// A sheetId of zero is still written, since only a null value is left out.
			if (sheetIdValue.HasValue)
			{
				valueString = sheetIdValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(sheetId_Attribute, valueString);
			}
		}
		#endregion // WriteDefinedNameElement(XmlPartManagerBase partManager, string nameValue, string refersToValue = null, uint? sheetIdValue = null)

		#region ReadDefinedNamesElement(XmlPartManagerBase partManager)

		/// <summary>
		/// Reads the current definedNames element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		[Conditional( "DEBUG" )]
		public static void ReadDefinedNamesElement(XmlPartManagerBase partManager)
		{
		}
		#endregion // ReadDefinedNamesElement(XmlPartManagerBase partManager)

		#region WriteDefinedNamesElement(XmlPartManagerBase partManager)

		/// <summary>
		/// Writes the definedNames element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		public static void WriteDefinedNamesElement(XmlPartManagerBase partManager)
		{
			// Opens definedNames with no attributes; each definedName child is written by the
			// caller before the element is closed.
			partManager.XmlWriteManager.WriteStartElement(definedNames);
		}
		#endregion // WriteDefinedNamesElement(XmlPartManagerBase partManager)

		#region ReadDiagonalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)

		/// <summary>
		/// Reads the current diagonal element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="styleValue">
		///		The style attribute for the current element to read.
		///	</param>
		public static void ReadDiagonalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)
		{
			// The diagonal element shares the border-property layout, so reading is delegated with
			// the diagonal element name passed in.
			SpreadsheetMLMain.ReadCT_BorderPrElement(partManager, SpreadsheetMLMain.diagonal, out styleValue);
		}
		#endregion // ReadDiagonalElement(XmlPartManagerBase partManager, out ST_BorderStyle styleValue)

		#region WriteDiagonalElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)

		/// <summary>
		/// Writes the diagonal element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="styleValue">
		///		The style attribute for the element to be written.
		/// </param>
		public static void WriteDiagonalElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)
		{
			// Writing goes through the same shared border-property writer as reading, with none as
			// the default style.
			SpreadsheetMLMain.WriteCT_BorderPrElement(partManager, SpreadsheetMLMain.diagonal, styleValue);
		}
		#endregion // WriteDiagonalElement(XmlPartManagerBase partManager, ST_BorderStyle styleValue = ST_BorderStyle.none)

		#region ReadDimensionElement(XmlPartManagerBase partManager, out string refValue)

		/// <summary>
		/// Reads the current dimension element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="refValue">
		///		The ref attribute for the current element to read.
		///	</param>
		public static void ReadDimensionElement(XmlPartManagerBase partManager, out string refValue)
		{
			// GetOnlyAttributeValue fetches the single ref attribute; the range text is returned
			// as is, without parsing.
			refValue = partManager.GetOnlyAttributeValue(ref_Attribute);
		}
		#endregion // ReadDimensionElement(XmlPartManagerBase partManager, out string refValue)

		#region WriteDimensionElement(XmlPartManagerBase partManager, string refValue)

		/// <summary>
		/// Writes the dimension element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="refValue">
		///		The ref attribute for the element to be written.
		/// </param>
		public static void WriteDimensionElement(XmlPartManagerBase partManager, string refValue)
		{
			partManager.XmlWriteManager.WriteStartElement(dimension);

			string valueString;

			valueString = refValue;
			// The ref attribute is written even when refValue is null.
			partManager.XmlWriteManager.WriteAttribute(ref_Attribute, valueString);
		}
		#endregion // WriteDimensionElement(XmlPartManagerBase partManager, string refValue)

		#region ReadDrawingElement(XmlPartManagerBase partManager, out string idValue)

		/// <summary>
		/// Reads the current drawing element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="idValue">
		///		The id attribute (relationship) attribute for the current element to read.
		///	</param>
		public static void ReadDrawingElement(XmlPartManagerBase partManager, out string idValue)
		{
			// The relationship id lives in the relationships namespace, not the main namespace, so
			// it is looked up by its full strict name rather than a local attribute constant.
			idValue = partManager.GetOnlyAttributeValue("http://purl.oclc.org/ooxml/officeDocument/relationships/id");
		}
		#endregion // ReadDrawingElement(XmlPartManagerBase partManager, out string idValue)

		#region WriteDrawingElement(XmlPartManagerBase partManager, string idValue)

		/// <summary>
		/// Writes the drawing element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="idValue">
		///		The id attribute (relationship) attribute for the element to be written.
		/// </param>
		public static void WriteDrawingElement(XmlPartManagerBase partManager, string idValue)
		{
			partManager.XmlWriteManager.WriteStartElement(drawing);

			string valueString;

			valueString = idValue;
			// The full strict relationships name is used so the id is written in the relationships
			// namespace the reader expects.
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", valueString);
		}
		#endregion // WriteDrawingElement(XmlPartManagerBase partManager, string idValue)

		#region ReadDrawingHFElement(XmlPartManagerBase partManager, out string idValue, out uint? lhoValue, out uint? lheValue, out uint? lhfValue, out uint? choValue, out uint? cheValue, out uint? chfValue, out uint? rhoValue, out uint? rheValue, out uint? rhfValue, out uint? lfoValue, out uint? lfeValue, out uint? lffValue, out uint? cfoValue, out uint? cfeValue, out uint? cffValue, out uint? rfoValue, out uint? rfeValue, out uint? rffValue)

		/// <summary>
		/// Reads the current drawingHF element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="idValue">
		///		The id attribute (relationship) attribute for the current element to read.
		///	</param>
		/// <param name="lhoValue">
		///		The lho attribute for the current element to read.
		///	</param>
		/// <param name="lheValue">
		///		The lhe attribute for the current element to read.
		///	</param>
		/// <param name="lhfValue">
		///		The lhf attribute for the current element to read.
		///	</param>
		/// <param name="choValue">
		///		The cho attribute for the current element to read.
		///	</param>
		/// <param name="cheValue">
		///		The che attribute for the current element to read.
		///	</param>
		/// <param name="chfValue">
		///		The chf attribute for the current element to read.
		///	</param>
		/// <param name="rhoValue">
		///		The rho attribute for the current element to read.
		///	</param>
		/// <param name="rheValue">
		///		The rhe attribute for the current element to read.
		///	</param>
		/// <param name="rhfValue">
		///		The rhf attribute for the current element to read.
		///	</param>
		/// <param name="lfoValue">
		///		The lfo attribute for the current element to read.
		///	</param>
		/// <param name="lfeValue">
		///		The lfe attribute for the current element to read.
		///	</param>
		/// <param name="lffValue">
		///		The lff attribute for the current element to read.
		///	</param>
		/// <param name="cfoValue">
		///		The cfo attribute for the current element to read.
		///	</param>
		/// <param name="cfeValue">
		///		The cfe attribute for the current element to read.
		///	</param>
		/// <param name="cffValue">
		///		The cff attribute for the current element to read.
		///	</param>
		/// <param name="rfoValue">
		///		The rfo attribute for the current element to read.
		///	</param>
		/// <param name="rfeValue">
		///		The rfe attribute for the current element to read.
		///	</param>
		/// <param name="rffValue">
		///		The rff attribute for the current element to read.
		///	</param>
		public static void ReadDrawingHFElement(XmlPartManagerBase partManager, out string idValue, out uint? lhoValue, out uint? lheValue, out uint? lhfValue, out uint? choValue, out uint? cheValue, out uint? chfValue, out uint? rhoValue, out uint? rheValue, out uint? rhfValue, out uint? lfoValue, out uint? lfeValue, out uint? lffValue, out uint? cfoValue, out uint? cfeValue, out uint? cffValue, out uint? rfoValue, out uint? rfeValue, out uint? rffValue)
		{
			// All outputs start as null so each position attribute absent from the element comes
			// back without a value.
			idValue = null;
			lhoValue = null;
			lheValue = null;
			lhfValue = null;
			choValue = null;
			cheValue = null;
			chfValue = null;
			rhoValue = null;
			rheValue = null;
			rhfValue = null;
			lfoValue = null;
			lfeValue = null;
			lffValue = null;
			cfoValue = null;
			cfeValue = null;
			cffValue = null;
			rfoValue = null;
			rfeValue = null;
			rffValue = null;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					// The relationship id is matched by its full strict name because it is in the
					// relationships namespace; the other attributes use the main-namespace
					// constants.
					case "http://purl.oclc.org/ooxml/officeDocument/relationships/id":
						idValue = attrValue.Value;
						break;

					case lho_Attribute:
						// Each position value is parsed with uint.Parse under the invariant
						// culture, so a negative or over-range number throws and ends the read.
						lhoValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case lhe_Attribute:
						lheValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case lhf_Attribute:
						lhfValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case cho_Attribute:
						choValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case che_Attribute:
						cheValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case chf_Attribute:
						chfValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rho_Attribute:
						rhoValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rhe_Attribute:
						rheValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rhf_Attribute:
						rhfValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case lfo_Attribute:
						lfoValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case lfe_Attribute:
						lfeValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case lff_Attribute:
						lffValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case cfo_Attribute:
						cfoValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case cfe_Attribute:
						cfeValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case cff_Attribute:
						cffValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rfo_Attribute:
						rfoValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rfe_Attribute:
						rfeValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					case rff_Attribute:
						rffValue = uint.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion // ReadDrawingHFElement(XmlPartManagerBase partManager, out string idValue, out uint? lhoValue, out uint? lheValue, out uint? lhfValue, out uint? choValue, out uint? cheValue, out uint? chfValue, out uint? rhoValue, out uint? rheValue, out uint? rhfValue, out uint? lfoValue, out uint? lfeValue, out uint? lffValue, out uint? cfoValue, out uint? cfeValue, out uint? cffValue, out uint? rfoValue, out uint? rfeValue, out uint? rffValue)

		#region WriteDrawingHFElement(XmlPartManagerBase partManager, string idValue, uint? lhoValue = null, uint? lheValue = null, uint? lhfValue = null, uint? choValue = null, uint? cheValue = null, uint? chfValue = null, uint? rhoValue = null, uint? rheValue = null, uint? rhfValue = null, uint? lfoValue = null, uint? lfeValue = null, uint? lffValue = null, uint? cfoValue = null, uint? cfeValue = null, uint? cffValue = null, uint? rfoValue = null, uint? rfeValue = null, uint? rffValue = null)

		/// <summary>
		/// Writes the drawingHF element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="idValue">
		///		The id attribute (relationship) attribute for the element to be written.
		/// </param>
		/// <param name="lhoValue">
		///		The lho attribute for the element to be written.
		/// </param>
		/// <param name="lheValue">
		///		The lhe attribute for the element to be written.
		/// </param>
		/// <param name="lhfValue">
		///		The lhf attribute for the element to be written.
		/// </param>
		/// <param name="choValue">
		///		The cho attribute for the element to be written.
		/// </param>
		/// <param name="cheValue">
		///		The che attribute for the element to be written.
		/// </param>
		/// <param name="chfValue">
		///		The chf attribute for the element to be written.
		/// </param>
		/// <param name="rhoValue">
		///		The rho attribute for the element to be written.
		/// </param>
		/// <param name="rheValue">
		///		The rhe attribute for the element to be written.
		/// </param>
		/// <param name="rhfValue">
		///		The rhf attribute for the element to be written.
		/// </param>
		/// <param name="lfoValue">
		///		The lfo attribute for the element to be written.
		/// </param>
		/// <param name="lfeValue">
		///		The lfe attribute for the element to be written.
		/// </param>
		/// <param name="lffValue">
		///		The lff attribute for the element to be written.
		/// </param>
		/// <param name="cfoValue">
		///		The cfo attribute for the element to be written.
		/// </param>
		/// <param name="cfeValue">
		///		The cfe attribute for the element to be written.
		/// </param>
		/// <param name="cffValue">
		///		The cff attribute for the element to be written.
		/// </param>
		/// <param name="rfoValue">
		///		The rfo attribute for the element to be written.
		/// </param>
		/// <param name="rfeValue">
		///		The rfe attribute for the element to be written.
		/// </param>
		/// <param name="rffValue">
		///		The rff attribute for the element to be written.
		/// </param>
		public static void WriteDrawingHFElement(XmlPartManagerBase partManager, string idValue, uint? lhoValue = null, uint? lheValue = null, uint? lhfValue = null, uint? choValue = null, uint? cheValue = null, uint? chfValue = null, uint? rhoValue = null, uint? rheValue = null, uint? rhfValue = null, uint? lfoValue = null, uint? lfeValue = null, uint? lffValue = null, uint? cfoValue = null, uint? cfeValue = null, uint? cffValue = null, uint? rfoValue = null, uint? rfeValue = null, uint? rffValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(drawingHF);

			string valueString;

			valueString = idValue;
			// The relationship id is always written, even when null, while every numeric attribute
			// below is written only when it has a value.
			partManager.XmlWriteManager.WriteAttribute("http://purl.oclc.org/ooxml/officeDocument/relationships/id", valueString);

			// Each numeric attribute is tested on HasValue, so zero is still written and only null
			// is left out, matching the reader's null default.
			if (lhoValue.HasValue)
			{
				valueString = lhoValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lho_Attribute, valueString);
			}

			if (lheValue.HasValue)
			{
				valueString = lheValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lhe_Attribute, valueString);
			}

			if (lhfValue.HasValue)
			{
				valueString = lhfValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lhf_Attribute, valueString);
			}

			if (choValue.HasValue)
			{
				valueString = choValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(cho_Attribute, valueString);
			}

			if (cheValue.HasValue)
			{
				valueString = cheValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(che_Attribute, valueString);
			}

			if (chfValue.HasValue)
			{
				valueString = chfValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(chf_Attribute, valueString);
			}

			if (rhoValue.HasValue)
			{
				valueString = rhoValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rho_Attribute, valueString);
			}

			if (rheValue.HasValue)
			{
				valueString = rheValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rhe_Attribute, valueString);
			}

			if (rhfValue.HasValue)
			{
				valueString = rhfValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rhf_Attribute, valueString);
			}

			if (lfoValue.HasValue)
			{
				valueString = lfoValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lfo_Attribute, valueString);
			}

			if (lfeValue.HasValue)
			{
				valueString = lfeValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lfe_Attribute, valueString);
			}

			if (lffValue.HasValue)
			{
				valueString = lffValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(lff_Attribute, valueString);
			}

			if (cfoValue.HasValue)
			{
				valueString = cfoValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(cfo_Attribute, valueString);
			}

			if (cfeValue.HasValue)
			{
				valueString = cfeValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(cfe_Attribute, valueString);
			}

			if (cffValue.HasValue)
			{
				valueString = cffValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(cff_Attribute, valueString);
			}

			if (rfoValue.HasValue)
			{
				valueString = rfoValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rfo_Attribute, valueString);
			}

			if (rfeValue.HasValue)
			{
				valueString = rfeValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rfe_Attribute, valueString);
			}

			if (rffValue.HasValue)
			{
				valueString = rffValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(rff_Attribute, valueString);
			}
		}
		#endregion // WriteDrawingHFElement(XmlPartManagerBase partManager, string idValue, uint? lhoValue = null, uint? lheValue = null, uint? lhfValue = null, uint? choValue = null, uint? cheValue = null, uint? chfValue = null, uint? rhoValue = null, uint? rheValue = null, uint? rhfValue = null, uint? lfoValue = null, uint? lfeValue = null, uint? lffValue = null, uint? cfoValue = null, uint? cfeValue = null, uint? cffValue = null, uint? rfoValue = null, uint? rfeValue = null, uint? rffValue = null)

		#region ReadDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")

		/// <summary>
		/// Reads the current dxf element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		[Conditional( "DEBUG" )]
		public static void ReadDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")
		{
		}
		#endregion // ReadDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")

		#region WriteDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")

		/// <summary>
		/// Writes the dxf element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		public static void WriteDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")
		{
			// The element name is taken from the caller, so the same writer serves elements that
			// share the dxf layout under another name; by default it writes dxf.
			partManager.XmlWriteManager.WriteStartElement(strictElementName);
		}
		#endregion // WriteDxfElement(XmlPartManagerBase partManager, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/dxf")

		#region ReadDxfsElement(XmlPartManagerBase partManager, out uint? countValue)

		/// <summary>
		/// Reads the current dxfs element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="countValue">
		///		The count attribute for the current element to read.
		///	</param>
		public static void ReadDxfsElement(XmlPartManagerBase partManager, out uint? countValue)
		{
			// GetOnlyAttributeValue returns null when count is absent, which is kept as a null
			// count rather than parsed.
			string countString = partManager.GetOnlyAttributeValue(count_Attribute);
			// A present count is parsed as a uint, so text such as 3 gives 3, while a negative or
			// non-numeric count throws.
			countValue = countString == null ? null : (uint?)uint.Parse(countString, CultureInfo.InvariantCulture);
		}
		#endregion // ReadDxfsElement(XmlPartManagerBase partManager, out uint? countValue)

		#region WriteDxfsElement(XmlPartManagerBase partManager, uint? countValue = null)

		/// <summary>
		/// Writes the dxfs element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to write the element.
		///	</param>
		/// <param name="countValue">
		///		The count attribute for the element to be written.
		/// </param>
		public static void WriteDxfsElement(XmlPartManagerBase partManager, uint? countValue = null)
		{
			partManager.XmlWriteManager.WriteStartElement(dxfs);

			string valueString;

			// count is written only when known; zero is still written since only null is left out.
			if (countValue.HasValue)
			{
				valueString = countValue.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(count_Attribute, valueString);
			}
		}
		#endregion // WriteDxfsElement(XmlPartManagerBase partManager, uint? countValue = null)

		#region ReadDynamicFilterElement(XmlPartManagerBase partManager, out ST_DynamicFilterType typeValue, out double? valValue, out double? maxValValue)

		/// <summary>
		/// Reads the current dynamicFilter element for the Transition Namespace.
		/// </summary>
		/// <param name="partManager">
		///		The XML part manager for which to read the element.
		///	</param>
		/// <param name="typeValue">
		///		The type attribute for the current element to read.
		///	</param>
		/// <param name="valValue">
		///		The val attribute for the current element to read.
		///	</param>
		/// <param name="maxValValue">
		///		The maxVal attribute for the current element to read.
		///	</param>
		public static void ReadDynamicFilterElement(XmlPartManagerBase partManager, out ST_DynamicFilterType typeValue, out double? valValue, out double? maxValValue)
		{
			// typeValue starts at _null so an element without a type attribute returns _null; that
			// value is also passed to ParseAttributeEnumValue below as the starting value.
			typeValue = ST_DynamicFilterType._null;
			valValue = null;
			maxValValue = null;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes)
			{
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case type_Attribute:
						// The current typeValue is passed in alongside the text, so the enum type
						// for parsing is inferred from it and it serves as the existing value.
						typeValue = ParseAttributeEnumValue(attrValue.Value, typeValue);
						break;

					case val_Attribute:
						// val and maxVal are parsed as doubles with the invariant culture, so the
						// decimal separator is always a dot, for example 0.5, and malformed text
						// throws.
						valValue = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;

					// maxVal stays null unless the element carries it, so callers can tell a
					// missing upper bound from a zero one.
					case maxVal_Attribute:
						maxValValue = double.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion // ReadDynamicFilterElement(XmlPartManagerBase partManager, out ST_DynamicFilterType typeValue, out double? valValue, out double? maxValValue)
		#endregion // Elements


		#endregion // xmlns:http://purl.oclc.org/ooxml/spreadsheetml/main
	}
}
