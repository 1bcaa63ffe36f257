using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Excel.ConditionalFormatting;

using Infragistics.Documents.Excel;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Encapsulates the conditional formatting rule. 
    /// </summary>
    internal class CfRuleInfo
    {
        /// <summary>
        /// Defines the default stop if true property value.
        /// </summary>
        public const bool DefaultStopIfTrueValue = false;

        /// <summary>
        /// Defines the default priority value.
        /// </summary>
        public const int DefaultPriorityValue = 0;

        /// <summary>
        /// Created on first access through Resolved, so the getter never returns null.
        /// </summary>
        private ResolvedValues _resolved;

        private List<string> _formulas;
        private List<CfvoWrapper> _values;
        private List<ColorInfo> _colors;
        private IconSetWrapper _iconSet;
        private DatabarWrapper _dataBar;

        /// <summary>
        /// Gets or sets the flag representing the fact that the parser is parsing a ColorScale cfvo element
        /// with a gte attribute (x14).
        /// </summary>
        public bool IsParsingCfvoX14 { get; set; }

        /// <summary>
        /// Gets or sets the current <see cref="DxfInfo"/> for the instance.
        /// </summary>
        public DxfInfo CurrentDxf { get; set; }

        /// <summary>
        /// Gets the flag representing the fact that the rule is from x14 schema or not.
        /// </summary>
        public bool IsX14 { get; set; }

        /// <summary>
        /// Gets the regions.
        /// </summary>
        /// <value>
        /// The regions.
        /// </value>
        public List<WorksheetRegion> Regions { get; private set; }

        /// <summary>
        /// Sets the regions.
        /// </summary>
        /// <param name="cfi">The conditionalFormatInfo.</param>
        public void SetRegions(ConditionalFormatInfo cfi)
        {
            // Copies the list because PopulateRegions clears the info's list in place; sharing it
            // would empty this rule's regions too.
            this.Regions = new List<WorksheetRegion>(cfi.Regions);
        }

        /// <summary>
        /// Gets or sets the flag representing the fact that the containing ConditionalFormat is for pivot table or not.
        /// </summary>
        public bool IsPivotTable { get; set; }

        /// <summary>
        /// Gets the x14 rule.
        /// </summary>
        /// <value>
        /// The x14 rule.
        /// </value>
        public CfRuleInfo X14Rule { get; private set; }

        /// <summary>
        /// Sets the x14 rule.
        /// </summary>
        /// <param name="rule">The rule.</param>
        public void SetX14Rule(CfRuleInfo rule)
        {
            this.X14Rule = rule;
            // The x14 rule shares this rule's list instance rather than a copy. Call SetRegions
            // first, or the x14 rule receives null or stale regions.
            this.X14Rule.Regions = this.Regions;
        }

        /// <summary>
        /// Gets the information resolved from the rule.
        /// </summary>
        /// <value>The resolved.</value>
        public ResolvedValues Resolved
        {
            get
            {
                if (_resolved == null)
                {
                    _resolved = new ResolvedValues();
                }
                return _resolved;
            }
        }

        /// <summary>
        /// The x14 priority wins over this rule's own, and a missing priority on both falls back to
        /// 0. Example: strict priority 3 with x14 priority 1 resolves to 1.
        /// </summary>
        public Int32 PriorityResolved
        {
            get
            {
                if (this.X14Rule != null)
                {
                    if (this.X14Rule.Priority != null)
                    {
                        return this.X14Rule.Priority.Value;
                    }
                }
                if (this.Priority != null)
                {
                    return this.Priority.Value;
                }
                else
                {
                    return DefaultPriorityValue;
                }
            }
        }

        /// <summary>
        /// Same precedence as PriorityResolved: x14 value first, then this rule's value, then
        /// false.
        /// </summary>
        public bool StopIfTrueResolved
        {
            get
            {
                if (this.X14Rule != null)
                {
                    if (this.X14Rule.StopIfTrue != null)
                    {
                        return this.X14Rule.StopIfTrue.Value;
                    }
                }
                if (this.StopIfTrue != null)
                {
                    return this.StopIfTrue.Value;
                }
                else
                {
                    return DefaultStopIfTrueValue;
                }
            }
        }

        public ST_CfType? Type { get; set; }
        public UInt32? DxfId { get; set; }
        public Int32? Priority { get; set; }
        public Boolean? StopIfTrue { get; set; }
        public Boolean AboveAverage { get; set; }
        public Boolean Percent { get; set; }
        public Boolean Bottom { get; set; }
        public ST_ConditionalFormattingOperator? Operator { get; set; }
        public String Text { get; set; }
        public ST_TimePeriod? TimePeriod { get; set; }
        public UInt32? Rank { get; set; }
        public Int32? StdDev { get; set; }
        public Boolean EqualAverage { get; set; }
        public String Id { get; set; }
        public IconSetWrapper IconSet
        {
            get
            {
                if (_iconSet == null)
                {
                    _iconSet = new IconSetWrapper();
                }
                return _iconSet;
            }
        }
        public DatabarWrapper DataBar
        {
            get
            {
                if (_dataBar == null)
                {
                    _dataBar = new DatabarWrapper();
                }
                return _dataBar;
            }
        }
        public List<String> Formulas
        {
            get
            {
                if (_formulas == null)
                {
                    _formulas = new List<String>(3);
                }
                return _formulas;
            }
        }
        public List<CfvoWrapper> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new List<CfvoWrapper>();
                }
                return _values;
            }
        }
        public List<ColorInfo> Colors
        {
            get
            {
                if (_colors == null)
                {
                    _colors = new List<ColorInfo>();
                }
                return _colors;
            }
        }

        /// <summary>
        /// Gets or sets the ext LST id.
        /// </summary>
        /// <value>The ext LST id.</value>
        public String ExtLstId { get; set; }

        #region Serialization

        public static CfRuleInfo FromElement2009(ConditionalFormatInfo cfi, XmlPartManagerBase partManager)
        {                                 
            // Passing isX14 true skips SetRegions, so these rules get their regions later through
            // SetX14Rule or PopulateRegions.
            return CfRuleInfo.FromElement(partManager, cfi, true, "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/cfRule");
        }

        public static CfRuleInfo FromElement(XmlPartManagerBase partManager, ConditionalFormatInfo cfi, bool isX14 = false, string strictElementName = "http://purl.oclc.org/ooxml/spreadsheetml/main/cfRule")
        {
            ST_CfType? type;
            UInt32? dxfId;
            Int32? priority;
            Boolean? stopIfTrue;
            Boolean aboveAverage, percent, bottom;
            ST_ConditionalFormattingOperator? formattingOperator;
            String text;
            ST_TimePeriod? timePeriod;
            UInt32? rank;
            Int32? stdDev;
            Boolean equalAverage;
            String id;
            Boolean? activePresent;

            SpreadsheetMLMain.ReadCfRuleElement(partManager, strictElementName,
                out type,
                out dxfId,
                out priority,
                out stopIfTrue,
                out aboveAverage,
                out percent,
                out bottom,
                out formattingOperator,
                out text,
                out timePeriod,
                out rank,
                out stdDev,
                out equalAverage,
                out id,
                out activePresent);

            CfRuleInfo cfri = new CfRuleInfo()
            {
                AboveAverage = aboveAverage,
                Bottom = bottom,
                DxfId = dxfId,
                EqualAverage = equalAverage,
                Operator = formattingOperator,
                Percent = percent,
                Priority = priority,
                Rank = rank,
                StdDev = stdDev,
                StopIfTrue = stopIfTrue,
                Text = text,
                TimePeriod = timePeriod,
                Type = type,
                Id = id
            };

            // resolve enough info about the rule type and operator so that we can create a concrete format condition for the manager initialization

            FormatConditionType conditionType = cfri.Type.HasValue ? EnumConverter.ToFormatConditionType(cfri.Type.Value) : FormatConditionType.CellValue;
            // A rule with no type attribute is treated as a cell value condition.
            cfri.Resolved.ConditionType = conditionType;

            FormatConditionOperator? opResolved;
            opResolved = null;
            FormatConditionTextOperator? textOpResolved;
            textOpResolved = null;

            if (cfri.Operator != null)
            {
                EnumConverter.ToOperator(cfri.Operator.Value, out opResolved, out textOpResolved);
            }
            else
            {
                // With no operator attribute, the value operator defaults to Equal and the text
                // operator stays null.
                opResolved = FormatConditionOperator.Equal;
            }

            // Only CellValue and TextString receive a resolved operator; every other condition
            // type leaves both Resolved operators null.
            switch (conditionType)
            {
                case FormatConditionType.CellValue:
                    cfri.Resolved.Operator = opResolved.Value;
                    break;
                case FormatConditionType.TextString:
                    // A text rule whose operator did not map to a text operator falls back to
                    // Contains.
                    cfri.Resolved.TextOperator = textOpResolved ?? FormatConditionTextOperator.Contains;
                    break;
            }

            cfri.IsPivotTable = cfi.IsPivotTable;
            cfri.IsX14 = isX14;
            // x14 rules are read before their sqref, so their regions are assigned afterwards.
            if (!isX14)
            {
                cfri.SetRegions(cfi);
            }

            return cfri;
        }

        /// <summary>
        /// Asserts the specified instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns><c>true</c> if the instance is valid.</returns>
        public static Boolean Assert(CfRuleInfo instance)
        {
            if (instance == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Asserts the color value parity within the specified <see cref="CfRuleInfo"/>.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns><c>true</c> if there is a color for each value.</returns>
        public static Boolean AssertColorValueParity(CfRuleInfo instance)
        {
            // A null instance fails the check instead of throwing.
            if (!Assert(instance))
            {
                return false;
            }

            // Each cfvo needs a matching color. Example: three values with two colors returns
            // false.
            if (instance.Colors.Count != instance.Values.Count)
            {
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Holds the type and operators derived at read time, so a concrete condition can be
        /// created before the rest of the rule is parsed.
        /// </summary>
        internal class ResolvedValues
        {
            public FormatConditionType ConditionType
            {
                get;
                set;
            }
            public FormatConditionOperator? Operator
            {
                get;
                set;
            }
            public FormatConditionTextOperator? TextOperator
            {
                get;
                set;
            }
        }

    }
}
