using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// A helper data structure used to accumulate data needed for GetFormulaString method. 
    /// </summary>
    internal class GetFormulaStringInfo
    {
        /// <summary>
        /// A map of external references used by formula. Used to make an indexed array of references for serialization/deserialization.
        /// </summary>
        public readonly Dictionary<WorkbookReferenceBase, int> ExternalReferences;

        /// <summary>
        /// Used when serializing a workbook that has WorkbookReferenceTargetPreserved workbook references that need to be converted to ExternalReference
        /// </summary>
        public readonly bool IsSerializing;

        /// <summary>
        /// A helper method that creates a new instance of GetFormulaStringInfo with default settings.
        /// </summary>
        /// <param name="externalReferences">An instance of Dictionary with external references.</param>
        /// <param name="isSerializing">Is the file being serialized at the moment.</param>
        public GetFormulaStringInfo(Dictionary<WorkbookReferenceBase, int> externalReferences, bool isSerializing)
        {
            // The dictionary is stored by reference, so changes made through it are visible to the
            // caller. It may be null, as in Default, so readers must check it before use.
            this.ExternalReferences = externalReferences;
            this.IsSerializing = isSerializing;
        }

        /// <summary>
        /// Created so we minimalize GetFormulaStringInfo object creation/destruction and any subsequent GC activity. 
        /// Can be used when there is no need to track external references or treat external workbooks as a special case (such as while serializing).
        /// </summary>
        public static GetFormulaStringInfo Default = new GetFormulaStringInfo(null!, false);
    }
}
