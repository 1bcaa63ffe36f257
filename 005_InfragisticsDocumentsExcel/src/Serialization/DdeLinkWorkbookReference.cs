using Infragistics.Documents.Excel.FormulaUtilities;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// Represents the DDE-link workbook reference
    /// </summary>
    internal class DdeLinkWorkbookReference : WorkbookReferenceBase
    {
        #region Member Variables
        /// <summary>
        /// Created once in the constructor and handed out directly by Items, so callers add items
        /// to this list in place.
        /// </summary>
        private readonly List<DdeItem> _items;
        private readonly string _service;
        private readonly string _topic;
        #endregion Member Variables

        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="DdeLinkWorkbookReference"/> class
        /// </summary>
        /// <param name="service">Service name.</param>
        /// <param name="topic">Topic name.</param>
        /// <param name="targetWorkbook"><see cref="Workbook"/> which defines this external workbook reference. May be null.</param>
        public DdeLinkWorkbookReference(string service, string topic, Workbook targetWorkbook)
            : base(targetWorkbook)
        {
            _items = new List<DdeItem>();
            _service = service;
            _topic = topic;
        }
        #endregion Constructor

        #region Base Overrides
        /// <summary>
        /// Each call builds a new named reference bound to this link. Nothing is cached, so two
        /// calls with the same name give two distinct objects.
        /// </summary>
        public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
        {
            DdeLinkNamedReference reference = new DdeLinkNamedReference(this, scope);
            reference.SetNameInternal(name, validateName);
            return reference;
        }

        /// <summary>
        /// The index is ignored: every worksheet reference points at the link as a whole.
        /// </summary>
        public override WorksheetReferenceSingle CreateWorksheetReference(int worksheetIndex)
        {
            return new WorksheetReferenceToWorkbook(this);
        }

        /// <summary>
        /// Passes the quoted "service|topic" text from FileName, so the disconnected reference
        /// keeps the same text.
        /// </summary>
        internal override WorkbookReferenceUnconnected Disconnect()
        {
            return new WorkbookReferenceUnconnected(this.FileName, true);
        }

        /// <summary>
        /// Sheet indexes carry no sheet name for a DDE link. -1 gives the error text, -2 gives
        /// null, and any other index is written as its number, e.g. 3 becomes "3".
        /// </summary>
        public override string GetWorksheetName(int worksheetIndex)
        {
            if (worksheetIndex == -1)
            {
                return "#REF!"; // No point in serializing a proper worksheet name
            }

            if (worksheetIndex == -2)
            {
                return null; // This shouldn't be called in current code
            }

            return worksheetIndex.ToString();
        }

        /// <summary>
        /// The name is ignored and the lookup always goes through index -2, which GetWorksheetName
        /// maps to null.
        /// </summary>
        public override WorksheetReferenceSingle GetWorksheetReference(string worksheetName)
        {
            // We are not supposed to calculate this
            // But if needed, we can change this to return actual worksheet
            // referneces of external workbook that is targeting this external workbook reference object.
            return GetWorksheetReference(-2);
        }

        /// <summary>
        /// Both sheet indexes are ignored, so every sheet range gets the same prefix. For a
        /// resolved name svc|topic the result is "svc|topic!". Whether the name fully resolved is
        /// not used.
        /// </summary>
        public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
        {
            bool retIsFullyResolved;
            string resolvedFileName = this.GetResolvedFileName(getFormulaStringInfo, out retIsFullyResolved);
            return resolvedFileName + "!";
        } 
        #endregion // Base Overrides

        #region Public Members
        /// <summary>
        /// Gets the file path from the workbook reference
        /// </summary>
        public override string FileName => GetFileName(_service, _topic);

        /// <summary>
        /// Each part is wrapped in single quotes only when it needs quoting, with any inner quote
        /// doubled. A service a'b and a topic t, where only the service needs quoting, give
        /// 'a''b'|t.
        /// </summary>
        internal static string GetFileName(string service, string topic)
        {
            // If the sheet name characters are not in the allowed sheet name char set, we have to quote it when serializing.
            if (FormulaParser.ShouldWorksheetNameBeQuoted(service))
            {
                // We must escape out the quote chars by adding an extra one
                service = string.Format("'{0}'", service.Replace("'", "''"));
            }

            // If the sheet name characters are not in the allowed sheet name char set, we have to quote it when serializing.
            if (FormulaParser.ShouldWorksheetNameBeQuoted(topic))
            {
                // We must escape out the quote chars by adding an extra one
                topic = string.Format("'{0}'", topic.Replace("'", "''"));
            }

            return $"{service}|{topic}";
        }

        /// <summary>
        /// Returns true is this is an external reference
        /// </summary>
        public override bool IsExternal => true;

        /// <summary>
        /// Returns the collection of DDE items that are part of this external reference
        /// </summary>
        public List<DdeItem> Items => _items;

        /// <summary>
        /// Returns the formula type used when serializing named references
        /// for this external workbook reference
        /// </summary>
        protected override FormulaType NamedReferenceFormulaType => FormulaType.ExternalNamedReferenceFormula;     

        /// <summary>
        /// Returns the service name
        /// </summary>
        public string Service => _service;

        /// <summary>
        /// Returns the topic name
        /// </summary>
        public string Topic => _topic;
        #endregion Public Members
    }
}
