using Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Documents.Excel.ConditionalFormatting;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Encapsulates the conditionalFormatting element information.
    /// </summary>
    internal class ConditionalFormatInfo
    {
        /// <summary>
        /// Created on first access through ExtLstPending.
        /// </summary>
        private Dictionary<string, CfRuleInfo> _extLstPending;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalFormatInfo"/> class.
        /// </summary>
        /// <param name="ws">The ws.</param>
        /// <param name="loadManager">The load manager.</param>
        public ConditionalFormatInfo(Excel.Worksheet ws, WorkbookLoadManagerExcel2007 loadManager)
        {
            // Reset runs before Worksheet is set; it only touches Regions and CurrentRule, so the
            // order is harmless.
            Reset();
            this.Worksheet = ws;
            this.LoadManager = loadManager;
            this.Rules = new List<CfRuleInfo>();
        }

        /// <summary>
        /// Gets the extLst pending.
        /// </summary>
        /// <value>The extLst pending.</value>
        public IDictionary<string, CfRuleInfo> ExtLstPending
        {
            get
            {
                if (_extLstPending == null)
                {
                    _extLstPending = new Dictionary<string, CfRuleInfo>();
                }
                return _extLstPending;
            }
        }

        /// <summary>
        /// Gets the load manager.
        /// </summary>
        /// <value>The load manager.</value>
        public WorkbookLoadManagerExcel2007 LoadManager { get; private set; }

        /// <summary>
        /// Gets the worksheet.
        /// </summary>
        /// <value>The worksheet.</value>
        public Excel.Worksheet Worksheet { get; private set; }

        /// <summary>
        /// Gets the <see cref="CellReferenceMode"/>.
        /// </summary>
        /// <value>The cell reference mode.</value>
        public Excel.CellReferenceMode CellReferenceMode
        {
            get
            {
                return this.Worksheet.CellReferenceMode;
            }
        }

        /// <summary>
        /// Resets the instance for a new conditionalFormatting element.
        /// </summary>
        public void Reset()
        {
            this.Regions = new List<WorksheetRegion>();
            this.CurrentRule = null;
        }

        /// <summary>
        /// Commits the current configuration.
        /// </summary>
        public void Commit()
        {
            // Turns each rule into a condition in document order, sorts them by resolved priority,
            // and then hands the whole set to the worksheet at once.
            var conditions = new List<ConditionSortContext>(this.Rules.Count);
            foreach (CfRuleInfo rule in this.Rules)
            {
                ConditionBase condition = ConditionFactory_XLSX.Create(this, rule);
                conditions.Add(new ConditionSortContext()
                {
                    Priority = rule.PriorityResolved,
                    Condition = condition
                });
            }

            // Sorts in ascending priority, so a rule with priority 1 comes before one with
            // priority 2. A rule with no priority on either schema resolves to 0 and sorts first.
            Core.Utilities.SortMergeGeneric<ConditionSortContext>(conditions, new ConditionSortContextComparer());
            var toAdd = ConditionSortContextComparer.ToList(conditions);


            this.Worksheet.ConditionalFormats.InitializeFrom(toAdd);
            // Reset clears only Regions and CurrentRule; Rules and TempRules are not cleared here.
            Reset();
        }

        /// <summary>
        /// Gets the regions.
        /// </summary>
        /// <value>The regions.</value>
        public List<WorksheetRegion> Regions { get; private set; }

        /// <summary>
        /// Gets or sets the current rule.
        /// </summary>
        /// <value>The current rule.</value>
        public CfRuleInfo CurrentRule { get; set; }

        /// <summary>
        /// Gets the rules.
        /// </summary>
        /// <value>The rules.</value>
        public List<CfRuleInfo> Rules { get; private set; }

        /// <summary>
        /// Gets a snapshot of the rule being processed.
        /// </summary>
        /// <value>The temporary rules.</value>
        public List<CfRuleInfo> TempRules
        {
            get
            {
                if (_tempRules == null)
                {
                    _tempRules = new List<CfRuleInfo>();
                }
                return _tempRules;
            }
        }

        /// <summary>
        /// Gets or sets the flag representing the fact that the containing ConditionalFormat is for pivot table or not.
        /// </summary>
        public bool IsPivotTable { get; set; }

        private List<CfRuleInfo> _tempRules;

        #region Serialization

        /// <summary>
        /// Asserts the specified instance.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns><c>true</c> if the instance is valid.</returns>
        public static Boolean Assert(ConditionalFormatInfo instance)
        {
            if (instance == null)
            {
                return false;
            }

            return true;
        }

        public static void PopulateRegions(ConditionalFormatInfo cfi, List<String> sqRefs)
        {
            // Clears the existing list in place, which is why rules copy it in SetRegions instead
            // of keeping a reference.
            cfi.Regions.Clear();
            Excel.Worksheet ws = cfi.Worksheet;
            foreach (var sqRef in sqRefs)
            {
                // Null or empty sqref entries are skipped, so the list ("A1:B2", "") yields one
                // region.
                if (!String.IsNullOrEmpty(sqRef))
                {
                    // Always parses in A1 mode, whatever the worksheet's CellReferenceMode is.
                    WorksheetRegion wr = ws.GetRegion(sqRef, CellReferenceMode.A1);
                    cfi.Regions.Add(wr);
                }
            }

            // Rules that were read before the sqref was known receive their own copy of the new
            // regions.
            if (cfi.TempRules.Count > 0)
            {
                foreach (CfRuleInfo cfri in cfi.TempRules)
                {
                    cfri.SetRegions(cfi);
                }
            }
        }

        #endregion
    }
}
