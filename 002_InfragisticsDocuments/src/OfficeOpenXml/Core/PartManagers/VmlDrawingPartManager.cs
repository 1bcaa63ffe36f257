/*
 * Describes VML drawing parts in two settings chosen at construction: a theme manager, where only
 * Word gets a name, or a document, where both Excel and Word do. Content is parsed through an SGML
 * reader over the part stream and not through a plain XML reader. The relationship type is the
 * same for every conformance class, and names are numbered so that several drawings can coexist.
 */
using System.IO;
using System.Xml;
using Infragistics.Documents.Core.Sgml;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
    internal abstract class VmlDrawingPartManager : XmlPartManagerBase
    {
        public const string ContentTypeValue = "application/vnd.openxmlformats-officedocument.vmlDrawing";
        
        public const string BasePartNameInExcelDocument = "/xl/drawings/vmlDrawing.vml";
        public const string BasePartNameInWordDocument = "/word/drawings/vmlDrawing.vml";
        public const string BasePartNameInWordThemeManager = "/theme/drawings/vmlDrawing.vml";
        public const string RelationshipTypeValue = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/vmlDrawing";

        #region Member Vars

        /// <summary>
        /// Set once in the constructor and copied memberwise into each serialization clone. It
        /// decides only which folder GetPartName returns.
        /// </summary>
        private readonly bool _isForThemeManager;
        #endregion //Member Vars


        protected VmlDrawingPartManager(bool isForThemeManager)
        {
            _isForThemeManager = isForThemeManager;
        }

        
#region ContentType
		public sealed override string ContentType
		{
			get { return VmlDrawingPartManager.ContentTypeValue; }
		}
#endregion // ContentType


        /// <summary>
        /// The reader is built over PartStream, so this works only on a clone from
        /// CloneForSerialization, which sets the stream. The StreamReader is not disposed here, and
        /// the stream stays open for as long as the reader is in use.
        /// </summary>
        protected sealed override XmlReader CreateXmlReader()
        {
            var reader = new SgmlReader();

            reader.InputStream = new StreamReader( this.PartStream );

            return reader;
        }

        /// <summary>
        /// In a theme manager only Word gets /theme/drawings/vmlDrawing.vml, and Excel gets null.
        /// In a document, Excel gets /xl/drawings/vmlDrawing.vml and Word gets
        /// /word/drawings/vmlDrawing.vml. Any other application gets null in both settings.
        /// </summary>
        public sealed override string GetPartName(OfficeApplication application)
        {
		    if (_isForThemeManager)
		    {
                switch (application)
                {
                    case OfficeApplication.Word:
                        return VmlDrawingPartManager.BasePartNameInWordThemeManager;
                    default:
                        return null;
                }

            }
		    else
		    {
                switch (application)
                {
                    case OfficeApplication.Excel:
                        return VmlDrawingPartManager.BasePartNameInExcelDocument;
                    case OfficeApplication.Word:
                        return VmlDrawingPartManager.BasePartNameInWordDocument;
                    default:
                        return null;
                }

            }
		}

        /// <summary>
        /// The conformance class is ignored: strict and transitional documents use the same
        /// schemas.openxmlformats.org relationship type.
        /// </summary>
        public sealed override string GetRelationshipType(ST_ConformanceClass conformance)
        {
            return VmlDrawingPartManager.RelationshipTypeValue;
        }

        /// <summary>
        /// True because a package can hold many VML drawings built from the same base name.
        /// </summary>
        public sealed override bool IsNumbered
        {
            get { return true; }
        }
    }
}
