using Infragistics.Documents.Excel.FormulaUtilities;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// Represents the OLE-link workbook reference
    /// </summary>
    internal class OleLinkWorkbookReference : WorkbookReferenceBase
    {
        #region Member variables
        /// <summary>
        /// Created once in the constructor and handed out directly by Items, so callers add items
        /// to this list in place.
        /// </summary>
        private readonly List<OleItem> _items;
        private readonly Uri _objectLink;
        private readonly string _progId;
        #endregion // Member variables

        #region Constructor
        /// <summary>
        /// Creates a new instance of the <see cref="OleLinkWorkbookReference"/> class
        /// </summary>
        /// <param name="progId">The programmatic identifier of the linked object.</param>
        /// <param name="objectLink">The object link.</param>
        /// <param name="targetWorkbook"><see cref="Workbook"/> which defines this external workbook reference. May be null.</param>
        public OleLinkWorkbookReference(string progId, Uri objectLink, Workbook targetWorkbook)
            : base(targetWorkbook)
        {
            _items = new List<OleItem>();
            _progId = progId;
            _objectLink = objectLink;
        }
        #endregion // Constructor

        #region Base overrides

        #region CreateNamedReference
        /// <summary>
        /// Each call builds a new named reference bound to this link, with no caching.
        /// </summary>
        public override NamedReferenceBase CreateNamedReference(string name, object scope, bool validateName)
        {
            OleLinkNamedReference reference = new OleLinkNamedReference(this, scope);
            reference.SetNameInternal(name, validateName);
            return reference;
        }
        #endregion CreateNamedReference

        #region CreateWorksheetReference
        /// <summary>
        /// The index is ignored: every worksheet reference points at the link as a whole.
        /// </summary>
        public override WorksheetReferenceSingle CreateWorksheetReference(int worksheetIndex)
        {
            return new WorksheetReferenceToWorkbook(this);
        }
        #endregion CreateWorksheetReference

        #region Disconnect
        /// <summary>
        /// Passes the quoted "progId|link" text from FileName, so the disconnected reference keeps
        /// the same text.
        /// </summary>
        internal override WorkbookReferenceUnconnected Disconnect()
        {
            return new WorkbookReferenceUnconnected(this.FileName, true);
        }
        #endregion Disconnect

        #region GetWorksheetName
        /// <summary>
        /// -1 gives the error text, -2 gives null, and any other index is written as its number.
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
        #endregion GetWorksheetName

        #region GetWorksheetReference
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
        #endregion GetWorksheetReference

        #region GetWorksheetReferenceString
        /// <summary>
        /// Both sheet indexes are ignored. The prefix is the resolved file name plus "!".
        /// </summary>
        public override string GetWorksheetReferenceString(int firstWorksheetIndex, int lastWorksheetIndex, GetFormulaStringInfo getFormulaStringInfo, bool forceIncludeScopeName)
        {
            bool retIsFullyResolved;
            string resolvedFileName = this.GetResolvedFileName(getFormulaStringInfo, out retIsFullyResolved);
            return resolvedFileName + "!";
        }
        #endregion GetWorksheetReferenceString
        #endregion Base overrides

        #region Public properties and methods

        #region FileName
        /// <summary>
        /// Gets the file path from the workbook reference
        /// </summary>
        public override string FileName
        {
            get
            {
                // Uses the same quoting rule as the DDE service and topic. Quotes are added only
                // when a part needs them, and inner quotes are doubled.
                string progID = _progId;
                // If the sheet name characters are not in the allowed sheet name char set, we have to quote it when serializing.
                if (FormulaParser.ShouldWorksheetNameBeQuoted(progID))
                {
                    // We must escape out the quote chars by adding an extra one
                    progID = string.Format("'{0}'", progID.Replace("'", "''"));
                }

                // If the sheet name characters are not in the allowed sheet name char set, we have to quote it when serializing.
                string link = _objectLink.OriginalString;
                if (FormulaParser.ShouldWorksheetNameBeQuoted(link))
                {
                    // We must escape out the quote chars by adding an extra one
                    link = string.Format("'{0}'", link.Replace("'", "''"));
                }

                // A progId p and a link a'b, where only the link needs quoting, give p|'a''b'.
                return string.Format("{0}|{1}", progID, link);
            }
        }
        #endregion FileName

        #region IsExternal
        /// <summary>
        /// Returns true is this is an external reference
        /// </summary>
        public override bool IsExternal
        {
            get { return true; }
        }
        #endregion IsExternal

        #region Items
        /// <summary>
        /// Returns the collection of OLE items that are part of this external reference
        /// </summary>
        public List<OleItem> Items
        {
            get
            {
                return _items;
            }
        }
        #endregion Items

        #region NamedReferenceFormulaType
        /// <summary>
        /// Returns the formula type used when serializing named references
        /// for this external workbook reference
        /// </summary>
        protected override FormulaType NamedReferenceFormulaType
        {
            get { return FormulaType.ExternalNamedReferenceFormula; }
        }
        #endregion NamedReferenceFormulaType

        #region ObjectLink
        public Uri ObjectLink
        {
            get { return _objectLink; }
        }
        #endregion ObjectLink

        #region ProgId
        public string ProgId
        {
            get { return _progId; }
        }
        #endregion ProgId

        #endregion Public properties and methods
    }
}
