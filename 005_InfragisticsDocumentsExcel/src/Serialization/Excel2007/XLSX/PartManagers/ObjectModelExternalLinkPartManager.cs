/*
 * Reads and writes an Excel 2007 external link part, which describes one reference from this
 * workbook to another workbook, an OLE link or a DDE link. On load, the constructor's callbacks
 * run per element. The link elements create a workbook reference, list it with the load manager
 * and push it on the context stack. Nested elements fetch an object of the type they need from
 * that stack and return early when none is there, so children of an unresolved link are dropped.
 * The cell and v handlers share the instance field holding the current column, and on save
 * SaveCore picks the writer by the context's runtime type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;
using Infragistics.Documents.Core;
using System.IO;
using SpreadsheetMLMain = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;
using SpreadsheetML2009Main = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetML2009Main;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{

	internal sealed class ObjectModelExternalLinkPartManager : ExternalLinkPartManager
	{

		#region Constructor (Private)

		/// <summary>
		/// The constructor is private, so Instance is the only object of this class. Each element
		/// name is tied to a static loader; the two oleItem registrations differ only in namespace
		/// and pass a flag so one loader reads either schema's attributes.
		/// </summary>
		private ObjectModelExternalLinkPartManager()
		{
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/cell", LoadCellElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItem", LoadDdeItemElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeItems", LoadDdeItemsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/ddeLink", LoadDdeLinkElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/externalBook", LoadExternalBookElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/externalLink", LoadExternalLinkElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleItem", delegate(XmlPartManagerBase p) { LoadOleItemElement(p, false); }, true);
			this.RegisterOnElementLoadedCallback("http://schemas.microsoft.com/office/spreadsheetml/2009/9/main/oleItem", delegate(XmlPartManagerBase p) { LoadOleItemElement(p, true); }, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleItems", LoadOleItemsElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/oleLink", LoadOleLinkElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/row", LoadRowElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetData", LoadSheetDataElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetDataSet", LoadSheetDataSetElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetName", LoadSheetNameElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sheetNames", LoadSheetNamesElement, true);
			this.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/v", LoadVElement, true);
			// Defined-name elements inside an externalBook are handled by shared callbacks
			// registered here, not by loaders in this class.
			ObjectModelCommonPartHelpers.RegisterDefinedNamesElementCallbacks(this);
		}

		#endregion Constructor (Private)

		#region Methods

		#region Overrides

		/// <summary>
		/// The externalLink start element is written first and closed last, so each branch writes
		/// only its own child. A context that is none of the three reference types yields an empty
		/// externalLink element.
		/// </summary>
		protected override WorkItem SaveCore(object context)
		{
			SpreadsheetMLMain.WriteExternalLinkElement(this);

			ExternalWorkbookReference externalWorkbookReference = context as ExternalWorkbookReference;
			if (externalWorkbookReference != null)
				this.SaveExternalBookElement(externalWorkbookReference);
			else
			{
				OleLinkWorkbookReference oleLinkReference = context as OleLinkWorkbookReference;
				if (oleLinkReference != null)
					this.SaveOleLinkElement(oleLinkReference);
				else
				{
					DdeLinkWorkbookReference ddeLinkReference = context as DdeLinkWorkbookReference;
					if (ddeLinkReference != null)
						this.SaveDdeLinkElement(ddeLinkReference);
				}
			}

			this.XmlWriteManager.WriteEndElement();
			return null;
		}

		#region Loaders (Private)

		/// <summary>
		/// Runs only inside a row whose values LoadRowElement pushed. The parsed column is stored
		/// in _currentColumnIndex for the v element that follows; the row part of the reference is
		/// dropped because the enclosing row already fixed it. The cell type is pushed on the
		/// context stack, where child handlers can find it.
		/// </summary>
		private static void LoadCellElement(XmlPartManagerBase partManager)
		{
			WorksheetReferenceExternalRowValues rowValues = partManager.ContextStack.Get<WorksheetReferenceExternalRowValues>();
			if (rowValues == null)
				return;

			string cellReferenceString = null;
			ST_CellType type = default(ST_CellType);
			uint valueMetadataIndex = 0;
			SpreadsheetMLMain.ReadCellElement(partManager, out cellReferenceString, out type, out valueMetadataIndex);

			ObjectModelExternalLinkPartManager emlpm = (ObjectModelExternalLinkPartManager)partManager;
			int rowIndex;
			Utilities.ParseA1CellAddress(cellReferenceString, WorkbookFormat.Excel2007, CultureInfo.InvariantCulture, out emlpm._currentColumnIndex, out rowIndex);

			partManager.ContextStack.Push(type);
		}

		/// <summary>
		/// Adds one DdeItem per ddeItem element to the DDE link pushed by LoadDdeLinkElement;
		/// outside such a link the element is skipped.
		/// </summary>
		private static void LoadDdeItemElement(XmlPartManagerBase partManager)
		{
			DdeLinkWorkbookReference ddeLinkReference = partManager.ContextStack.Get<DdeLinkWorkbookReference>();
			if (ddeLinkReference == null)
				return;

			string name;
			bool ole, advise, preferPic;
			SpreadsheetMLMain.ReadDdeItemElement(partManager, out name, out ole, out advise, out preferPic);

			ddeLinkReference.Items.Add(new DdeItem(name, ole, advise, preferPic));
		}

		private static void LoadDdeItemsElement(XmlPartManagerBase partManager)
		{
			// Nothing to do because this element doesn't have any useful
			// attributes and it's child elements will be handled individually.
		}

		/// <summary>
		/// Has no early exit: the reference is looked up by service and topic, listed with the load
		/// manager, stored as the part's loaded data and pushed so ddeItem children can find it.
		/// </summary>
		private static void LoadDdeLinkElement(XmlPartManagerBase partManager)
		{
			string service, topic;
			SpreadsheetMLMain.ReadDdeLinkElement(partManager, out service, out topic);

			ObjectModelExcelDocumentManager odm = GetExcelDocumentManager(partManager);
			DdeLinkWorkbookReference ddeLinkReference = odm.Workbook.GetDdeWorkbookReference(service, topic);
			odm.LoadManager.WorkbookReferences.Add(ddeLinkReference);

			partManager.LoadedData = ddeLinkReference;
			partManager.ContextStack.Push(ddeLinkReference);
		}

		/// <summary>
		/// When the relationship id does not resolve to a Uri, nothing is pushed, so sheet names,
		/// sheet data and rows below are skipped. The Uri is cleaned and unescaped into a file path
		/// for the lookup. The reference is listed with the load manager whatever its type, but
		/// only an ExternalWorkbookReference is pushed and becomes LoadedData.
		/// </summary>
		private static void LoadExternalBookElement(XmlPartManagerBase partManager)
		{
			string id;
			SpreadsheetMLMain.ReadExternalBookElement(partManager, out id);

			ObjectModelExcelDocumentManager odm = GetExcelDocumentManager(partManager);
			Uri sourceUri = odm.GetRelationshipDataFromActivePart(id) as Uri;
			if (sourceUri == null)
				return;

			string relativeFilePath = Utilities.CleanUri(sourceUri).ToString();

			relativeFilePath = Utilities.UnescapeFileName(relativeFilePath);

			WorkbookReferenceBase workbookReference = odm.Workbook.GetWorkbookReference(relativeFilePath);
			odm.LoadManager.WorkbookReferences.Add(workbookReference);

			ExternalWorkbookReference externalWorkbookReference = workbookReference as ExternalWorkbookReference;
			if (externalWorkbookReference == null)
				return;

			partManager.LoadedData = externalWorkbookReference;
			partManager.ContextStack.Push(externalWorkbookReference);
		}

		private static void LoadExternalLinkElement(XmlPartManagerBase partManager)
		{
			// Nothing to do because this element doesn't have any useful
			// attributes and it's child elements will be handled individually.
		}

		/// <summary>
		/// The row number is one-based while row values are zero-based: row 5 gives
		/// GetRowValues(4), the inverse of the RowIndex + 1 written on save.
		/// </summary>
		private static void LoadRowElement(XmlPartManagerBase partManager)
		{
			WorksheetReferenceExternal worksheetReference = partManager.ContextStack.Get<WorksheetReferenceExternal>();
			if (worksheetReference == null)
				return;

			uint rowIndex;
			SpreadsheetMLMain.ReadRowElement(partManager, out rowIndex);

			partManager.ContextStack.Push(worksheetReference.GetRowValues((int)rowIndex - 1));
		}

		/// <summary>
		/// Both readers produce the same OleItem, added to the OLE link that LoadOleLinkElement
		/// pushed.
		/// </summary>
		private static void LoadOleItemElement(XmlPartManagerBase partManager, bool is2009Schema)
		{
			OleLinkWorkbookReference oleLinkReference = partManager.ContextStack.Get<OleLinkWorkbookReference>();
			if (oleLinkReference == null)
				return;

			string name;
			bool icon, advise, preferPic;
			if (is2009Schema)
				SpreadsheetML2009Main.ReadOleItemElement(partManager, out name, out icon, out advise, out preferPic);
			else
				SpreadsheetMLMain.ReadOleItemElement(partManager, out name, out icon, out advise, out preferPic);

			oleLinkReference.Items.Add(new OleItem(name, icon, advise, preferPic));
		}

		private static void LoadOleItemsElement(XmlPartManagerBase partManager)
		{
			// Nothing to do because this element doesn't have any useful
			// attributes and it's child elements will be handled individually.
		}

		/// <summary>
		/// As in LoadExternalBookElement, a relationship whose target is not a Uri ends the load
		/// with nothing pushed, so oleItem children are skipped.
		/// </summary>
		private static void LoadOleLinkElement(XmlPartManagerBase partManager)
		{
			string sourceId, progId;
			SpreadsheetMLMain.ReadOleLinkElement(partManager, out sourceId, out progId);

			ObjectModelExcelDocumentManager odm = GetExcelDocumentManager(partManager);
			Uri sourceUri = odm.GetRelationshipDataFromActivePart(sourceId) as Uri;
			if (sourceUri == null)
				return;

			OleLinkWorkbookReference oleLinkReference = odm.Workbook.GetOleWorkbookReference(progId, Utilities.CleanUri(sourceUri));
			odm.LoadManager.WorkbookReferences.Add(oleLinkReference);

			partManager.LoadedData = oleLinkReference;
			partManager.ContextStack.Push(oleLinkReference);
		}

		/// <summary>
		/// The sheet id is used directly as an index, matching the zero-based position
		/// SaveExternalBookElement writes: sheet id 2 refers to the third sheet name.
		/// </summary>
		private static void LoadSheetDataElement(XmlPartManagerBase partManager)
		{
			ExternalWorkbookReference externalWorkbookReference = partManager.ContextStack.Get<ExternalWorkbookReference>();
			if (externalWorkbookReference == null)
				return;

			uint sheetId;
			bool refreshError;
			SpreadsheetMLMain.ReadSheetDataElement(partManager, out sheetId, out refreshError);

			WorksheetReferenceSingle worksheetReference = externalWorkbookReference.GetWorksheetReference((int)sheetId);

			partManager.ContextStack.Push(worksheetReference);
		}

		private static void LoadSheetDataSetElement(XmlPartManagerBase partManager)
		{
			// Nothing to do because this element doesn't have any useful
			// attributes and it's child elements will be handled individually.
		}

		/// <summary>
		/// Names are appended in document order, so their positions are the indexes that sheetData
		/// ids refer to.
		/// </summary>
		private static void LoadSheetNameElement(XmlPartManagerBase partManager)
		{
			ExternalWorkbookReference externalWorkbookReference = partManager.ContextStack.Get<ExternalWorkbookReference>();
			if (externalWorkbookReference == null)
				return;

			string val;
			SpreadsheetMLMain.ReadSheetNameElement(partManager, out val);

			externalWorkbookReference.WorksheetNames.Add(val);
		}

		private static void LoadSheetNamesElement(XmlPartManagerBase partManager)
		{
			// Nothing to do because this element doesn't have any useful
			// attributes and it's child elements will be handled individually.
		}

		/// <summary>
		/// Relies on LoadCellElement having run for the same cell, since the column comes from the
		/// shared field, not from this element.
		/// </summary>
		private static void LoadVElement(XmlPartManagerBase partManager)
		{
			WorksheetReferenceExternalRowValues rowValues = partManager.ContextStack.Get<WorksheetReferenceExternalRowValues>();
			if (rowValues == null)
				return;

			ObjectModelExternalLinkPartManager emlpm = (ObjectModelExternalLinkPartManager)partManager;

			object val = ObjectModelCommonPartHelpers.LoadVElementHelper( partManager, emlpm._currentColumnIndex );

			rowValues.SetCachedValue(emlpm._currentColumnIndex, val);
		}

		#endregion // Loaders (Private)

		#region Savers (Private)

		/// <summary>
		/// ddeItems is written even with no items. Each ddeItem is closed right after its
		/// attributes, and the two final end calls close ddeItems and then ddeLink.
		/// </summary>
		private void SaveDdeLinkElement(DdeLinkWorkbookReference ddeLinkReference)
		{
			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			WorkbookSaveManagerExcel2007 saveManager = excelDocumentManager.SaveManager;
			Workbook workbook = saveManager.Workbook;

			SpreadsheetMLMain.WriteDdeLinkElement(this, ddeLinkReference.Service, ddeLinkReference.Topic);

			SpreadsheetMLMain.WriteDdeItemsElement(this);
			foreach (DdeItem item in ddeLinkReference.Items)
			{
				SpreadsheetMLMain.WriteDdeItemElement(this, item.Name, item.Ole, item.Advise, item.PreferPic);
				this.XmlWriteManager.WriteEndElement();
			}

			this.XmlWriteManager.WriteEndElement();
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Turns the file name into a relationship target, then writes externalBook with sheet
		/// names, defined names and cached sheet data, in the child order of the externalBook
		/// element.
		/// </summary>
		private void SaveExternalBookElement(ExternalWorkbookReference externalWorkbookReference)
		{
			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			WorkbookSaveManagerExcel2007 saveManager = excelDocumentManager.SaveManager;
			Workbook workbook = saveManager.Workbook;

			// create the relationship
			string relativeFileName = externalWorkbookReference.FileName;
			string escapedFileName = Utilities.EscapeFileName( relativeFileName );
			bool hasFilePrefix = escapedFileName.StartsWith( "file://" );
			Uri sourceUri;
			if ( hasFilePrefix )
			{
				sourceUri = new Uri( escapedFileName, UriKind.Absolute );
			}
			else if ( saveManager.FilePath != null )
			{
				// try computing the relative path if the file name is local and 
				// exists on the same drive as the workbook being saved
				if ( false == Path.IsPathRooted( relativeFileName ) || Path.GetPathRoot( relativeFileName ) == Path.GetPathRoot( saveManager.FilePath ))

				{
					// The relative path is computed from the unescaped file name and escaped only
					// afterwards.
					string newRelativePath = Utilities.GetRelativePath(
						saveManager.FilePath, externalWorkbookReference.FileName,
						Utilities.PathDirectorySeparatorChar, true
						);

					// remove any leading file separator characters that would escape it
					if ( newRelativePath.StartsWith( @"//" ) )
						newRelativePath = newRelativePath.Substring( 1 );

					sourceUri = UriUtilities.CreateRelativeOrAbsoluteURI(Utilities.EscapeFileName(newRelativePath));
				}
				// the external book file path is an absolute path that
				// does not start with a drive letter, but starts with a
				// slash so we create a relative uri to it
				else if ( escapedFileName.StartsWith( @"/" ) )
				{
					sourceUri = UriUtilities.CreateRelativeOrAbsoluteURI( escapedFileName );
				}
				// it does not
				else
				{
					// absolute and local with corresponding drive letter
					if ( false == hasFilePrefix )
						escapedFileName = escapedFileName.Insert( 0, "file:///" );

					sourceUri = new Uri( escapedFileName, UriKind.Absolute );
				}
			}
			else
			{
				// relative path if given on the filename
				if ( Path.IsPathRooted( escapedFileName ))
				{
					// fallback to relative path case for when a rooted path is specified on an unsaved workbook
					string escapedPath = escapedFileName; // the fallback will need the escaped path
					// absolute and local with corresponding drive letter
					if ( false == hasFilePrefix )
						escapedFileName = escapedFileName.Insert( 0, "file:///" );
					try
					{
						sourceUri = new Uri(escapedFileName, UriKind.Absolute);
					}
					catch ( UriFormatException )
					{
						// Fallback in case Uri creation from an absolute path fails
						// (as in the strange absolute path with file prefix: file://"C:\Windows\..."
						// Just try to use it as a relative URI
                        string root = Path.GetPathRoot(escapedPath);
                        if (root != null && (root != escapedPath))
                        {
                            //Remove the root for a non-fully-qualified path
                            escapedFileName = escapedPath.Substring(root.Length);
                        }
						sourceUri = UriUtilities.CreateRelativeOrAbsoluteURI( escapedFileName );
					}
				}
				else
				{
					// relative local
					sourceUri = UriUtilities.CreateRelativeOrAbsoluteURI( escapedFileName );
				}
			}

			// The relationship id links externalBook to its target; LoadExternalBookElement
			// resolves it back to a Uri.
			String relid = excelDocumentManager.CreateExternalRelationship( sourceUri, excelDocumentManager.GetExternalLinkPathRelationshipType() );

			SpreadsheetMLMain.WriteExternalBookElement(this, relid);

			// write sheet names
			if (externalWorkbookReference.WorksheetNames.Count > 0)
			{
				SpreadsheetMLMain.WriteSheetNamesElement(this);
				foreach (string worksheetName in externalWorkbookReference.WorksheetNames)
				{
					SpreadsheetMLMain.WriteSheetNameElement(this, worksheetName);
					this.XmlWriteManager.WriteEndElement();
				}
				this.XmlWriteManager.WriteEndElement();
			}

			// write defined names
			if (externalWorkbookReference.NamedReferences.Count > 0)
			{
				// The shared helper writes the whole definedNames element, between the sheet names
				// and the sheet data.
				ObjectModelCommonPartHelpers.SaveDefinedNamesElement(this, externalWorkbookReference);
			}

			// write sheet data
			if (externalWorkbookReference.WorksheetNames.Count > 0)
			{
				// Index i both selects the worksheet reference and becomes its sheetData id, which
				// LoadSheetDataElement uses as the index again. References that are not
				// WorksheetReferenceExternal are skipped, leaving gaps in the ids.
				SpreadsheetMLMain.WriteSheetDataSetElement(this);
				for (int i = 0; i < externalWorkbookReference.WorksheetNames.Count; i++ )
				{
					WorksheetReferenceExternal worksheetReferenceExternal = externalWorkbookReference.GetWorksheetReference(i) as WorksheetReferenceExternal;

					if (worksheetReferenceExternal != null)
					{
						// write worksheet element attributes and start sheetData element
						SpreadsheetMLMain.WriteSheetDataElement( this, (uint)i, false );

						   // write all the rows
						foreach ( WorksheetReferenceExternalRowValues rowValue in worksheetReferenceExternal.CachedRowValues )
						{
							// RowIndex is zero-based, so row index 0 is written as row 1.
							SpreadsheetMLMain.WriteRowElement(this, (uint)rowValue.RowIndex + 1);
							// Each cached value is keyed by its column. GetCellValueInfo gives the
							// cell type and text, the row and key give the A1 reference, and the
							// text goes into the v element. The value metadata index is written as
							// 0.
							foreach ( KeyValuePair<short, object> kvp in rowValue.CachedValues )
							{
								ST_CellType dataType;
								String Value;

								WorkbookSaveManagerExcel2007.GetCellValueInfo(kvp.Value, out dataType, out Value);

								SpreadsheetMLMain.WriteCellElement(this,
									Infragistics.Documents.Excel.FormulaUtilities.CellAddress.GetCellReferenceString(rowValue.RowIndex, kvp.Key, workbook.CurrentFormat, true, true, -1, -1, false, CellReferenceMode.A1),
									dataType,
									0 );

								// write value element
								SpreadsheetMLMain.WriteVElement( this, Value );

								// end the value element
								this.XmlWriteManager.WriteEndElement();

								// end the cell element
								this.XmlWriteManager.WriteEndElement();
							}
							
							// end the row element
							this.XmlWriteManager.WriteEndElement();
						} 

						// end the worksheet element
						this.XmlWriteManager.WriteEndElement();
					}
				}
				// end sheetData elements
				this.XmlWriteManager.WriteEndElement();
			}

			// end externalBook element
			this.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Like SaveDdeLinkElement, but first creates an external relationship to ObjectLink; its
		/// id and the prog id go on oleLink, which LoadOleLinkElement resolves back through that
		/// relationship.
		/// </summary>
		private void SaveOleLinkElement(OleLinkWorkbookReference oleLinkReference)
		{
			ObjectModelExcelDocumentManager excelDocumentManager = this.ExcelDocumentManager;
			WorkbookSaveManagerExcel2007 saveManager = excelDocumentManager.SaveManager;
			Workbook workbook = saveManager.Workbook;
			
			String relid = excelDocumentManager.CreateExternalRelationship(oleLinkReference.ObjectLink, excelDocumentManager.GetOleObjectRelationshipType());

			SpreadsheetMLMain.WriteOleLinkElement(this, relid, oleLinkReference.ProgId);

			SpreadsheetMLMain.WriteOleItemsElement(this);
			foreach (OleItem item in oleLinkReference.Items)
			{
				SpreadsheetMLMain.WriteOleItemElement(this, item.Name, item.Icon, item.Advise, item.PreferPic);
				this.XmlWriteManager.WriteEndElement();
			}

			this.XmlWriteManager.WriteEndElement();
			this.XmlWriteManager.WriteEndElement();
		}

		#endregion // Savers

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// The cast throws InvalidCastException if the part's document manager is of another type.
		/// </summary>
		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager(this); }
		}

		#endregion Properties

		#region Fields

		/// <summary>
		/// Column of the cell being loaded, set by LoadCellElement and read by LoadVElement. It
		/// lives on the single instance, so it carries over between those two callbacks.
		/// </summary>
		private short _currentColumnIndex;

		/// <summary>
		/// Loader callbacks cast their part manager to this class to reach _currentColumnIndex.
		/// </summary>
		public static readonly ObjectModelExternalLinkPartManager Instance = new ObjectModelExternalLinkPartManager();

		#endregion Fields

		#region Helpers

		private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion // Helpers
	}
}
