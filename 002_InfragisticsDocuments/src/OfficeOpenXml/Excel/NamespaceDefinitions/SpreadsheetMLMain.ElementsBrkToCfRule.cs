/*
 * Reads and writes the attributes of several SpreadsheetML elements: page breaks, calculation
 * properties, table column formulas, cells, cell styles, the style and format collections that
 * carry only a count, and conditional-formatting rules. Each reader walks the current element's
 * attributes through the part manager's read manager and matches them by strict qualified name.
 * Every output starts from a default, so a missing attribute keeps that default and an unknown
 * attribute is ignored. Each writer opens its element through the write manager and emits an
 * attribute only when the value differs from the default the matching reader would assume. Numbers
 * are formatted with the invariant culture and booleans through ST_OnOff. No writer here ends the
 * element it opens, so the caller writes any children and closes it.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;


namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions {
	/// <summary>
	/// SpreadsheetML
	/// </summary>
	internal sealed partial class SpreadsheetMLMain : Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions.XmlNamespaceDefinitionBase {

		#region brk

		/// <summary>
		/// Writes id, min and max only when non-zero, and writes min and max only when also
		/// non-null; man and pt are written only when true. For example, WriteBrkElement(pm, 5, 0,
		/// 16383) emits id="5" and max="16383" with no min.
		/// </summary>
		public static void WriteBrkElement(XmlPartManagerBase partManager, uint idValue = 0, uint? minValue = null, uint? maxValue = null, bool manValue = false, bool ptValue = false) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.brk);

			string valueString;

			// Zero stands for "absent" here, so an explicit id of 0 cannot be expressed and is
			// simply omitted.
			if (idValue != 0) {
				valueString = idValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.id_Attribute, valueString);
			}

			// A null min and a min of 0 give the same output: no attribute.
			if (minValue != null && minValue.Value != 0) {
				valueString = minValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.min_Attribute, valueString);
			}

			if (maxValue != null && maxValue.Value != 0) {
				valueString = maxValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.max_Attribute, valueString);
			}

			if (manValue) {
				// This branch runs only when manValue is true, so the written text is always
				// ST_OnOff's form of true.
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(manValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.man_Attribute, valueString);
			}

			if (ptValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(ptValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.pt_Attribute, valueString);
			}
		}

		#endregion brk

		#region calcPr

		/// <summary>
		/// Every out parameter is first set to the same default that WriteCalcPrElement uses for
		/// its optional parameter. An element with no attributes therefore reads back exactly what
		/// a default write produced. Numeric attributes use Parse, so a malformed or out-of-range
		/// value throws instead of falling back to the default.
		/// </summary>
		public static void ReadCalcPrElement(XmlPartManagerBase partManager, out uint? calcIdValue, out ST_CalcMode calcModeValue, out bool fullCalcOnLoadValue, out ST_RefMode refModeValue, out bool iterateValue, out uint iterateCountValue, out double iterateDeltaValue, out bool fullPrecisionValue, out bool calcCompletedValue, out bool calcOnSaveValue, out bool concurrentCalcValue, out uint? concurrentManualCountValue, out bool? forceFullCalcValue) {
			calcIdValue = null;
			calcModeValue = ST_CalcMode.auto;
			fullCalcOnLoadValue = false;
			refModeValue = ST_RefMode.A1;
			iterateValue = false;
			// The same two constants are the writer's defaults and its comparison values. Changing
			// one changes what is omitted on write and what is assumed on read.
			iterateCountValue = defaultIterateCountValue;
			iterateDeltaValue = defaultIterateDeltaValue;
			fullPrecisionValue = true;
			calcCompletedValue = true;
			calcOnSaveValue = true;
			concurrentCalcValue = true;
			concurrentManualCountValue = null;
			forceFullCalcValue = null;

			// Each recognised attribute overwrites its default. An attribute whose strict
			// qualified name matches no case leaves every output unchanged.
			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes) {
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
					case SpreadsheetMLMain.calcId_Attribute: {
						calcIdValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.calcMode_Attribute: {
						// The current default is handed to ParseAttributeEnumValue as its second
						// argument, alongside the raw text.
						calcModeValue = ParseAttributeEnumValue<ST_CalcMode>(attrValue.Value, calcModeValue);
						break;
					}
					case SpreadsheetMLMain.fullCalcOnLoad_Attribute: {
						fullCalcOnLoadValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.refMode_Attribute: {
						refModeValue = ParseAttributeEnumValue<ST_RefMode>(attrValue.Value, refModeValue);
						break;
					}
					case SpreadsheetMLMain.iterate_Attribute: {
						iterateValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.iterateCount_Attribute: {
						iterateCountValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.iterateDelta_Attribute: {
						// The invariant culture makes "." the decimal separator whatever the
						// thread culture is. This matches the "R" formatting used when writing.
						iterateDeltaValue = double.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.fullPrecision_Attribute: {
						fullPrecisionValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.calcCompleted_Attribute: {
						calcCompletedValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.calcOnSave_Attribute: {
						calcOnSaveValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.concurrentCalc_Attribute: {
						concurrentCalcValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.concurrentManualCount_Attribute: {
						concurrentManualCountValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.forceFullCalc_Attribute: {
						forceFullCalcValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each optional parameter's default equals the reader's initial value. A non-nullable
		/// attribute is written only when its value departs from that default, and a nullable one
		/// is written whenever it has a value.
		/// </summary>
		public static void WriteCalcPrElement(XmlPartManagerBase partManager, uint? calcIdValue = null, ST_CalcMode calcModeValue = ST_CalcMode.auto, bool fullCalcOnLoadValue = false, ST_RefMode refModeValue = ST_RefMode.A1, bool iterateValue = false, uint iterateCountValue = defaultIterateCountValue, double iterateDeltaValue = defaultIterateDeltaValue, bool fullPrecisionValue = true, bool calcCompletedValue = true, bool calcOnSaveValue = true, bool concurrentCalcValue = true, uint? concurrentManualCountValue = null, bool? forceFullCalcValue = null) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.calcPr);

			string valueString;

			if (calcIdValue != null) {
				valueString = calcIdValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.calcId_Attribute, valueString);
			}

			// auto is the reader's assumed mode, so it is never written out.
			if (calcModeValue != ST_CalcMode.auto) {
				valueString = GetEnumAttributeString<ST_CalcMode>(calcModeValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.calcMode_Attribute, valueString);
			}

			if (fullCalcOnLoadValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(fullCalcOnLoadValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.fullCalcOnLoad_Attribute, valueString);
			}

			if (refModeValue != ST_RefMode.A1) {
				valueString = GetEnumAttributeString<ST_RefMode>(refModeValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.refMode_Attribute, valueString);
			}

			if (iterateValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(iterateValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iterate_Attribute, valueString);
			}

			if (iterateCountValue != defaultIterateCountValue) {
				valueString = iterateCountValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iterateCount_Attribute, valueString);
			}

			if (iterateDeltaValue != defaultIterateDeltaValue) {
				// The "R" round-trip format keeps enough digits for double.Parse in the reader to
				// recover the same value.
				valueString = iterateDeltaValue.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iterateDelta_Attribute, valueString);
			}

			// These flags default to true, so they appear only when false. The written text is
			// then always ST_OnOff's form of false.
			if (!fullPrecisionValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(fullPrecisionValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.fullPrecision_Attribute, valueString);
			}

			if (!calcCompletedValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(calcCompletedValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.calcCompleted_Attribute, valueString);
			}

			if (!calcOnSaveValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(calcOnSaveValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.calcOnSave_Attribute, valueString);
			}

			if (!concurrentCalcValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(concurrentCalcValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.concurrentCalc_Attribute, valueString);
			}

			// Written whenever non-null, including 0, because null rather than 0 means absent.
			if (concurrentManualCountValue != null) {
				valueString = concurrentManualCountValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.concurrentManualCount_Attribute, valueString);
			}

			// Tri-state: null omits the attribute, while true and false are both written
			// explicitly.
			if (forceFullCalcValue != null) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(forceFullCalcValue.Value);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.forceFullCalc_Attribute, valueString);
			}
		}

		#endregion calcPr

		#region calculatedColumnFormula

		/// <summary>
		/// Shares the table-formula reader, passing the calculatedColumnFormula element name, so
		/// the parsing rules live in one place.
		/// </summary>
		public static void ReadCalculatedColumnFormulaElement(XmlPartManagerBase partManager, out string value, out bool arrayValue) {
			SpreadsheetMLMain.ReadCT_TableFormulaElement(partManager, SpreadsheetMLMain.calculatedColumnFormula, out value, out arrayValue);
		}

		/// <summary>
		/// The writer counterpart delegates the same way. arrayValue defaults to false, matching
		/// the shared reader's output.
		/// </summary>
		public static void WriteCalculatedColumnFormulaElement(XmlPartManagerBase partManager, string value, bool arrayValue = false) {
			SpreadsheetMLMain.WriteCT_TableFormulaElement(partManager, SpreadsheetMLMain.calculatedColumnFormula, value, arrayValue);
		}

		#endregion calculatedColumnFormula

		#region c

		/// <summary>
		/// Attribute names r, s and t are matched as literal unprefixed strings. t goes through
		/// ParseST_CellTypeValue rather than the generic enum parser. For example, &lt;c r="B2"
		/// s="3" t="s"&gt; yields rValue "B2", sValue 3 and tValue s, with the other outputs at
		/// their defaults.
		/// </summary>
		public static void ReadCElement(XmlPartManagerBase partManager, out string rValue, out uint sValue, out ST_CellType tValue, out uint cmValue, out uint vmValue, out bool phValue) {
			rValue = null;
			sValue = 0;
			tValue = ST_CellType.n;
			cmValue = 0;
			vmValue = 0;
			phValue = false;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes) {
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
					case "r": {
						rValue = attrValue.Value;
						break;
					}
					case "s": {
						sValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case "t": {
						tValue = ParseST_CellTypeValue(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.cm_Attribute: {
						cmValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.vm_Attribute: {
						vmValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.ph_Attribute: {
						phValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Matching is exact and case-sensitive. Any other text, such as "S" or "number", maps to
		/// n, which is also what a missing t attribute yields. A null value likewise falls to the
		/// default branch.
		/// </summary>
		public static ST_CellType ParseST_CellTypeValue(string value) {
			switch (value) {
				case "b": { return ST_CellType.b; } // 'b';
				case "d": { return ST_CellType.d; } // 'd';
				case "e": { return ST_CellType.e; } // 'e';
				case "n": { return ST_CellType.n; } // 'n';
				case "s": { return ST_CellType.s; } // 's';
				case "str": { return ST_CellType.str; } // 'str';
				case "inlineStr": { return ST_CellType.inlineStr; } // 'inlineStr';

				default: { return ST_CellType.n; } // 'n';
			}
		}

		/// <summary>
		/// Writes with local, unprefixed names to mirror the literal names in ReadCElement. r is
		/// written unconditionally, while every other attribute is omitted at its default.
		/// </summary>
		public static void WriteCElement(XmlPartManagerBase partManager, string rValue, uint sValue = 0, ST_CellType tValue = ST_CellType.n, uint cmValue = 0, uint vmValue = 0, bool phValue = false) {
			partManager.XmlWriteManager.WriteStartElementLocal("c");

			partManager.XmlWriteManager.WriteAttributeLocal("r", rValue);

			if (sValue != 0) {
				partManager.XmlWriteManager.WriteAttributeLocal("s", sValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			// n is the reader's default for a missing t, so omitting it round-trips. Other types
			// are converted with XLOpenXmlUtilities.ToStringFast.
			if (tValue != ST_CellType.n) {
				partManager.XmlWriteManager.WriteAttributeLocal("t", XLOpenXmlUtilities.ToStringFast(tValue));
			}

			if (cmValue != 0) {
				partManager.XmlWriteManager.WriteAttributeLocal(SpreadsheetMLMain.cm_Attribute, cmValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			if (vmValue != 0) {
				partManager.XmlWriteManager.WriteAttributeLocal(SpreadsheetMLMain.vm_Attribute, vmValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}

			// ph appears only when true, since the reader assumes false.
			if (phValue) {
				partManager.XmlWriteManager.WriteAttributeLocal(SpreadsheetMLMain.ph_Attribute, ST_OnOff.ToString(phValue));
			}
		}

		#endregion c

		#region cell

		/// <summary>
		/// Unlike ReadCElement, t here goes through the generic ParseAttributeEnumValue with n
		/// passed as the second argument.
		/// </summary>
		public static void ReadCellElement(XmlPartManagerBase partManager, out string rValue, out ST_CellType tValue, out uint vmValue) {
			rValue = null;
			tValue = ST_CellType.n;
			vmValue = 0;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes) {
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
					case "r": {
						rValue = attrValue.Value;
						break;
					}
					case "t": {
						tValue = ParseAttributeEnumValue<ST_CellType>(attrValue.Value, tValue);
						break;
					}
					case SpreadsheetMLMain.vm_Attribute: {
						vmValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
				}
			}
		}

		/// <summary>
		/// r is written even though its parameter defaults to null, whereas t and vm are skipped at
		/// their defaults of n and 0.
		/// </summary>
		public static void WriteCellElement(XmlPartManagerBase partManager, string rValue = null, ST_CellType tValue = ST_CellType.n, uint vmValue = 0) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.cell);

			string valueString;

			valueString = rValue;
			partManager.XmlWriteManager.WriteAttribute("r", valueString);

			if (tValue != ST_CellType.n) {
				valueString = XLOpenXmlUtilities.ToStringFast(tValue);
				partManager.XmlWriteManager.WriteAttribute("t", valueString);
			}

			if (vmValue != 0) {
				valueString = vmValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.vm_Attribute, valueString);
			}
		}

		#endregion cell

		#region cellStyle

		/// <summary>
		/// The name passes through UnescapeVString, reversing the EscapeVString applied by the
		/// writer. xfId defaults to 0 when absent. builtinId and iLevel stay null when absent, so a
		/// present 0 can be told apart from a missing value.
		/// </summary>
		public static void ReadCellStyleElement(XmlPartManagerBase partManager, out uint xfIdValue, out string nameValue, out uint? builtinIdValue, out uint? iLevelValue, out bool hiddenValue, out bool customBuiltinValue) {
			nameValue = null;
			xfIdValue = 0;
			builtinIdValue = null;
			iLevelValue = null;
			hiddenValue = false;
			customBuiltinValue = false;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes) {
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
					case SpreadsheetMLMain.name_Attribute: {
						nameValue = UnescapeVString(attrValue.Value, false);
						break;
					}
					case SpreadsheetMLMain.xfId_Attribute: {
						xfIdValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.builtinId_Attribute: {
						builtinIdValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.iLevel_Attribute: {
						iLevelValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.hidden_Attribute: {
						hiddenValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.customBuiltin_Attribute: {
						customBuiltinValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
				}
			}
		}

		/// <summary>
		/// name and xfId are always written. The name is escaped with EscapeVString so
		/// ReadCellStyleElement can restore it with UnescapeVString.
		/// </summary>
		public static void WriteCellStyleElement(XmlPartManagerBase partManager, uint xfIdValue, string nameValue = null, uint? builtinIdValue = null, uint? iLevelValue = null, bool hiddenValue = false, bool customBuiltinValue = false) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.cellStyle);

			string valueString;

			valueString = EscapeVString(nameValue);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.name_Attribute, valueString);

			valueString = xfIdValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.xfId_Attribute, valueString);

			if (builtinIdValue != null) {
				valueString = builtinIdValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.builtinId_Attribute, valueString);
			}

			// Written whenever non-null, so an iLevel of 0 is emitted.
			if (iLevelValue != null) {
				valueString = iLevelValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.iLevel_Attribute, valueString);
			}

			if (hiddenValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(hiddenValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.hidden_Attribute, valueString);
			}

			if (customBuiltinValue) {
				valueString = Infragistics.Documents.OfficeOpenXml.Core.ST_OnOff.ToString(customBuiltinValue);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.customBuiltin_Attribute, valueString);
			}
		}

		#endregion cellStyle

		#region cellStyles

		/// <summary>
		/// Reads only the count attribute through GetOnlyAttributeValue. A null result means absent
		/// and gives a null count, while a non-numeric or negative value makes uint.Parse throw.
		/// </summary>
		public static void ReadCellStylesElement(XmlPartManagerBase partManager, out uint? countValue) {
			string temp;

			temp = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.count_Attribute);
			if (temp == null) {
				countValue = null;
			}
			else {
				countValue = uint.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Count is written whenever non-null, including 0. A null count leaves the attribute off,
		/// which the reader turns back into null.
		/// </summary>
		public static void WriteCellStylesElement(XmlPartManagerBase partManager, uint? countValue = null) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.cellStyles);

			string valueString;

			if (countValue != null) {
				valueString = countValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.count_Attribute, valueString);
			}
		}

		#endregion cellStyles

		#region cellStyleXfs

		/// <summary>
		/// Works like the cellStyles reader, reading only count through GetOnlyAttributeValue and
		/// mapping absence to null.
		/// </summary>
		public static void ReadCellStyleXfsElement(XmlPartManagerBase partManager, out uint? countValue) {
			string temp;

			temp = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.count_Attribute);
			if (temp == null) {
				countValue = null;
			}
			else {
				countValue = uint.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Same count-only pattern as the cellStyles writer, but under the cellStyleXfs element
		/// name.
		/// </summary>
		public static void WriteCellStyleXfsElement(XmlPartManagerBase partManager, uint? countValue = null) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.cellStyleXfs);

			string valueString;

			if (countValue != null) {
				valueString = countValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.count_Attribute, valueString);
			}
		}

		#endregion cellStyleXfs

		#region cellXfs

		/// <summary>
		/// Same count-only read, with absence giving null and malformed text throwing from
		/// uint.Parse.
		/// </summary>
		public static void ReadCellXfsElement(XmlPartManagerBase partManager, out uint? countValue) {
			string temp;

			temp = partManager.GetOnlyAttributeValue(SpreadsheetMLMain.count_Attribute);
			if (temp == null) {
				countValue = null;
			}
			else {
				countValue = uint.Parse(temp, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		/// Same count-only write as the other two collections, under the cellXfs element name.
		/// </summary>
		public static void WriteCellXfsElement(XmlPartManagerBase partManager, uint? countValue = null) {
			partManager.XmlWriteManager.WriteStartElement(SpreadsheetMLMain.cellXfs);

			string valueString;

			if (countValue != null) {
				valueString = countValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(SpreadsheetMLMain.count_Attribute, valueString);
			}
		}

		#endregion cellXfs

		#region cfRule

		/// <summary>
		/// Serves more than one cfRule element. strictElementName decides whether the activePresent
		/// and id attributes are accepted. Most outputs are nullable so callers can tell a missing
		/// attribute from one set to its default value. aboveAverage, percent, bottom and
		/// equalAverage are plain booleans with fixed defaults.
		/// </summary>
		public static void ReadCfRuleElement(
				XmlPartManagerBase partManager,
				string strictElementName,
				out ST_CfType? typeValue,
				out uint? dxfIdValue,
				out int? priorityValue,
				out bool? stopIfTrueValue,
				out bool aboveAverageValue,
				out bool percentValue,
				out bool bottomValue,
				out ST_ConditionalFormattingOperator? operatorValue,
				out string textValue,
				out ST_TimePeriod? timePeriodValue,
				out uint? rankValue,
				out int? stdDevValue,
				out bool equalAverageValue,
				out string idValue,
				out bool? activePresentValue) {

			typeValue = null;
			dxfIdValue = null;
			priorityValue = null;
			stopIfTrueValue = null;
			// aboveAverage is the only boolean here that defaults to true; percent, bottom and
			// equalAverage default to false.
			aboveAverageValue = true;
			percentValue = false;
			bottomValue = false;
			operatorValue = null;
			textValue = null;
			timePeriodValue = null;
			rankValue = null;
			stdDevValue = null;
			equalAverageValue = false;
			idValue = null;
			activePresentValue = null;

			foreach (AttributeValue attrValue in partManager.XmlReadManager.CurrentElementAttributes) {
				switch (attrValue.AttributeName.GetStrictQualifiedName(partManager.DocumentManager)) {
					case SpreadsheetMLMain.type_Attribute: {
						// The second argument passed for each enum here is fixed (expression,
						// lessThan, today) rather than the output's current value, which starts as
						// null.
						typeValue = ParseAttributeEnumValue<ST_CfType>(attrValue.Value, ST_CfType.expression);
						break;
					}
					case SpreadsheetMLMain.dxfId_Attribute: {
						dxfIdValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.priority_Attribute: {
						// priority and stdDev parse as signed int, while dxfId and rank parse as
						// uint, so a negative dxfId or rank makes Parse throw.
						priorityValue = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.stopIfTrue_Attribute: {
						stopIfTrueValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.aboveAverage_Attribute: {
						aboveAverageValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.activePresent_Attribute: {
						// Only honoured when the element is the 2009/9 main cfRule. For any other
						// element name, activePresent is skipped and stays null.
						if (strictElementName != "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/cfRule") {
							break;
						}

						activePresentValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.percent_Attribute: {
						percentValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.bottom_Attribute: {
						bottomValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.operator_Attribute: {
						operatorValue = ParseAttributeEnumValue<ST_ConditionalFormattingOperator>(attrValue.Value, ST_ConditionalFormattingOperator.lessThan);
						break;
					}
					case SpreadsheetMLMain.text_Attribute: {
						// Text is taken raw, with no UnescapeVString step, unlike the cell style
						// name.
						textValue = attrValue.Value;
						break;
					}
					case SpreadsheetMLMain.timePeriod_Attribute: {
						timePeriodValue = ParseAttributeEnumValue<ST_TimePeriod>(attrValue.Value, ST_TimePeriod.today);
						break;
					}
					case SpreadsheetMLMain.rank_Attribute: {
						rankValue = uint.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.stdDev_Attribute: {
						stdDevValue = int.Parse(attrValue.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
					}
					case SpreadsheetMLMain.equalAverage_Attribute: {
						equalAverageValue = ST_OnOff.ParseBool(attrValue.Value);
						break;
					}
					case SpreadsheetMLMain.id_Attribute: {
						// Gated the same way as activePresent: outside the 2009/9 cfRule element
						// the id is ignored and idValue stays null.
						if (strictElementName != "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/cfRule") {
							break;
						}

						idValue = attrValue.Value;
						break;
					}
				}
			}
		}

		#endregion cfRule

	}
	
}
