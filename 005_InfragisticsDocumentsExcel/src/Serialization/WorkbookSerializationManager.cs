/*
 * Abstract base that keeps the workbook being processed and its file path. It also keeps lists of
 * Dxf formats, fonts, workbook references and worksheet references that serialization steps share.
 * Each list is created empty in the constructor and exposed only through a getter, so callers fill
 * the same instances in place. Disposal follows the standard pattern: the finalizer calls
 * Dispose(false), the explicit IDisposable.Dispose calls Dispose(true), and subclasses override
 * the empty Dispose(bool).
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel.Serialization
{
    internal abstract class WorkbookSerializationManager : IDisposable
    {
        private readonly List<WorksheetCellFormatData> _dxfs;
        private readonly string _filePath;
        private readonly List<WorkbookFontData> _fonts;
        private readonly Workbook _workbook;
        private readonly List<WorkbookReferenceBase> _workbookReferences;
        private readonly List<WorksheetReference> _worksheetReferences;

        protected WorkbookSerializationManager(Workbook workbook, string filePath)
        {
            _dxfs = new List<WorksheetCellFormatData>();
            _filePath = filePath;
            _fonts = new List<WorkbookFontData>();
            _workbookReferences = new List<WorkbookReferenceBase>();
            _worksheetReferences = new List<WorksheetReference>();
            _workbook = workbook;

            // Constructing a manager also sets the workbook's LoadingPath to this path, so the
            // workbook passed in must not be null and is changed as a side effect.
            workbook.LoadingPath = filePath;
        }

        ~WorkbookSerializationManager()
        {
            this.Dispose(false);
        }

        void IDisposable.Dispose()
        {
            // Suppressing finalization means the finalizer will not run a second cleanup with
            // disposing false after this explicit call.
            GC.SuppressFinalize(this);
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public List<WorksheetCellFormatData> Dxfs
        {
            get
            {
                return _dxfs;
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
        }

        public List<WorkbookFontData> Fonts
        {
            get
            {
                return _fonts;
            }
        }

        public Workbook Workbook
        {
            get
            {
                return _workbook;
            }
        }

        public List<WorkbookReferenceBase> WorkbookReferences
        {
            get
            {
                return _workbookReferences;
            }
        }

        public List<WorksheetReference> WorksheetReferences
        {
            get
            {
                return _worksheetReferences;
            }
        }
    }
}
