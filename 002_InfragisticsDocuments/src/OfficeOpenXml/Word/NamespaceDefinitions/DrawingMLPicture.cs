/*
 * Describes the DrawingML picture namespace. It hands the strict and transitional URIs to the
 * shared drawing namespace base and reports the prefix pic. One shared instance is exposed, and
 * every caller receives that same object, because nothing in it changes after construction.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions
{
    internal sealed class DrawingMLPicture : DrawingNamespaceDefinitionBase
    {
        #region Constants

        // --------------------------------------------------------------------------------
        // Namespace
        // --------------------------------------------------------------------------------

        private const string _NamespaceTransitional = "http://schemas.openxmlformats.org/drawingml/2006/picture";
        private const string _NamespaceStrict       = "http://purl.oclc.org/ooxml/drawingml/picture";

        // --------------------------------------------------------------------------------
        // Namespace Prefix
        // --------------------------------------------------------------------------------

        private const string _NamespacePrefix = "pic";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Private, so Instance is the only object ever created; the strict URI is passed first and
        /// the transitional one second.
        /// </summary>
        private DrawingMLPicture() :
            base(_NamespaceStrict, _NamespaceTransitional) { }

        #endregion Constructor

        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns the same prefix whichever conformance class is in use, since only one prefix
        /// constant exists.
        /// </summary>
        public override string NamespacePrefix
        {
            get { return _NamespacePrefix; }
        }

        #endregion Public Methods

        #endregion Methods

        #region Static Constructor/Singleton

        // Making this a singleton because all the information stored in this class is non-changing 
        // (instances of this class are never mutated)
        public static readonly DrawingMLPicture Instance = new DrawingMLPicture();

        #endregion Static Constructor/Singleton
    }
}
