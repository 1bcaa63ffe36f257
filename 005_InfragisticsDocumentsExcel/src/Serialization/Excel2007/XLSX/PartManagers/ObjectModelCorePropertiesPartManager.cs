/*
 * Maps the package core-properties XML part onto the workbook's DocumentProperties. Loading is
 * callback driven: the constructor registers one handler per element name, and the handler for the
 * coreProperties root pushes the workbook's DocumentProperties onto the context stack. Each child
 * handler fetches that object from the stack and copies its text into the matching property.
 * SaveCore runs the other way, opening the root, writing each non-empty property as a child
 * element and closing the root. Title, subject, creator, description, keywords, category and
 * content status are kept on load, while created, modified and lastModifiedBy are read but not
 * stored, and save stamps fresh dates.
 */
using System;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal sealed class ObjectModelCorePropertiesPartManager : CorePropertiesPartManager
    {
        /// <summary>
        /// Keys are namespace-qualified element names, a namespace URI followed by the local name,
        /// drawn from the package core-properties, Dublin Core elements and Dublin Core terms
        /// namespaces. The constructor is private and runs only for the static Instance field, so
        /// these registrations are made once.
        /// </summary>
        private ObjectModelCorePropertiesPartManager() : base()
        {
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/category", LoadCategoryElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/contentStatus", LoadContentStatusElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/coreProperties", LoadCorePropertiesElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/keywords", LoadKeywordsElement, true);
            this.RegisterOnElementLoadedCallback("http://schemas.openxmlformats.org/package/2006/metadata/core-properties/lastModifiedBy", LoadLastModifiedByElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/creator", LoadCreatorElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/description", LoadDescriptionElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/subject", LoadSubjectElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/elements/1.1/title", LoadTitleElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/created", LoadCreatedElement, true);
            this.RegisterOnElementLoadedCallback("http://purl.org/dc/terms/modified", LoadModifiedElement, true);
        }

        protected override WorkItem SaveCore(Object context)
        {
            var workbook = this.ExcelDocumentManager.Workbook;

            // Each write helper here leaves its element open, which is why every one is paired
            // with WriteEndElement; this first call opens the root, which only the final
            // WriteEndElement closes.
            CoreProperties.WriteCorePropertiesElement(this);
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Title))
            {
                DcElements.WriteTitleElement(this, workbook.DocumentProperties.Title);
                this.XmlWriteManager.WriteEndElement();
            }
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Subject))
            {
                DcElements.WriteSubjectElement(this, workbook.DocumentProperties.Subject);
                this.XmlWriteManager.WriteEndElement();
            }
            // Author is tested with IsNullOrWhiteSpace and trimmed, unlike the other fields. An
            // Author of "  Sales  " is written as "Sales", while one made only of spaces writes no
            // creator element at all.
            if (!String.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
            {
                DcElements.WriteCreatorElement(this, workbook.DocumentProperties.Author.Trim());
                this.XmlWriteManager.WriteEndElement();
            }
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Keywords))
            {
                CoreProperties.WriteKeywordsElement(this, null, workbook.DocumentProperties.Keywords);
                this.XmlWriteManager.WriteEndElement();
            }
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Comments))
            {
                DcElements.WriteDescriptionElement(this, workbook.DocumentProperties.Comments);
                this.XmlWriteManager.WriteEndElement();
            }
            // The same trimmed Author is written again as lastModifiedBy, so the saved file names
            // it as both creator and last editor.
            if (!String.IsNullOrWhiteSpace(workbook.DocumentProperties.Author))
            {
                CoreProperties.WriteLastModifiedByElement(this, workbook.DocumentProperties.Author.Trim());
                this.XmlWriteManager.WriteEndElement();
            }
            // One DateTime.Now reading, in local time, feeds both created and modified, so the two
            // saved dates are equal and any dates read from a loaded file are replaced.
            var currentDateTime = DateTime.Now;
            DcTerms.WriteCreatedElement(this, currentDateTime);
            this.XmlWriteManager.WriteEndElement();
            DcTerms.WriteModifiedElement(this, currentDateTime);
            this.XmlWriteManager.WriteEndElement();
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Category))
            {
                CoreProperties.WriteCategoryElement(this, workbook.DocumentProperties.Category);
                this.XmlWriteManager.WriteEndElement();
            }
            if (!String.IsNullOrEmpty(workbook.DocumentProperties.Status))
            {
                CoreProperties.WriteContentStatusElement(this, workbook.DocumentProperties.Status);
                this.XmlWriteManager.WriteEndElement();
            }
            // Closes the coreProperties root; every child element must already be closed by this
            // point for the XML to nest correctly.
            this.XmlWriteManager.WriteEndElement();

            return null;
        }

        private static void LoadCategoryElement(XmlPartManagerBase partManager)
        {
            // Returns before reading when no DocumentProperties is on the context stack, leaving
            // the property unchanged; the other child handlers follow the same pattern.
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string category;
            CoreProperties.ReadCategoryElement(partManager, out category);
            documentProperties.Category = category;
        }

        private static void LoadContentStatusElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string status;
            CoreProperties.ReadContentStatusElement(partManager, out status);
            documentProperties.Status = status;
        }

        private static void LoadCorePropertiesElement(XmlPartManagerBase partManager)
        {
            // The child handlers see the workbook's properties only through this stack entry, so
            // their values are assigned only when this push has already happened.
            var workbook = GetExcelDocumentManager(partManager).Workbook;
            partManager.ContextStack.Push(workbook.DocumentProperties);
        }

        private static void LoadCreatedElement(XmlPartManagerBase partManager)
        {
            // The created date is read into a local and not kept, so a loaded creation date does
            // not survive; SaveCore writes the save time instead.
            DateTime created;
            DcTerms.ReadCreatedElement(partManager, out created);
        }

        private static void LoadCreatorElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string creator;
            DcElements.ReadCreatorElement(partManager, out creator);
            // dc:creator maps to Author, which SaveCore writes back as both creator and
            // lastModifiedBy.
            documentProperties.Author = creator;
        }

        private static void LoadDescriptionElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string description;
            DcElements.ReadDescriptionElement(partManager, out description);
            // dc:description maps to the Comments property rather than to a property of the same
            // name.
            documentProperties.Comments = description;
        }

        private static void LoadKeywordsElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string lang;
            string keyword;
            // Only the keyword text is kept; the xml:lang value is discarded, and Save writes a
            // null one.
            CoreProperties.ReadKeywordsElement(partManager, out lang, out keyword);
            documentProperties.Keywords = keyword;
        }

        private static void LoadLastModifiedByElement(XmlPartManagerBase partManager)
        {
            string lastModifiedBy;
            // The value is read but not stored; on save, lastModifiedBy is rebuilt from Author.
            CoreProperties.ReadLastModifiedByElement(partManager, out lastModifiedBy);
        }

        private static void LoadModifiedElement(XmlPartManagerBase partManager)
        {
            DateTime modified;
            DcTerms.ReadModifiedElement(partManager, out modified);
        }

        private static void LoadSubjectElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string subject;
            DcElements.ReadSubjectElement(partManager, out subject);
            documentProperties.Subject = subject;
        }

        private static void LoadTitleElement(XmlPartManagerBase partManager)
        {
            var documentProperties = partManager.ContextStack.Get<DocumentProperties>();
            if (documentProperties == null)
                return;
            string title;
            DcElements.ReadTitleElement(partManager, out title);
            documentProperties.Title = title;
        }

        public static readonly ObjectModelCorePropertiesPartManager Instance = new ObjectModelCorePropertiesPartManager();

        public ObjectModelExcelDocumentManager ExcelDocumentManager => GetExcelDocumentManager(this);

        /// <summary>
        /// Takes the base XmlPartManagerBase so the static load callbacks, which receive only that
        /// type, can reach the workbook; the cast throws InvalidCastException if the document
        /// manager is of another type.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
    }
}
