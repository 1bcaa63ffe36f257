/*
 * Specialises the Office document manager for Word packages. It reports Word as the application
 * and works out the conformance class. During initialisation it registers the Word namespaces and
 * the image part manager prototypes. It also creates external hyperlink relationships whose type
 * URI follows the conformance. When loading, GetConformance reads the package relationships
 * through ZipPackage.
 */
using System;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Word.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Word
{
    internal abstract class WordDocumentManager : OfficeDocumentManager
    {
        public const string HyperlinkRelationshipTypeValueTransitional = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
        public const string HyperlinkRelationshipTypeValueStrict = "http://purl.oclc.org/ooxml/officeDocument/relationships/hyperlink";

        protected WordDocumentManager(IPackageFactory packageFactory, Stream stream, bool isLoading, ST_ConformanceClass? conformance)
            : base(packageFactory, stream, isLoading, conformance)
        {
        }

        public sealed override OfficeApplication Application
        {
            get { return OfficeApplication.Word; }
        }

        /// <summary>
        /// A new document is always written as transitional. A loaded one takes its class from the
        /// first package relationship whose type is either main-document URI, so a strict
        /// officeDocument relationship gives strict. With no such relationship it falls back to
        /// transitional.
        /// </summary>
        protected override ST_ConformanceClass GetConformance()
        {
            if (!this.IsLoading)
                return ST_ConformanceClass.transitional;

            var relationships = ZipPackage.GetRelationships();
            foreach (var relationship in relationships)
            {
                switch (relationship.RelationshipType)
                {
                    case PartManagers.DocumentPartManager.RelationshipTypeValueTransitional: return ST_ConformanceClass.transitional;
                    case PartManagers.DocumentPartManager.RelationshipTypeValueStrict: return ST_ConformanceClass.strict;
                }
            }

            return ST_ConformanceClass.transitional;
        }

        public override void Initialize()
        {
            // Base registrations run first, then the Word main and drawing namespaces, then one
            // prototype for each of seven image formats, each passed true.
            base.Initialize();

            this.RegisterNamespace(WordProcessingMLMain.Instance);
            this.RegisterNamespace(DrawingMLWordProcessingDrawing.Instance);

            this.RegisterPartManagerPrototype(BmpPartManager.BmpInstance, true);
            this.RegisterPartManagerPrototype(EmfPartManager.Instance, true);
            this.RegisterPartManagerPrototype(GifPartManager.Instance, true);
            this.RegisterPartManagerPrototype(JpegPartManager.Instance, true);
            this.RegisterPartManagerPrototype(PngPartManager.Instance, true);
            this.RegisterPartManagerPrototype(TiffPartManager.Instance, true);
            this.RegisterPartManagerPrototype(WmfPartManager.Instance, true);
        }

        /// <summary>
        /// Pictures in Word use the DrawingML picture namespace, whose prefix is pic.
        /// </summary>
        public override DrawingNamespaceDefinitionBase DrawingPropertiesNamespace
        {
            get { return DrawingMLPicture.Instance; }
        }

        public string CreateHyperlinkRelationship(Uri targetUri)
        {
            // Returns whatever CreateExternalRelationship returns for the target, using the
            // hyperlink type that matches the current conformance.
            return this.CreateExternalRelationship(targetUri, this.GetHyperlinkRelationshipType());
        }

        /// <summary>
        /// Same mapping as the part managers: strict gets its own URI, while transitional and any
        /// other value get the transitional one.
        /// </summary>
        private string GetHyperlinkRelationshipType()
        {
            switch (this.Conformance)
            {
                case ST_ConformanceClass.transitional: return HyperlinkRelationshipTypeValueTransitional;
                case ST_ConformanceClass.strict: return HyperlinkRelationshipTypeValueStrict;
            }

            return HyperlinkRelationshipTypeValueTransitional;
        }
    }
}
