/*
 * Writes a worksheet's main XML element for an XLSX package from the object model, using the
 * worksheet held in _worksheet. SaveWorksheetElement is the entry point: it sorts the data
 * validation rules by whether their formulas hold 3D references, opens the worksheet element and
 * writes its children in schema order. The sheet data, controls and extension list steps return
 * WorkItems, so the later writes are chained with Then, and the worksheet end element is written
 * last. Each helper opens its element through the SS or SS2009 writers and closes it with
 * WriteEndElement, which keeps the nesting balanced.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.FormulaUtilities;
using SS = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;
using SS2009 = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetML2009Main;
using Infragistics.Documents.Core;
using Infragistics.Documents.Excel.Sorting;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers {
	internal sealed partial class ObjectModelWorksheetPartManager : Infragistics.Documents.OfficeOpenXml.Excel.PartManagers.WorksheetPartManager
	{
		#region Member Variables


		/// <summary>
		/// Shared instance exposed to callers that need this worksheet part manager.
		/// </summary>
		public static readonly ObjectModelWorksheetPartManager Instance = new ObjectModelWorksheetPartManager();

		#endregion //Member Variables

		#region Nested Classes

		#region DVInfo

		/// <summary>
		/// Groups a data validation rule with its formula strings, an active flag for the first
		/// formula, and its range reference text.
		/// </summary>
		private class DVInfo
		{
			public DataValidationRule	Rule;
			public string				Formula1;
			public bool					Formula1IsActive;
			public string				Formula2;
			public string				Sqref;
		}

		#endregion //DVInfo

		#endregion //Nested Classes

		#region Properties

		#region ExcelDocumentManager

		public ObjectModelExcelDocumentManager ExcelDocumentManager
		{
			get { return GetExcelDocumentManager( this ); }
		}

		/// <summary>
		/// Static so that callbacks which only receive the base part manager can still reach the
		/// Excel document manager; the cast throws InvalidCastException for any other manager type.
		/// </summary>
		private static ObjectModelExcelDocumentManager GetExcelDocumentManager( XmlPartManagerBase partManager )
		{
			return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
		}

		#endregion //ExcelDocumentManager

		#region Worksheet

		internal Worksheet Worksheet
		{
			get { return _worksheet; }
		}

		#endregion //Worksheet

		#endregion //Properties

		#region Methods

		#region SaveWorksheetElement

		private WorkItem SaveWorksheetElement( WorkbookSaveManagerExcel2007 saveManager, SheetRelationships relationships )
		{
			PrintOptions printOptions = _worksheet.PrintOptions;
			WorksheetSerializationCache cache = saveManager.GetSerializationCache( _worksheet );

			// Computed up front and stored in a field so later steps of this save can read it.
			_needsFullRecalc = ShouldForceFullCalcOnLoad( _worksheet );

			// Rules that reference other sheets are written into the extension list.
			List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidationsNon3d = null;
			List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>> dataValidations3d = null;

			foreach ( KeyValuePair<DataValidationRule, WorksheetReferenceCollection> pair in _worksheet.DataValidationRules )
			{
				DataValidationRule rule = pair.Key;

				// A rule goes to the 3D list if either of its formulas has a 3D reference. A list
				// stays null when no rule falls into it, and that null is passed on to the
				// writers.
				if ( Has3dReferences( rule.GetFormula1( null ) ) || Has3dReferences( rule.GetFormula2( null ) ) )
				{
					if ( dataValidations3d == null )
						dataValidations3d = new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();

					dataValidations3d.Add( pair );
				}
				else
				{
					if ( dataValidationsNon3d == null )
						dataValidationsNon3d = new List<KeyValuePair<DataValidationRule, WorksheetReferenceCollection>>();

					dataValidationsNon3d.Add( pair );
				}
			}

			// Opens the worksheet element, which stays open until the last continuation writes its
			// end element.
			SS.WriteWorksheetElement( this );

			// The VML namespace is declared on the root only when a legacy drawing or legacy
			// header/footer drawing relationship exists.
			if ( relationships.LegacyDrawingRelationshipId != null || relationships.LegacyDrawingHFRelationshipId != null )
				this.XmlWriteManager.WriteNamespaceDeclaration( VmlNamespace.Instance, false );

			// These calls follow the schema's fixed child order for the worksheet element, so
			// reordering them would produce elements out of sequence.
			this.SaveSheetPrElement();
			this.SaveDimensionElement( saveManager, cache );
			this.SaveSheetViewsElement();
			this.SaveSheetFormatPrElement();
			this.SaveColsElement( saveManager );

			// Everything after sheetData runs only once the sheet data WorkItem completes. The
			// controls and extLst steps return WorkItems of their own, so the next step waits for
			// each of them.
			return this.SaveSheetDataElement( saveManager )
				.Then( () =>
				{
					this.SaveSheetCalcPrElement();
					this.SaveSheetProtectionElement();
					this.SaveProtectedRangesElement();
					this.SaveAutoFilterElement( saveManager, _worksheet.FilterSettings, false );
					this.SaveSortStateElement( saveManager, _worksheet.SortSettings.Region, _worksheet.SortSettings, false, _worksheet.SortSettings.SortType );
					this.SaveCustomSheetViewsElement( saveManager );
					this.SaveMergeCellsElement();
					this.SaveConditionalFormatting( saveManager );
					// Only the rules without 3D references are written here; the 3D ones go into
					// the extension list further down the chain.
					this.SaveDataValidationsElement( saveManager, dataValidationsNon3d );
					this.SaveHyperlinksElement();
					this.SavePrintOptionsElement( printOptions );
					SavePageMarginsElement( this, printOptions );
					SavePageSetupElement( this, printOptions );
					SaveHeaderFooterElement( this, printOptions );
					this.SaveRowBreaksElement( printOptions );
					this.SaveColBreaksElement( printOptions );
					SaveDrawingElement( this, relationships.DrawingRelationshipId );
					SaveLegacyDrawingElement( this, relationships.LegacyDrawingRelationshipId );
					SaveLegacyDrawingHFElement( this, relationships.LegacyDrawingHFRelationshipId );
					SavePictureElement( this, saveManager, cache );
				} )
				.Then( () => { return this.SaveControlsElement(); } )
				.Then( () => { this.SaveTablePartsElement(); } )
				.Then( () => { return this.SaveExtLstElement( saveManager, dataValidations3d ); } )
				.Then( () => { this.XmlWriteManager.WriteEndElement(); } );
		}

		#endregion //SaveWorksheetElement

		#region SaveSheetPrElement

		private void SaveSheetPrElement()
		{
			// The VBA object name is passed only when the workbook carries 2007 VBA data, and
			// stays null otherwise.
			string vbaObjName = null;
			if ( null != _worksheet.Workbook.VBAData2007 )
				vbaObjName = _worksheet.VBAObjectName;
			SS.WriteSheetPrElement( this,
				false, false, 
				null, 
				false,
				false,
				true,
				vbaObjName,
				false,
				true
				);

			// tabColor, outlinePr and pageSetUpPr are written inside sheetPr before it is closed,
			// in this order.
			this.SaveTabColorElement();
			this.SaveOutlinePrElement();
			this.SavePageSetUpPrElement();

			this.XmlWriteManager.WriteEndElement();
		}

		#endregion //SaveSheetPrElement

		#region SaveSheetProtectionElement

		private void SaveSheetProtectionElement( )
		{
			WorksheetProtection protection = _worksheet.Protection;

			// Transitional files keep the legacy XOR hashed password when a non-zero one is present;
			// otherwise the salted hash password is written.
			bool useXorPassword = this.DocumentManager.Conformance == ST_ConformanceClass.transitional;

			#region Weak Password

			// Traced cases for the two checks below: a XOR value of 0 turns the flag off here, and
			// a null XOR value turns it off in the next check. So the XOR path is used only for
			// transitional files with a non-zero XOR value, and everything else falls to the
			// salted branch.
			if ( useXorPassword )
			{
				ushort? xorPasswordValue_w = protection.PasswordInfo.GetXorPasswordValue( );
				useXorPassword = ! ( null != xorPasswordValue_w && 0 == (int)xorPasswordValue_w.Value );
			}

			if ( useXorPassword )
			{
				ushort? xorPasswordValue_w = protection.PasswordInfo.GetXorPasswordValue( );
				useXorPassword = ! ( null == xorPasswordValue_w );
			}

			#endregion // Weak Password
			
			if ( ! useXorPassword )
			{
				string password;

				byte[] salt, hash;
				uint? spinCount;
				protection.PasswordInfo.GetStrictPasswordValue( out password, out hash, out salt, out spinCount );

				// A hash or salt is Base64-encoded when present and written as null otherwise. The
				// protection attributes mark what is blocked, so each Allow or Select flag from
				// the model is negated.
				SS.WriteSheetProtectionElement( this,
					password, hash == null ? null : Convert.ToBase64String( hash ), salt == null ? null : Convert.ToBase64String( salt ), spinCount,
					this._worksheet.IsProtected,

					!protection.AllowEditObjects,
					!protection.AllowEditScenarios,
					!protection.AllowFormattingCells,
					!protection.AllowFormattingColumns,
					!protection.AllowFormattingRows,
					!protection.AllowInsertingColumns,
					!protection.AllowInsertingRows,
					!protection.AllowInsertingHyperlinks,
					!protection.AllowDeletingColumns,
					!protection.AllowDeletingRows,
					!protection.SelectLockedCells,
					!protection.AllowSorting,
					!protection.AllowFiltering,
					!protection.AllowUsingPivotTables,
					!protection.SelectUnlockedCells );
			}
			else
			{
				// By the checks above this value is non-null here, and it is written as an
				// unsigned short hex attribute.
				ushort? xorPasswordValue = protection.PasswordInfo.GetXorPasswordValue( );
				SS.WriteSheetProtectionElement( this,
					xorPasswordValue.HasValue ? new ST_UnsignedShortHex( xorPasswordValue.Value ) : (ST_UnsignedShortHex?)null,

					this._worksheet.IsProtected,

					!protection.AllowEditObjects,
					!protection.AllowEditScenarios,
					!protection.AllowFormattingCells,
					!protection.AllowFormattingColumns,
					!protection.AllowFormattingRows,
					!protection.AllowInsertingColumns,
					!protection.AllowInsertingRows,
					!protection.AllowInsertingHyperlinks,
					!protection.AllowDeletingColumns,
					!protection.AllowDeletingRows,
					!protection.SelectLockedCells,
					!protection.AllowSorting,
					!protection.AllowFiltering,
					!protection.AllowUsingPivotTables,
					!protection.SelectUnlockedCells );
			}

			this.XmlWriteManager.WriteEndElement( );
		}

		#endregion // SaveSheetProtectionElement

		#region SaveSheetViewsElement
		private void SaveSheetViewsElement()
		{
			// A single sheetView is written inside sheetViews.
			SS.WriteSheetViewsElement(this);

			this.SaveSheetViewElement();

			this.XmlWriteManager.WriteEndElement();
		}

		#region SaveSheetViewElement

		private void SaveSheetViewElement()
		{
			Workbook workbook = this.ExcelDocumentManager.Workbook;
			WorksheetDisplayOptions displayOptions = _worksheet.DisplayOptions;

			string topLeftCell = null;
			// topLeftCell is built only when the unfrozen pane is scrolled away from the first row
			// and column. For example, column 2 with row 0 still yields a reference, while 0 and 0
			// leave it null.
			int topLeftColIndex = (int)displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane;
			int topLeftRowIndex = displayOptions.UnfrozenPaneSettings.FirstRowInTopPane;

			if ( topLeftColIndex > 0 || topLeftRowIndex > 0 )
			{
				topLeftCell = CellAddress.GetCellReferenceString(
					topLeftRowIndex, 
					topLeftColIndex,
					workbook.CurrentFormat,
					true, true, -1, -1, false, CellReferenceMode.A1 );
			}
			
			// The tab is marked selected when the sheet is the workbook's selected sheet or is
			// flagged as tab-selected. The default-grid-color flag is set exactly when the
			// gridline color index is 64, and the index is also written as is.
			SS.WriteSheetViewElement( this, 0, false,
				displayOptions.ShowFormulasInCells, 
				displayOptions.ShowGridlines,
				displayOptions.ShowRowAndColumnHeaders,
				displayOptions.ShowZeroValues,
				displayOptions.OrderColumnsRightToLeft,
				workbook.WindowOptions.SelectedSheet == this._worksheet || (this._worksheet.IsTabSelected), 
				displayOptions.ShowRulerInPageLayoutView,
				displayOptions.ShowOutlineSymbols,
				displayOptions.GridlineColorIndex == 64,
				displayOptions.ShowWhitespaceInPageLayoutView,
				XlsxUtilities.ToST_SheetViewType(displayOptions.View),
				topLeftCell, 
				(uint)displayOptions.GridlineColorIndex,
				(uint)displayOptions.CurrentMagnificationLevel, (uint)displayOptions.MagnificationInNormalView,
				(uint)displayOptions.MagnificationInPageBreakView, (uint)displayOptions.MagnificationInPageLayoutView );

			FrozenPaneSettings	frozenPaneSettings	= _worksheet.DisplayOptions.FrozenPaneSettings;
			UnfrozenPaneSettings unfrozenPaneSettings = _worksheet.DisplayOptions.UnfrozenPaneSettings;

			// The pane element is written only when the active pane settings (frozen or unfrozen,
			// chosen by PanesAreFrozen) contain a split; the selection elements are always
			// written.
			if (displayOptions.PanesAreFrozen && (frozenPaneSettings.HasHorizontalSplit || frozenPaneSettings.HasVerticalSplit) ||
				!displayOptions.PanesAreFrozen && (unfrozenPaneSettings.HasHorizontalSplit || unfrozenPaneSettings.HasVerticalSplit))
			{
				this.SavePaneElement(displayOptions);
			}

			this.SaveSelectionElements(displayOptions);

			this.XmlWriteManager.WriteEndElement();
		}
		#endregion // SaveSheetViewElement

		#endregion //SaveSheetViewsElement

		#region SaveSortStateElement

		/// <summary>
		/// Writes the sortState element.
		/// </summary>
		/// <param name="saveManager">The WorkbookSaveManagerExcel2007 object.</param>
		/// <param name="region">The sorted region.</param>
		/// <param name="sortSettings">The SortSettings object containing the sort conditions.</param>
		/// <param name="isFilterSort">If true, writes out the autofilter sort else writes out the regular sort.</param>
		/// <param name="sortType">Specifies whether the sortType was horizontal or vertical.</param>
		private void SaveSortStateElement( WorkbookSaveManagerExcel2007 saveManager, WorksheetRegion region, SortSettings<RelativeIndex> sortSettings, bool isFilterSort, WorksheetSortType sortType = WorksheetSortType.Rows )
		{
			// With no region there is no sortState element at all.
			if ( null == region )
				return;

			// The sort method attribute carries the sort method only when an alternate method is
			// set, and none otherwise.
			SS.WriteSortStateElement( this, region.ToString( CellReferenceMode.A1, false, true, true ), 
				sortType == WorksheetSortType.Columns, sortSettings.CaseSensitive, sortSettings.HasAlternateSortMethod ? XlsxUtilities.ToST_SortMethod( sortSettings.SortMethod ) : ST_SortMethod.none );

			WorksheetSerializationCache saveCache = saveManager.GetSerializationCache( region.Worksheet );
			foreach ( KeyValuePair<RelativeIndex, SortCondition> kvp in sortSettings.SortConditions )
			{
				RelativeIndex relativeIndex = kvp.Key;
				SortCondition condition = kvp.Value;

				string customList = null;
				// Defaults used when the condition is not an icon condition: the first icon set
				// type and no icon index.
				ST_IconSetType iconSetType = ST_IconSetType._3Arrows;
				uint? iconIndex = null;

				if ( condition is CustomListSortCondition customListSortCondition )
					customList = customListSortCondition.GetListString();
				if ( condition is IconSortCondition iconSortCondition )
				{
					iconSetType = iconSortCondition.IconSetInternal;
					iconIndex = iconSortCondition.IconIndexInternal;
				}

				// Each condition's reference is narrowed to one line of the region. For example,
				// with region B2:E10, a Rows sort and relative index 2 give D2:D10, while a
				// Columns sort with the same index gives B4:E4.
				WorksheetRegionAddress address = region.Address;
				if ( WorksheetSortType.Columns == sortType )
					address = address.WithFirstRowIndex( (short)( address.FirstRowIndex + relativeIndex.Index ) ).WithLastRowIndex( (short)( address.FirstRowIndex + relativeIndex.Index ) );
				else
					address = address.WithFirstColumnIndex( (short)( address.FirstColumnIndex + relativeIndex.Index ) ).WithLastColumnIndex( (short)( address.FirstColumnIndex + relativeIndex.Index ) );

				// The dxf ids come from the filter-sort cache or the regular sort cache, depending
				// on isFilterSort; the filter lookup takes the index as a short.
				SS.WriteSortConditionElement( this,
					address.ToString( true, true, this._worksheet.CurrentFormat, CellReferenceMode.A1, null ),
					condition.SortDirection == SortDirection.Descending, condition.SortByValue, customList,
					isFilterSort ? saveCache.GetWorksheetFilterSortConditionDxfIds( (short)relativeIndex.Index ) : saveCache.GetWorksheetSortConditionDxfIds( relativeIndex.Index ),
					iconSetType, iconIndex );
			}

			this.XmlWriteManager.WriteEndElement();
		}
		#endregion //SaveSortStateElement

		#region SaveSlicerElement

		private WorkItem SaveSlicerElement( BinaryData slicer )
		{
			// The slicer part is created first, and the slicer element is written only after
			// creation completes, using the second item of the creation result.
			return this
				.ExcelDocumentManager
				.CreatePart( 
					ObjectModelSlicerPartManager.Instance, slicer, null )
				.Then( t => {
					var data = t.GetResult();
					SS2009.WriteSlicerElement( this, data.Item2 );
					this.XmlWriteManager.WriteEndElement();
				} );
		}

		#endregion // SaveSlicerElement

		#region SaveTabColorElement

		private void SaveTabColorElement( )
		{
			// With no tab color info, no tabColor element is written.
			if ( null == _worksheet.DisplayOptions.TabColorInfo )
				return;

			// Color writing is delegated to the shared helper, which uses WriteTabColorElement to
			// emit the element.
			ObjectModelCommonPartHelpers.SaveColorInfo( this, this._worksheet.DisplayOptions.TabColorInfo, ColorableItem.WorksheetTab, SS.WriteTabColorElement );
		}

		#endregion // SaveTabColorElement

		#region SaveTablePartsElement
		private void SaveTablePartsElement()
		{
			// With no tables the tableParts element is omitted entirely rather than written empty.
			if (this._worksheet.Tables.Count == 0)
				return;

			// The count attribute equals the number of tables, and one tablePart child follows for
			// each table.
			SS.WriteTablePartsElement(this, (uint)this._worksheet.Tables.Count );

			Utilities.ForEach( this._worksheet.Tables, this.SaveTablePartElement);

			this.XmlWriteManager.WriteEndElement();
		}
		private void SaveTablePartElement( WorksheetTable table )
		{
			// The relationship id recorded for this table from the part being written links the
			// element to the table's part.
			string id = ExcelDocumentManager.GetRelationshipFromActivePart(table).Id;

			SS.WriteTablePartElement(this, id );

			this.XmlWriteManager.WriteEndElement();
		}
		#endregion //SaveTablePartsElement

		#region ShouldForceFullCalcOnLoad

		private static bool ShouldForceFullCalcOnLoad( Worksheet ws )
		{
			// A manual-calculation workbook that is not recalculated before saving is flagged for
			// a full calculation on load.
			if ( ws.Workbook.CalculationMode == CalculationMode.Manual && ws.Workbook.RecalculateBeforeSave == false )
			{
				return true;
			}

			// Charts are calculated only after shapes are loaded, so force a calculation when there is one.
			int worksheetShapesCount = ws.Shapes.Count;
			if ( worksheetShapesCount > 0 )
			{
				WorksheetShapeCollection shapeCollection = ws.Shapes;

				// Only the direct items of the shape collection are checked; the first chart found
				// returns true.
				for (int i = 0; i < worksheetShapesCount; i++)
					if (shapeCollection[i] is WorksheetChart)
					{
						return true;
					}
			}

			return false;
		}

		#endregion //ShouldForceFullCalcOnLoad

		#region CF Loading Code
		
		private static ConditionalFormatInfo GetConditionalFormatInfo( Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, out CfRuleInfo rule )
		{
			// The out parameter is cleared first so it is assigned on every return path, including
			// the failing ones.
			rule = null;

			ObjectModelWorksheetPartManager thisPartManager = partManager as ObjectModelWorksheetPartManager;
			ConditionalFormatInfo cfInfo = thisPartManager._conditionalFormatInfo;
			// Returns null when either the pending conditional format info or its current rule
			// fails its Assert check.
			if ( ! ConditionalFormatInfo.Assert( cfInfo ) )
				return null;
			
			rule = cfInfo.CurrentRule;
			if ( ! CfRuleInfo.Assert( rule ) )
				return null;

			return cfInfo;
		}
		#endregion // CF Loading Code

		#region ReadCT_FormulaElementCallback

		/// <summary>
		/// Signature for callbacks that read a formula element's text into the out value.
		/// </summary>
		private delegate void ReadCT_FormulaElementCallback( XmlPartManagerBase partManager, out string value );

		#endregion ReadCT_FormulaElementCallback

		#endregion //Methods
	}

}
