namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.Core;
    using Infragistics.Documents.Excel.FormulaUtilities;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    using Infragistics.Documents.OfficeOpenXml.Excel;
    using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
    using PartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.PartManagerBase;

    using ST_Guid = Infragistics.Documents.OfficeOpenXml.Excel.ST_Guid;
    using XmlPartManagerBase = Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase;
    using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions;

    /// <summary>
    /// The ObjectModelCommentsPartManager class implements the part manager for
    /// loading and saving comments*.xml part data in the WorkbookFormat.Excel2007
    /// format.
    /// </summary>
    internal sealed class ObjectModelCommentsPartManager : CommentsPartManager
    {
        private ObjectModelCommentsPartManager()
        {
            // Each callback is registered with the element's full namespace-qualified name. These
            // names are in the strict-conformance namespace, so an element only triggers its
            // callback under that name.
            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/author",
                LoadAuthorElement, true);

            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/authors",
                LoadAuthorsElement, true);

            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/comment",
                LoadCommentElement, true);

            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/commentList",
                LoadCommentListElement, true);

            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/comments",
                LoadCommentsElement, true);

            this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/text",
                LoadTextElement, true);

            // The formatted-string callbacks fill in the text element that LoadCommentElement
            // pushes onto the context stack.
            ObjectModelCommonPartHelpers.RegisterFormattedStringElementCallbacks(this);
        }

        /// <summary>
        /// Deserializes an Excel2007 part
        /// </summary>
        /// <returns>A work item containing the result of the operation</returns>
        protected override WorkItem<object> LoadCore()
        {
            List<WorksheetCellCommentData> commentsList = new List<WorksheetCellCommentData>();
            // The list is pushed before parsing so LoadCommentElement can find it with
            // ContextStack.Get. The same list object is returned as the part's result.
            this.ContextStack.Push(commentsList);

            return base.LoadCore().Then<object>(() => commentsList);
        }

        /// <summary>
        /// Serializes an Excel2007 part
        /// </summary>
        /// <param name="context">The object being serialized</param>
        /// <returns>A work item containing the result of the operation</returns>
        protected override WorkItem SaveCore(object context)
        {
            Worksheet sheet = context as Worksheet;
            if (sheet == null)
            {
                return null;
            }

            WorkbookSaveManagerExcel2007 saveManager = this.ExcelDocumentManager.SaveManager;
            var cache = saveManager.GetSerializationCache(sheet);

            List<WorksheetCellCommentData> commentDataList = new List<WorksheetCellCommentData>();
            List<string> authorsList = new List<string>();
            // Authors are kept in first-seen order and without duplicates. Each comment takes the
            // author's index.
            foreach (WorksheetCellComment comment in cache.CommentShapes)
            {
                int index = authorsList.IndexOf(comment.Author);
                if (index < 0)
                {
                    index = authorsList.Count;
                    // Appending never moves existing authors, so indexes already given to earlier
                    // comments stay valid.
                    authorsList.Add(comment.Author);
                }

                // A comment on a detached cell is skipped; the other comments are still saved.
                if (comment.Cell.Worksheet == null)
                {
                    // The cell has been removed from the worksheet, so this comment can't be
                    // serialized and is left out of the document.
                    continue;
                }

                // The column is narrowed to short. This assumes column indexes fit in 16 bits.
                WorksheetCellCommentData commentData = new WorksheetCellCommentData(comment, (uint)index,
                    comment.Cell.RowIndex, (short)comment.Cell.ColumnIndex);
                commentDataList.Add(commentData);
            }

            NamespaceDefinitions.SpreadsheetMLMain.WriteCommentsElement(this);
            {
                NamespaceDefinitions.SpreadsheetMLMain.WriteAuthorsElement(this);
                {
                    foreach (string authorText in authorsList)
                    {
                        NamespaceDefinitions.SpreadsheetMLMain.WriteAuthorElement(this, authorText);
                        this.XmlWriteManager.WriteEndElement();    // end author
                    }
                }
                this.XmlWriteManager.WriteEndElement();    // end authors

                NamespaceDefinitions.SpreadsheetMLMain.WriteCommentListElement(this);
                {
                    foreach (WorksheetCellCommentData commentData in commentDataList)
                    {
                        WorksheetCell cell = commentData.Comment.Cell;
                        // The cell reference is written in A1 form with the workbook's current
                        // format. The author attribute uses the index stored in commentData.
                        NamespaceDefinitions.SpreadsheetMLMain.WriteCommentElement(this,
                            CellAddress.GetCellReferenceString(cell.RowIndex,
                            cell.ColumnIndex,
                            saveManager.Workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1),
                            commentData.AuthorId, null, null);    // comment
                        {
                            ObjectModelCommonPartHelpers.SaveFormattedStringElement(this, saveManager, 
                                commentData.Comment.Text.Element,
                                NamespaceDefinitions.SpreadsheetMLMain.WriteTextElement);
                        }
                        this.XmlWriteManager.WriteEndElement();    // end comment
                    }
                }
                this.XmlWriteManager.WriteEndElement();    // end commentList
            }
            this.XmlWriteManager.WriteEndElement();    // end comments

            return null;
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "author" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadAuthorElement(XmlPartManagerBase partManager)
        {
            // When no authors list is on the stack, the author is dropped. Only
            // LoadCommentsElement pushes that list.
            List<string> authorsList = partManager.ContextStack.Get<List<string>>();
            if (authorsList == null)
            {
                return;
            }

            string author;
            NamespaceDefinitions.SpreadsheetMLMain.ReadAuthorElement(partManager, out author);
            authorsList.Add(author);
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "authors" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadAuthorsElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "comment" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadCommentElement(XmlPartManagerBase partManager)
        {
            List<string> authorsList = partManager.ContextStack.Get<List<string>>();
            List<WorksheetCellCommentData> commentsList = partManager.ContextStack.Get<List<WorksheetCellCommentData>>();
            if (authorsList == null || commentsList == null)
            {
                return;
            }

            string cellReference;
            uint authorId;
            ST_Guid? guid;
            uint? shapeId;
            NamespaceDefinitions.SpreadsheetMLMain.ReadCommentElement(partManager,
                out cellReference, out authorId, out guid, out shapeId);

            short col;
            int row;
            // The cell address is parsed with the Excel2007 format and the invariant culture, so
            // it does not depend on the machine's locale.
            Infragistics.Documents.Excel.Utilities.ParseA1CellAddress(
                cellReference,
                WorkbookFormat.Excel2007,
                System.Globalization.CultureInfo.InvariantCulture,
                out col, out row);

            // The authorId read from the file indexes directly into the list. An id outside the
            // loaded authors throws.
            string author = authorsList[(int)authorId];
            WorksheetCellComment worksheetComment = new WorksheetCellComment();
            // The text is converted to formatted-string form before its Element is pushed, because
            // the formatted-string callbacks write into that element.
            worksheetComment.Text.ConvertToFormattedStringElement();
            worksheetComment.Author = author;
            WorksheetCellCommentData commentData = new WorksheetCellCommentData(worksheetComment,
                authorId, row, col);

            commentsList.Add(commentData);

            // The comment and then its text element are pushed, so nested text callbacks find the
            // text element at the top of the stack.
            partManager.ContextStack.Push(worksheetComment);
            partManager.ContextStack.Push(worksheetComment.Text.Element);
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "commentList" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadCommentListElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "comments" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadCommentsElement(XmlPartManagerBase partManager)
        {
            // This is the authors list that LoadAuthorElement and LoadCommentElement read, not a
            // list of comments. It has to exist before the author elements arrive.
            List<string> commentsList = new List<string>();
            partManager.ContextStack.Push(commentsList);
        }

        /// <summary>
        /// Static footprint used when executing the callback 
        /// for loading the "text" element.
        /// </summary>
        /// <param name="partManager">The generic XmlPartManagerBase class that
        /// provides the context for the given callback.</param>
        private static void LoadTextElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// The Excel specific document manager associated with this part manager.
        /// </summary>
        public ObjectModelExcelDocumentManager ExcelDocumentManager
        {
            get
            {
                return ObjectModelCommentsPartManager.GetExcelDocumentManager(this);
            }
        }

        #region Private Methods
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion

        #region Special Instances
        /// <summary>
        /// The instance of this part manager.
        /// </summary>
        public static readonly ObjectModelCommentsPartManager Instance = new ObjectModelCommentsPartManager();
        #endregion
    }
}
