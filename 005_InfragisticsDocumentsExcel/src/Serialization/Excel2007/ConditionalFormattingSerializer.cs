/*
 * Writes a worksheet's conditional formats to SpreadsheetML in two passes: ordinary
 * conditionalFormatting elements with cfRule children first, then an extension block for
 * conditions that carry X14 content. Create returns null when the worksheet has no formats.
 * Otherwise InitializeDxfs should run first: it registers each format's cell formatting with the
 * save manager and keeps the returned ids, which GetDxfId reads when a rule is written.
 * SaveConditionalFormatting groups conditions by region text and pivot flag and writes each group.
 * Along the way it collects the conditions that still need extension output in _x14Wrappers.
 * SaveConditionalFormattingX14 must run afterwards, because it only regroups and writes that
 * collected list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.ConditionalFormatting;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// One instance serves one worksheet and carries state between the dxf registration and the two
    /// save passes, so those calls must be made on the same instance.
    /// </summary>
    internal class ConditionalFormattingSerializer
    {
        /// <summary>
        /// Maps condition instances to DXF ids
        /// </summary>
        private Dictionary<ConditionalFormatBase, uint> _dxfIds;

        /// <summary>
        /// Conditions that contain X14 content
        /// </summary>
        private List<ConditionX14Wrapper> _x14Wrappers;   

        #region Methods

        #region Static

        /// <summary>
        /// Callers must handle a null result, which means the worksheet has nothing to write.
        /// </summary>
        public static ConditionalFormattingSerializer Create(Worksheet worksheet)
        {
            // An empty collection yields no serializer at all, so neither save pass is ever
            // reached for such a sheet.
            if (worksheet.ConditionalFormats.Count == 0)
                return null;
            
            return new ConditionalFormattingSerializer(worksheet);
        }
        
        #endregion Static

        #region Private/Internal
        /// <summary>
        /// Private, so every instance is made through Create and so is only built for a sheet with
        /// at least one conditional format.
        /// </summary>
        private ConditionalFormattingSerializer(Worksheet worksheet)
        {
            this.Worksheet = worksheet;
        }
        #endregion Private/Internal

        #region Public
        
        /// <summary>
        /// Registers the dxf for each formatting condition in the given collection. A condition
        /// gets no entry when it is not a ConditionalFormatBase or has no CellFormatData, and
        /// GetDxfId then yields null for it.
        /// </summary>
        public void InitializeDxfs(WorkbookSaveManagerExcel2007 saveManager, ConditionalFormatCollection collection)
        {
            // Clearing rather than replacing lets the same instance be initialized again without
            // keeping ids from an earlier collection.
            if (_dxfIds != null)
                _dxfIds.Clear();
            else
                _dxfIds = new Dictionary<ConditionalFormatBase, uint>();

            foreach (ConditionBase condition in collection)
            {
                ConditionalFormatBase cf = condition as ConditionalFormatBase;
                if (cf != null && cf.CellFormatData != null)
                {
                    uint id = saveManager.AddDxf(cf.CellFormatData);
                    // The indexer overwrites instead of throwing, so a condition that appears
                    // twice in the collection just keeps the id from its last AddDxf call.
                    _dxfIds[cf] = id;
                }
            }
        }

        /// <summary>
        /// First pass. Each region group that holds at least one non-X14Only condition becomes a
        /// conditionalFormatting element. A group made only of X14Only conditions writes nothing
        /// here and is handed to the extension pass whole.
        /// </summary>
        public void SaveConditionalFormatting(
            XmlPartManagerBase partManager, 
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            ConditionalFormatCollection collection = this.Worksheet.ConditionalFormats;
            
            // Each group's HasNonX14Content is already computed by GroupConditions, and this loop
            // relies on it.
            Dictionary<string, ConditionalFormattingWrapper> groups = GroupConditions(collection);

            // A fresh list on every call, so running this pass again does not duplicate extension
            // output from an earlier run.
            _x14Wrappers = new List<ConditionX14Wrapper>();

            foreach (ConditionalFormattingWrapper wrapper in groups.Values)
            {
                // False only when every condition in the group reported X14Only. Each of them gets
                // a newly generated id and HasNonX14Content false, so the extension pass writes
                // the complete rule.
                if (wrapper.HasNonX14Content == false)
                {
                    // this group doesn't have anything besides X14 content,
                    // so we shouldn't write a ConditionalFormatting element.
                    foreach (ConditionBase condition in wrapper.Conditions)
                    {
                        // For X14 content, we will write the conditions again later
                        // using "X14SaveManager".  For this reason, we are going to 
                        // save off a wrapper for the X14 condition:

                        ConditionX14Wrapper x14Wrapper = new ConditionX14Wrapper
                        {
                            Condition = condition,
                            Id = ConditionX14Wrapper.GenerateId(),
                            HasNonX14Content = false,
                        };

                        _x14Wrappers.Add(x14Wrapper);
                    }

                    continue;
                }

                // Receives one string per region, because an output list is passed below instead
                // of a separator.
                List<String> rgList = new List<string>();

                // Relative A1 references, with contiguous regions merged, give the text used for
                // the element's range attribute.
                ConditionBase.RegionsToStringHelper(
                    this.Worksheet, 
                    wrapper.Regions,
                    CellReferenceMode.A1,
                    false, // absoluteColumnReference,
                    true, // mergeRetainedContiguousRegions,
                    rgList, // outputArray,
                    null); // singleStringSeparator

                // Opens the conditionalFormatting element. It stays open while the rules are
                // written and is closed after the loop.
                NamespaceDefinitions.SpreadsheetMLMain.WriteConditionalFormattingElement(
                    partManager, rgList, wrapper.IsPivotTable);

                // Rules are written in the group's insertion order, which is the collection order.
                // A non-null return means the condition also needs extension output.
                for (int i = 0; i < wrapper.Conditions.Count; i++)
                {
                    ConditionX14Wrapper x14Wrapper = null;

                    ConditionBase condition = wrapper.Conditions[i];
                    x14Wrapper = WriteCfRuleElement(partManager, saveManager, writer, condition);

                    if (x14Wrapper != null)
                        _x14Wrappers.Add(x14Wrapper);
                }

                // Closes the element opened by WriteConditionalFormattingElement, after all of its
                // cfRule children.
                writer.WriteEndElement(); // ConditionalFormatting
            }
        }

        /// <summary>
        /// Second pass. It writes the conditions collected in _x14Wrappers inside an ext element.
        /// Set writeExtLst when the caller has not already opened an extLst, and this method then
        /// opens and closes one itself.
        /// </summary>
        public void SaveConditionalFormattingX14(
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer,
            bool writeExtLst = false)
        {
            // Nothing was collected, or the first pass has not run, so no ext element is written
            // at all.
            if (this.HasX14Content == false)
                return;

            if (writeExtLst)
                NamespaceDefinitions.SpreadsheetMLMain.WriteExtLstElement(partManager);

            // The ext element is identified by a fixed uri attribute and namespace. Its children
            // are the conditionalFormattings container and the groups.
            NamespaceDefinitions.SpreadsheetMLMain.WriteExtElement(
                partManager,
                "{78C0D931-6437-407d-A8EE-F0AAD7539E65}",
                "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");

            NamespaceDefinitions.SpreadsheetML2009Main.WriteConditionalFormattingsElement(
                partManager);

            // Conditions are regrouped by the same region-and-pivot key as the first pass.
            // Extension-only conditions and data bars that already have a cfRule therefore share
            // one element when their regions match.
            Dictionary<string, ConditionalFormattingX14Wrapper> groups =
                GroupConditions(_x14Wrappers);

            foreach (ConditionalFormattingX14Wrapper wrapper in groups.Values)
            {
                // Namespace is not 2009/9
                NamespaceDefinitions.SpreadsheetML2009Main.WriteConditionalFormattingElement(
                    partManager, "http://schemas.microsoft.com/office/excel/2006/main", wrapper.IsPivotTable);

                // Every cfRule is written before the sqref element, and each one carries the Id
                // generated for it in the first pass.
                foreach (ConditionX14Wrapper x14Wrapper in wrapper.Conditions)
                {
                    X14Serializer.WriteCfRuleElement(
                        partManager, 
                        saveManager, 
                        writer, 
                        x14Wrapper);
                }

                // A null output list asks for one string joined by SqRefUnionOperator. For
                // example, regions A1:B2 and D4 become "A1:B2 D4".
                string sqrefParsed = ConditionBase.RegionsToStringHelper(
                    this.Worksheet, 
                    wrapper.Regions, 
                    CellReferenceMode.A1, 
                    false,
                    true,
                    null, // null to indicate we want a single output string
                    SqRefUnionOperator);

                NamespaceDefinitions.Excel2006Main.WriteSqrefElement(
                    partManager,
                    sqrefParsed);

                // The closes run in reverse order of opening: sqref, this group's
                // conditionalFormatting, then after the loop the conditionalFormattings container
                // and ext, and finally extLst when this method opened it.
                writer.WriteEndElement(); // sqref
                writer.WriteEndElement(); // CondtialFormatting
            }

            writer.WriteEndElement(); // X14::conditionalFormattingsElement
            writer.WriteEndElement(); // X14::ext
            
            if (writeExtLst)
                writer.WriteEndElement(); // extLst
        }

        /// <summary>
        /// Picks the overload for the condition's type by casting with as. Each overload writes a
        /// complete cfRule, or nothing when the condition goes to the extension only. It returns a
        /// wrapper when extension output is still needed, and null otherwise.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer,
            ConditionBase condition)
        {
            switch (condition.ConditionType)
            {
                case FormatConditionType.CellValue:
                    return WriteCfRuleElement(condition as OperatorConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.Expression:
                    return WriteCfRuleElement(condition as FormulaConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.Average:
                    return WriteCfRuleElement(condition as AverageConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.Rank:
                    return WriteCfRuleElement(condition as RankConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.TextString:
                    return WriteCfRuleElement(condition as TextOperatorConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.TimePeriod:
                    return WriteCfRuleElement(condition as DateTimeConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.DataBar:
                    return WriteCfRuleElement(condition as DataBarConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.ColorScale:
                    return WriteCfRuleElement(condition as ColorScaleConditionalFormat, partManager, saveManager, writer);
                case FormatConditionType.IconSets:
                    return WriteCfRuleElement(condition as IconSetConditionalFormat, partManager, saveManager, writer);
                // These six types have no dedicated class here, so they share the
                // ConditionalFormatBase overload, which checks the type again.
                case FormatConditionType.UniqueValues:
                case FormatConditionType.DuplicateValues:
                case FormatConditionType.Blanks:
                case FormatConditionType.NoBlanks:
                case FormatConditionType.Errors:
                case FormatConditionType.NoErrors:
                    ConditionalFormatBase cf = condition as ConditionalFormatBase;
                    return WriteCfRuleElement(cf, partManager, saveManager, writer);
                // Any other type writes nothing and returns null, so the open
                // conditionalFormatting element gets no child for it.
                default:
                    // We should never get here because X14Only conditions are taken care of by our caller
                    System.Diagnostics.Debug.Fail("cf exception");
                    break;
            }

            return null;
        }

        /// <summary>
        /// Writes a cellIs rule. A condition with X14 content writes nothing here and is returned
        /// as an extension-only wrapper with a fresh id.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            OperatorConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // OperatorConditionalFormat is CellValue

            if (condition.HasX14Content())
            {
                ConditionX14Wrapper wrapper = new ConditionX14Wrapper
                {
                    Condition = condition,
                    Id = ConditionX14Wrapper.GenerateId(),
                    HasNonX14Content = false,
                };

                return wrapper;
            }

            // Null when no dxf was registered for this condition; see GetDxfId.
            uint? dxfId = GetDxfId(condition);

            // The operator enum is converted to the schema's operator value for the operator
            // attribute.
            ST_ConditionalFormattingOperator op = EnumConverter.FromOperator(condition.Operator);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.cellIs, // CellValue,
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                op,
                null, // text,
                null, // timePeriod,
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // Both operands are turned into serializable formula text through the save manager. An
            // empty result writes no formula element, because WriteFormulaElement skips empty
            // strings.
            string op1 = saveManager.GetSerializableFormula(condition.Operand1);
            string op2 = saveManager.GetSerializableFormula(condition.Operand2);

            WriteFormulaElement(
              partManager, writer, op1);

            WriteFormulaElement(
              partManager, writer, op2);

            // Closes the cfRule opened above, after its formula children.
            writer.WriteEndElement(); // CondtialFormattingRule
            return null;            
        }

        /// <summary>
        /// Writes an expression rule with one formula. It uses the same early return to
        /// extension-only output as the cell-value overload.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            FormulaConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // FormulaConditionalFormat is Expression
            
            if (condition.HasX14Content())
            {
                ConditionX14Wrapper wrapper = new ConditionX14Wrapper
                {
                    Condition = condition,
                    Id = ConditionX14Wrapper.GenerateId(),
                    HasNonX14Content = false,
                };

                return wrapper;
            }

            uint? dxfId = GetDxfId(condition);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.expression, 
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op,
                null, // text,
                null, // timePeriod,
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // The single formula becomes the rule's only formula child, and it is skipped when its
            // serialized text is empty.
            string f1 = saveManager.GetSerializableFormula(condition.Formula);

            WriteFormulaElement(
                partManager, writer, f1);
            
            writer.WriteEndElement();
            return null;
        }

        /// <summary>
        /// Writes an aboveAverage rule. There is no X14 check, so this type is always written in
        /// the first pass, and it returns null.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            AverageConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // AverageConditionalFormat is Average

            uint? dxfId = GetDxfId(condition);

            bool? aboveAverage = null;
            int? stdDev = null;
            bool? equalAverage = null;

            // The helper fills only the attributes that differ from the defaults its own comments
            // describe. Values left null are passed through unchanged.
            FromAverageConditionalFormat(condition, out aboveAverage, out stdDev, out equalAverage);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.aboveAverage, 
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                aboveAverage, // aboveAverage
                null, // percent,
                null, // bottom,
                null, // op,
                null, // text,
                null, // timePeriod,
                null, // rank,
                stdDev, // stdDev
                equalAverage, // equalAverage
                null, // id,
                null); // pivot

            writer.WriteEndElement();

            return null;
        }

        /// <summary>
        /// Writes a top10 rule with no formula children.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            RankConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // RankConditionalFormat is TopN

            uint? dxfId = GetDxfId(condition);

            bool? percent = null;
            bool? bottom = null;

            // The rank value goes straight into the rank attribute. For example, bottom 10 percent
            // gives rank 10, percent true and bottom true.
            uint rank = (uint)condition.Rank;

            // Percent and bottom stay null unless true, so a top-N item count passes neither of
            // them.
            if(condition.IsPercent == true)
                percent = true;

            if (condition.TopBottom == FormatConditionTopBottom.Bottom)
                bottom = true;

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.top10,
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                percent, // percent,
                bottom, // bottom,
                null, // op,
                null, // text,
                null, // timePeriod,
                rank, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            writer.WriteEndElement();
            
            return null;
        }

        /// <summary>
        /// Writes one of the text rule types. Both the cfRule type and its operator come from the
        /// condition's TextOperator.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            TextOperatorConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // TextOperatorConditionalFormat is Text* types

            uint? dxfId = GetDxfId(condition);

            FormatConditionTextOperator conditionType = condition.TextOperator;

            // ConditionType and the text operator together choose the ST_CfType, because several
            // text rule kinds share this one class.
            ST_CfType type = EnumConverter.FromFormatConditionType(condition.ConditionType, conditionType);

            ST_ConditionalFormattingOperator op = EnumConverter.FromFormatConditionTextOperator(conditionType);

            // Unlike most other cases, TextOperatorConditionalFormat cannot implicitly
            // create a formula element, so we must add it now.

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                type, // ContainsText, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                op, // op
                condition.Text, // text
                null, // timePeriod,
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            #region Write Formula

            // The formula is built from the condition by the shared utility and written only when
            // that yields text.
            string formulaString = Common.ConditionalFormattingUtils.GetFormula(condition);

            if (!String.IsNullOrEmpty(formulaString))
            {
                WriteFormulaElement(
                    partManager, writer, formulaString);
            }

            #endregion // Write Formula

            writer.WriteEndElement();
            return null;
        }

        /// <summary>
        /// Writes a timePeriod rule. The period comes from DateOperator, and a formula is added
        /// when the utility can build one.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            DateTimeConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            uint? dxfId = GetDxfId(condition);

            // Converts the date operator into the schema's time period value for the timePeriod
            // attribute.
            ST_TimePeriod timePeriod = EnumConverter.FromFormatConditionTimePeriod(condition.DateOperator);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.timePeriod, // timePeriod, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op
                null, // text
                timePeriod, // timePeriod
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // The formula is written only when the utility returns non-empty text, so an empty
            // result leaves the cfRule with no formula child.
            string formulaString = Common.ConditionalFormattingUtils.GetFormula(condition);

            if (!String.IsNullOrEmpty(formulaString))
            {
                WriteFormulaElement(
                    partManager, writer, formulaString);
            }

            writer.WriteEndElement();

            return null;
        }

        /// <summary>
        /// Shared overload for the uniqueness, blank and error rule types. Its first switch repeats
        /// the dispatcher's check, so any other type returns before an element is opened.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            ConditionalFormatBase condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            FormatConditionType conditionType = condition.ConditionType;

            switch (conditionType)
            {
                case FormatConditionType.UniqueValues:
                case FormatConditionType.DuplicateValues:
                case FormatConditionType.Blanks:
                case FormatConditionType.NoBlanks:
                case FormatConditionType.Errors:
                case FormatConditionType.NoErrors:
                    break;
                default:
                    // We should never hit this, because we've eliminated X14Only conditions
                    // already.
                    System.Diagnostics.Debug.Fail("cf serialize exception");
                    // Returning here, before any write, leaves no element open for the caller to
                    // close.
                    return null;
            }

            uint? dxfId = GetDxfId(condition);

            // No text operator applies to these types, so null is passed to the conversion.
            ST_CfType type = EnumConverter.FromFormatConditionType(conditionType, null);

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                type, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op
                null, // text
                null, // timePeriod
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            #region Write Formula

            // These conditions are special in that they may add a formula element

            bool isSpecialCond = false;

            // Only the blank and error kinds get a formula. UniqueValues and DuplicateValues are
            // written as bare cfRule elements.
            switch (conditionType)
            {
                case FormatConditionType.Blanks:
                case FormatConditionType.Errors:
                case FormatConditionType.NoErrors:
                case FormatConditionType.NoBlanks:
                    isSpecialCond = true;
                    break;
            }

            if (isSpecialCond)
            {
                string formulaString = Common.ConditionalFormattingUtils.GetFormula(condition);

                if (!String.IsNullOrEmpty(formulaString))
                {
                    WriteFormulaElement(
                        partManager, writer, formulaString);
                }
            }

            #endregion // Write Formula

            writer.WriteEndElement();
            return null;
        }

        /// <summary>
        /// Writes a dataBar rule in the first pass even when it has X14 content. In that case it
        /// also embeds an extLst carrying the id, and it returns a wrapper marked HasNonX14Content
        /// true so the extension pass writes the matching rule.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            DataBarConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // DataBarConditionalFormat is DataBar type

            // Unlike most other cases, DataBarConditionalFormat cannot implicitly
            // create a formula element, so we must add it now.
            uint? dxfId = null;

            // A data bar never carries a dxfId, so null is always passed.
            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.dataBar, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op
                null, // text
                null, // timePeriod
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // The serialized formula is written only when non-empty.
            string formulaString = saveManager.GetSerializableFormula(condition.Formula);

            WriteFormulaElement(
                partManager, writer, formulaString);

            #region Data Bar

            // The fill percentages are cast to uint for the dataBar element's minLength and
            // maxLength attributes.
            uint? fillPercentMin = (uint)condition.FillPercentMin;
            uint? fillPercentMax = (uint)condition.FillPercentMax;
            bool? showValue = null;

            // Left null when values are shown, so showValue appears only when it is false.
            if (condition.ShowValue == false)
            {
                // Only set it if we don't want to show the values
                showValue = false;
            }

            // Data bar must output element
            NamespaceDefinitions.SpreadsheetMLMain.WriteDatabarElement(
                partManager,
                fillPercentMin, // minLength, 
                fillPercentMax, // maxLength,
                showValue); // showValue

            // The condition's own worksheet, not this serializer's, is passed to the value and
            // color writers.
            Worksheet worksheet = condition.Worksheet;

            // The min point comes first, then the max point, and then the color inside the dataBar
            // element.
            ConditionValueExtensions.WriteCfvoElement(
                condition.MinPoint,
                partManager,
                saveManager,
                writer,
                worksheet,
                false);

            ConditionValueExtensions.WriteCfvoElement(
                condition.MaxPoint,
                partManager,
                saveManager,
                writer,
                worksheet,
                false);

            // Goes through the local helper, which writes nothing when BarColorResolved is null.
            WriteColorElement(
                partManager, writer, worksheet, condition.BarColorResolved, "http://purl.oclc.org/ooxml/spreadsheetml/main/color");

            // Closes the dataBar element. The extLst below is then written as a sibling inside the
            // still open cfRule.
            writer.WriteEndElement();

            ConditionX14Wrapper x14Wrapper = null;

            // The id written into the extLst is the same Id the extension pass later writes on its
            // rule, which ties the two outputs together.
            if (condition.HasX14Content())
            {
                x14Wrapper = new ConditionX14Wrapper
                {
                    Condition = condition,
                    Id = ConditionX14Wrapper.GenerateId(),
                    HasNonX14Content = true,
                };

                // The cfRule extension has an expectation of the "id" being present.
                WriteExtLstElement(partManager, writer, x14Wrapper.Id);
            }

            #endregion // Data Bar

            // Closes the cfRule opened at the start of this method.
            writer.WriteEndElement();

            return x14Wrapper;
        }

        /// <summary>
        /// Writes an iconSet rule. A condition with X14 content is instead returned as an
        /// extension-only wrapper, and nothing is written for it here.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            IconSetConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // IconSetConditionalFormat is IconSet

            if (condition.HasX14Content())
            {
                ConditionX14Wrapper wrapper = new ConditionX14Wrapper
                {
                    Condition = condition,
                    Id = ConditionX14Wrapper.GenerateId(),
                    HasNonX14Content = false,
                };

                return wrapper;
            }

            uint? dxfId = null;

            // Unlike most other cases, IconSetConditionalFormat cannot implicitly
            // create a formula element, so we must add it now.

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.iconSet, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op
                null, // text
                null, // timePeriod
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // The serialized formula is written only when non-empty.
            string formulaString = saveManager.GetSerializableFormula(condition.Formula);

            WriteFormulaElement(
                partManager, writer, formulaString);

            // Converts the icon set enum into the schema's icon set type.
            ST_IconSetType iconSet = Utilities.FromFormatConditionIconSet(condition.IconSet);

            // Icon set must output element
            NamespaceDefinitions.SpreadsheetMLMain.WriteIconSetElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/iconSet",
                iconSet, // iconSet, 
                condition.IsPercentile, // percent,
                condition.IsReverseOrder, // reverse,
                condition.ShowValue, // showValue
                false); // custom

            #region Icon Criteria

            Worksheet worksheet = condition.Worksheet;

            // Even though we may know the number of icons, we don't know which
            // ones were actually written.  Simply write out as many as we have
            // criteria pieces.
            for (int i = 0; i < condition.IconCriteria.Count; i++)
            {
                IconCriterion criteria = condition.IconCriteria[i];

                // Each criterion's comparison sets the cfvo's greater-or-equal flag: true for
                // GreaterEqual and false for any other comparison.
                bool greaterEqual = (criteria.Comparison == ThresholdComparison.GreaterEqual);

                ConditionValueExtensions.WriteCfvoElement(
                    criteria.InternalConditionValue,
                    partManager,
                    saveManager,
                    writer,
                    worksheet,
                    false, // legacy
                    greaterEqual);
            }

            // Closes the iconSet element after one cfvo per criterion.
            writer.WriteEndElement(); // Document::X2006Main::iconSetElement

            #endregion // Icon Criteria

            // Closes the cfRule.
            writer.WriteEndElement();

            return null;
        }

        /// <summary>
        /// Writes a colorScale rule. All the cfvo elements come first and then the colors, in
        /// matching min, mid and max order, so a two-color scale writes 2 of each and a three-color
        /// scale writes 3.
        /// </summary>
        private ConditionX14Wrapper WriteCfRuleElement(
            ColorScaleConditionalFormat condition,
            XmlPartManagerBase partManager,
            WorkbookSaveManagerExcel2007 saveManager,
            XmlWriteManager writer)
        {
            // ColorScaleConditionalFormat is ColorScale

            if (condition.HasX14Content())
            {
                ConditionX14Wrapper wrapper = new ConditionX14Wrapper
                {
                    Condition = condition,
                    Id = ConditionX14Wrapper.GenerateId(),
                    HasNonX14Content = false,
                };

                return wrapper;
            }

            // A color scale never carries a dxfId.
            uint? dxfId = null;

            Worksheet worksheet = condition.Worksheet;

            NamespaceDefinitions.SpreadsheetMLMain.WriteCfRuleElement(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule",
                ST_CfType.colorScale, // type
                dxfId, // dxfId
                condition.Priority, // priority,
                condition.StopIfTrue, // stopIfTrue,
                null, // aboveAverage,
                null, // percent,
                null, // bottom,
                null, // op
                null, // text
                null, // timePeriod
                null, // rank,
                null, // stdDev,
                null, // equalAverage,
                null, // id,
                null); // pivot

            // The serialized formula is written only when non-empty.
            string formulaString = saveManager.GetSerializableFormula(condition.Formula);

            WriteFormulaElement(
                partManager, writer, formulaString);

            #region ColorScale

            NamespaceDefinitions.SpreadsheetMLMain.WriteColorScaleElement(
                partManager);

            ConditionValueExtensions.WriteCfvoElement(
                condition.MinimumThreshold.InternalConditionValue,
                partManager,
                saveManager,
                writer,
                worksheet,
                false);

            // The midpoint is included only for ThreeColor, and the same test guards the midpoint
            // color below, so the cfvo and color counts always match.
            if (condition.ColorScaleType == ColorScaleType.ThreeColor)
                ConditionValueExtensions.WriteCfvoElement(
                    condition.MidpointThreshold.InternalConditionValue,
                    partManager,
                    saveManager,
                    writer,
                    worksheet, 
                    false);

            ConditionValueExtensions.WriteCfvoElement(
                condition.MaximumThreshold.InternalConditionValue,
                partManager,
                saveManager,
                writer,
                worksheet,
                false);

            // These calls go straight to ColorInfoExtensions, so a null resolved color is not
            // filtered out here as it is in the local helper.
            ColorInfoExtensions.WriteColorElement(
                condition.MinimumThreshold.FormatColorResolved,
                partManager,
                writer,
                worksheet,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/color");

            if (condition.ColorScaleType == ColorScaleType.ThreeColor)
                ColorInfoExtensions.WriteColorElement(
                    condition.MidpointThreshold.FormatColorResolved,
                    partManager,
                    writer,
                    worksheet,
                    "http://purl.oclc.org/ooxml/spreadsheetml/main/color");

            ColorInfoExtensions.WriteColorElement(
                condition.MaximumThreshold.FormatColorResolved,
                partManager,
                writer,
                worksheet,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/color");

            // Closes the colorScale element before the cfRule.
            writer.WriteEndElement(); // colorScale element

            #endregion ColorScale

            writer.WriteEndElement();
            return null;
        }
        #endregion Private/Internal

        #region Helpers

        /// <summary>
        /// Writes a x:color element with a given element name.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="writer"></param>
        /// <param name="colorInfo">The <see cref="WorkbookColorInfo"/> input.</param>
        /// <param name="elementName"></param>
        public static void WriteColorElement(
            XmlPartManagerBase partManager,
            XmlWriteManager writer,
            Worksheet ws,
            WorkbookColorInfo colorInfo,
            String elementName)
        {
            // A null color writes no element, so the caller's sequence of open elements is
            // unchanged.
            if (colorInfo == null)
            {
                // Nothing to do
                return;
            }

            ColorInfoExtensions.WriteColorElement(colorInfo, partManager, writer, ws, elementName);
        }

        /// <summary>
        /// Writes a complete extLst/ext block inside the current element. The ext gets a fixed uri
        /// attribute, and an id child is added when one is given. Every element opened here is also
        /// closed here.
        /// </summary>
        private void WriteExtLstElement(
            XmlPartManagerBase partManager,
            XmlWriteManager writer,
            string id)
        {
            NamespaceDefinitions.SpreadsheetMLMain.WriteExtLstElement(partManager);

            NamespaceDefinitions.SpreadsheetMLMain.WriteExtElement(
                partManager,
                "{B025F937-C7B1-47D3-B67F-A62EFF666E3E}",
                "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");

            // An empty or null id leaves the ext element without an id child.
            if (String.IsNullOrEmpty(id) == false)
            {
                NamespaceDefinitions.SpreadsheetML2009Main.WriteIdElement(partManager, id);
                writer.WriteEndElement();
            }

            writer.WriteEndElement(); // ext
            writer.WriteEndElement(); // extLst
        }

        /// <summary>
        /// Writes a formula element in the main namespace and closes it. Empty or null text writes
        /// nothing, which lets callers pass optional operands without checking them.
        /// </summary>
        public static void WriteFormulaElement(
            XmlPartManagerBase partManager,
            XmlWriteManager writer,
            string formula)
        {
            if (string.IsNullOrEmpty(formula))
                return;

            NamespaceDefinitions.SpreadsheetMLMain.WriteFormulaElement(
                partManager,
                formula);

            writer.WriteEndElement();
        }

        /// <summary>
        /// Groups conditions by a key made from their A1 region text and pivot flag. Each group
        /// takes its Regions from its first condition and keeps conditions in collection order. It
        /// then marks whether each group has anything besides X14Only content.
        /// </summary>
        private static Dictionary<string, ConditionalFormattingWrapper> GroupConditions(ConditionalFormatCollection collection)
        {
            // Sized by condition count, which is the largest possible number of groups.
            Dictionary<string, ConditionalFormattingWrapper> dic = new Dictionary<string, ConditionalFormattingWrapper>(collection.Count);

            ConditionalFormattingWrapper wrapper = null;

            #region Initial grouping

            foreach (ConditionBase condition in collection)
            {
                string reg = condition.RegionsToString(CellReferenceMode.A1);
                string key = ConditionalFormattingWrapperBase.MakeKey(reg, condition.IsPivotTable);

                if (!dic.TryGetValue(key, out wrapper))
                {
                    // The wrapper takes the first condition's Regions. Later conditions join only
                    // because their region text matches.
                    wrapper = new ConditionalFormattingWrapper(condition.Regions);
                    wrapper.IsPivotTable = condition.IsPivotTable;
                    dic.Add(key, wrapper);
                }

                wrapper.Conditions.Add(condition);
            }

            #endregion // Initial grouping

            #region Determine Mix

            // A group is marked true as soon as one condition is not X14Only. For example, an
            // X14Only condition plus a cellIs rule gives true, while two X14Only conditions give
            // false.
            foreach (ConditionalFormattingWrapper work in dic.Values)
            {
                bool isOnly2006 = false;

                foreach (ConditionBase condition in work.Conditions)
                {
                    X14Serialization serType = condition.X14SerializationType();

                    if (serType != X14Serialization.X14Only)
                    {
                        isOnly2006 = true;
                        break;
                    }
                }

                work.HasNonX14Content = isOnly2006;
            }

            #endregion // Determine Mix

            return dic;
        }

        /// <summary>
        /// Same key scheme as the first overload, applied to the collected extension wrappers. No
        /// mix flag is computed here.
        /// </summary>
        private static Dictionary<string, ConditionalFormattingX14Wrapper>
            GroupConditions(IList<ConditionX14Wrapper> x14List)
        {
            Dictionary<string, ConditionalFormattingX14Wrapper> dic =
                new Dictionary<string, ConditionalFormattingX14Wrapper>(x14List.Count);

            ConditionalFormattingX14Wrapper wrapper = null;

            foreach(ConditionX14Wrapper x14Wrapper in x14List)
            {
                ConditionBase condition = x14Wrapper.Condition;

                string reg = condition.RegionsToString(CellReferenceMode.A1);
                string key = ConditionalFormattingWrapperBase.MakeKey(reg, condition.IsPivotTable);

                if (!dic.TryGetValue(key, out wrapper))
                {
                    wrapper = new ConditionalFormattingX14Wrapper(condition.Regions);
                    wrapper.IsPivotTable = condition.IsPivotTable;
                    dic.Add(key, wrapper);
                }

                wrapper.Conditions.Add(x14Wrapper);
            }

            return dic;
        }

        /// <summary>
        /// Returns the registered dxf id. It returns null when InitializeDxfs has not run, when the
        /// condition has no CellFormatData, or when the condition was not in the collection passed
        /// to InitializeDxfs.
        /// </summary>
        private uint? GetDxfId(ConditionalFormatBase condition)
        {
            if (_dxfIds == null)
                return null;

            if (condition.CellFormatData == null)
                return null;

            uint id = 0;

            if (_dxfIds.TryGetValue(condition, out id))
                return id;

            return null;
        }

        /// <summary>
        /// Maps AboveBelow to the three optional attributes. For example, EqualBelowAverage gives
        /// aboveAverage false, equalAverage true and stdDev null. BelowStandardDeviation gives
        /// aboveAverage false and stdDev set to NumericStandardDeviation. Values outside the six
        /// listed leave all three null.
        /// </summary>
        private static void FromAverageConditionalFormat(
            AverageConditionalFormat condition,
            out bool? aboveAverage,
            out int? stdDev,
            out bool? equalAverage)
        {
            aboveAverage = null;
            stdDev = null;
            equalAverage = null;

            FormatConditionAboveBelow above = condition.AboveBelow;

            switch (above)
            {
                case FormatConditionAboveBelow.AboveAverage:
                case FormatConditionAboveBelow.EqualAboveAverage:
                case FormatConditionAboveBelow.AboveStandardDeviation:
                    // These are omitted if true

                    if (above == FormatConditionAboveBelow.EqualAboveAverage)
                        equalAverage = true;
                    break;
                case FormatConditionAboveBelow.BelowAverage:
                case FormatConditionAboveBelow.EqualBelowAverage:
                case FormatConditionAboveBelow.BelowStandardDeviation:
                    // Only if false do we have to write anything.
                    aboveAverage = false;

                    if (above == FormatConditionAboveBelow.EqualBelowAverage)
                        equalAverage = true;
                    break;
            }

            // Independent of the first switch. Only the two standard-deviation kinds set stdDev,
            // whichever direction they have.
            switch (above)
            {
                case FormatConditionAboveBelow.AboveStandardDeviation:
                case FormatConditionAboveBelow.BelowStandardDeviation:
                    stdDev = condition.NumericStandardDeviation;
                    break;
            }
        }

        /// <summary>
        /// Converts a <see cref="Double"/> to an invariant <see cref="String"/>; a value that is not a number is written as "0".
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static string DoubleToStringInvariant(double value)
        {
            // NaN is written as zero.
            if (double.IsNaN(value))
            {
                value = default(double);
            }

            // The invariant culture keeps '.' as the decimal separator. For example, 1.5 becomes
            // "1.5" whatever the thread's culture is.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Serializes the formula through the save manager and then writes it as an f element.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, Formula formula)
        {
            string serializableFormula = saveManager.GetSerializableFormula(formula);
            WriteFElement(partManager, writer, serializableFormula);
        }

        /// <summary>
        /// Writes a number as an f element. NaN is written as "0", as DoubleToStringInvariant does.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, XmlWriteManager writer, double value)
        {
            string serializableFormula = DoubleToStringInvariant(value);
            WriteFElement(partManager, writer, serializableFormula);
        }

        /// <summary>
        /// Writes an f element in the Excel 2006 namespace, unlike WriteFormulaElement, which uses
        /// the main namespace. Empty text writes nothing.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager, XmlWriteManager writer, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            NamespaceDefinitions.Excel2006Main.WriteFElement(
                partManager,
                value);

            writer.WriteEndElement();
        }
        #endregion // Helpers

        #endregion // Methods

        #region Properties

        #region Public

        /// <summary>
        /// Set only by the constructor, and used for region strings in both save passes.
        /// </summary>
        public Worksheet Worksheet { get; private set; }

        /// <summary>
        /// False until SaveConditionalFormatting has run, and also when that pass collected no
        /// extension wrappers.
        /// </summary>
        public bool HasX14Content
        {
            get
            {
                return (_x14Wrappers != null && _x14Wrappers.Count > 0);
            }
        }
        #endregion Public
        #endregion Properties

        /// <summary>
        /// Joins regions into the single sqref string in the extension pass.
        /// </summary>
        private const char SqRefUnionOperator = ' ';
    }
}
