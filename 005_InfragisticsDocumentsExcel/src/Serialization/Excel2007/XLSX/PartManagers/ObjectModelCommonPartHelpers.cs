/*
 * Shares the load and save handling for SpreadsheetML elements that occur in several XLSX parts:
 * font properties, colors, rich text runs, defined names, drawing anchors and cell values. Loading
 * works through callbacks registered on a part manager, each keyed by a namespace-qualified
 * element name. Each callback finds an object of a given type on the part manager's context stack
 * and fills it from the element's attributes; some callbacks push a new object that child elements
 * then fill, so an anchor collects markers, and a run collects font properties and a color. Saving
 * goes the other way: each Save method opens an element through a SpreadsheetMLMain writer and
 * closes it with WriteEndElement, so opens and closes must stay paired and in order. A per-thread
 * cache lets numeric cell values that repeat share one boxed double.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;

using DrawingMLSpreadsheetDrawing = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.DrawingMLSpreadsheetDrawing;
using SpreadsheetMLMain = Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions.SpreadsheetMLMain;
using Utilities = Infragistics.Documents.Excel.Utilities;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
    internal static class ObjectModelCommonPartHelpers
    {
        #region EscapeNewLine
        /// <summary>
        /// Null input is returned unchanged. Otherwise every CRLF and then every remaining LF
        /// becomes replacement, so "a\r\nb\nc" with replacement "\n" gives "a\nb\nc".
        /// </summary>
        internal static string EscapeNewLine(string text, string replacement)
        {
            // Excel only seems to recognize the LF character (not CRLF) as the end
            // of a line in the formatted strings.
            // NOTE: We need to convert CRLF to LF first, because a CRLF will come through as converting 
            // into "LFLF" first.
            if (text != null)
            {
                text = text.Replace("\r\n", replacement);
                text = text.Replace("\n", replacement);
            }
            return text;
        }
        #endregion //EscapeNewLine

        #region GetExcelDocumentManager
        /// <summary>
        /// Casts the part's document manager to the object model manager type; a manager of another
        /// type makes the cast throw InvalidCastException. Every helper here that needs the
        /// workbook, load manager or save manager reaches it through this cast.
        /// </summary>
        private static ObjectModelExcelDocumentManager GetExcelDocumentManager(XmlPartManagerBase partManager)
        {
            return (ObjectModelExcelDocumentManager)partManager.DocumentManager;
        }
        #endregion //GetExcelDocumentManager

        #region LoadAbsoluteAnchorElement
        /// <summary>
        /// LoadPosElement and LoadExtElement later find this empty anchor by type on the stack and
        /// set its position and size.
        /// </summary>
        private static void LoadAbsoluteAnchorElement(XmlPartManagerBase partManager)
        {
            // store the absolute anchor on the context stack so it can be updated when positions and size is loaded
            partManager.ContextStack.Push(new CT_AbsoluteAnchor());
        }
        #endregion //LoadAbsoluteAnchorElement

        #region LoadAnchorElement
        /// <summary>
        /// Handles the anchor element of a shape, which only matters when a WorksheetShape is on
        /// the context stack; without one the element is ignored and nothing is pushed, so child
        /// from and to elements find no two-cell anchor from here.
        /// </summary>
        private static void LoadAnchorElement(XmlPartManagerBase partManager)
        {
            WorksheetShape shape = partManager.ContextStack.Get<WorksheetShape>();
            if (shape == null)
                return;

            // read the two attributes of this elementl
            bool moveWithCells, sizeWithCells;
            SpreadsheetMLMain.ReadAnchorElement(partManager, out moveWithCells, out sizeWithCells);

            // calculate the edit as
            ST_EditAs editAs;
            // Converts the two anchor flags into an edit mode. moveWithCells=false gives Absolute.
            // Otherwise sizeWithCells picks TwoCell when true and OneCell when false.
            if (moveWithCells)
                editAs = sizeWithCells ? ST_EditAs.twoCell : ST_EditAs.oneCell;
            else
                editAs = ST_EditAs.absolute;

            // create the anchor
            CT_TwoCellAnchor twoCellAnchor = new CT_TwoCellAnchor()
            {
                EditAs = editAs,
            };

            // store it on the context stack so that child elements can manipulate it
            partManager.ContextStack.Push(twoCellAnchor);
        }
        #endregion //LoadAnchorElement

        #region LoadBElement

        /// <summary>
        /// Font property callbacks share one pattern: find the IWorkbookFont on the stack (for rich
        /// text runs, the one LoadRPrElement pushed), read one element and set one property. The
        /// read bool is mapped to the tri-state defaultable boolean.
        /// </summary>
        private static void LoadBElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
            if (null == font)
                return;	//Bold then better not be relevant. Unexpected as well.

            bool isBold;
            SpreadsheetMLMain.ReadBElement(partManager, out isBold);
            font.Bold = XlsxUtilities.ToExcelDefaultableBoolean(isBold);
        }

        #endregion	//LoadBElement

        #region LoadClientDataElement

        private static void LoadClientDataElement(XmlPartManagerBase partManager)
        {
            // The anchor property could be null if the specified element was not an anchor element. 
            // We process anchor elements in custom load routines so for anchor elements we know 
            // it will not be the case. Still it is a valid scenario which was not handled here.
            //
            EG_Anchor anchor = partManager.ContextStack.Get<EG_Anchor>();

            if (anchor == null)
                return;
            
            bool locksWithSheet, printsWithSheet;
            // Any client data already on the anchor is replaced; both flags come straight from the
            // element's attributes.
            DrawingMLSpreadsheetDrawing.ReadClientDataElement(partManager, out locksWithSheet, out printsWithSheet);

            anchor.ClientData = new CT_AnchorClientData()
            {
                FLocksWithSheet = locksWithSheet,
                FPrintsWithSheet = printsWithSheet,
            };
        }
        #endregion //LoadClientDataElement

        #region LoadColElement

        /// <summary>
        /// The col, colOff, row and rowOff callbacks all write into the CT_Marker that
        /// LoadFromElement or LoadToElement pushed; outside a marker they do nothing.
        /// </summary>
        private static void LoadColElement(XmlPartManagerBase partManager)
        {
            CT_Marker cellMarker = partManager.ContextStack.Get<CT_Marker>();
            
            if (cellMarker == null)
                return;
            
            int col;
            DrawingMLSpreadsheetDrawing.ReadColElement(partManager, out col);
            cellMarker.Col = col;
        }
        #endregion //LoadColElement

        #region LoadColOffElement
        /// <summary>
        /// Stores the offset inside the marker's column, as read into an ST_Coordinate.
        /// </summary>
        private static void LoadColOffElement(XmlPartManagerBase partManager)
        {
            CT_Marker cellMarker = partManager.ContextStack.Get<CT_Marker>();
            
            if (cellMarker == null)
                return;
            
            ST_Coordinate colOff;
            DrawingMLSpreadsheetDrawing.ReadColOffElement(partManager, out colOff);
            cellMarker.ColOff = colOff;
        }
        #endregion //LoadColOffElement

        #region LoadColorElement
        /// <summary>
        /// A color inside a conditional format belongs to the worksheet part's own handling. So
        /// when the part is a worksheet part with a ConditionalFormatInfo on the stack, the call is
        /// handed off and nothing else runs here.
        /// </summary>
        private static void LoadColorElement(XmlPartManagerBase partManager)
        {
            ObjectModelWorksheetPartManager worksheetPartManager = partManager as ObjectModelWorksheetPartManager;
            ConditionalFormatInfo formatInfo = worksheetPartManager != null ? worksheetPartManager.ContextStack.Get<ConditionalFormatInfo>() : null;

            if (null != formatInfo)
            {
                ObjectModelWorksheetPartManager.LoadColorElement(partManager);
                return;
            }

            // Otherwise the raw attributes are copied unchanged into the ColorInfo on the stack
            // (pushed by LoadRPrElement for runs). Turning them into a color happens later, in
            // LoadRPrEndElement.
            ColorInfo colorInfo = partManager.ContextStack.Get<ColorInfo>();
            
            if (colorInfo == null)
                return;

            // values to be read out by ReadColorElement
            bool? autoValue;
            uint? indexedValue;
            ST_UnsignedIntHex? rgbValue;
            uint? themeValue;
            double tintValue;

            SpreadsheetMLMain.ReadColorElement(partManager, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);

            colorInfo.Auto = autoValue;
            colorInfo.Indexed = indexedValue;
            colorInfo.RGB = rgbValue;
            colorInfo.Theme = themeValue;
            colorInfo.Tint = tintValue;
        }
        #endregion //LoadColorElement
        
        #region LoadColorInfo

        /// <summary>
        /// Lets callers pass any reader that yields the five color attributes, so the resolving
        /// code below works for any color element with that shape.
        /// </summary>
        public delegate void ReadCT_ColorElementCallback(XmlPartManagerBase partManager, out bool? autoValue, out uint? indexedValue, out ST_UnsignedIntHex? rgbValue, out uint? themeValue, out double tintValue);

        /// <summary>
        /// Resolves the attributes in a fixed priority: auto set to true, then rgb, then theme,
        /// then indexed, and Automatic when none is set. An element carrying both rgb and theme
        /// therefore yields the RGB color, and its theme is ignored.
        /// </summary>
        public static WorkbookColorInfo LoadColorInfo(XmlPartManagerBase partManager, ReadCT_ColorElementCallback callback)
        {
            bool? autoValue;
            uint? indexedValue;
            ST_UnsignedIntHex? rgbValue;
            uint? themeValue;
            double tintValue;

            callback(partManager, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);

            // A tint of exactly 0 becomes null, so the result then carries no tint at all.
            double? tint = tintValue != 0d ? tintValue : (double?)null;

            if (true == autoValue)
                return WorkbookColorInfo.Automatic;

            if (rgbValue != null)
            {
                // The ARGB bits held in the hex value are passed to ColorFromArgb as an int.
                return new WorkbookColorInfo(Utilities.ColorFromArgb((int)(uint)rgbValue.Value), null, tint, true, false);
            }

            if (themeValue != null)
            {
                // The theme number is cast straight to the enum, so theme value N becomes the enum
                // member whose value is N.
                WorkbookThemeColorType colorType = (WorkbookThemeColorType)themeValue.Value;
                return new WorkbookColorInfo(null, colorType, tint, true, false);
            }

            if (indexedValue != null)
            {
                Workbook document = GetExcelDocumentManager(partManager).Workbook;
                // Indexed colors are built with the workbook, and the index is resolved against
                // the workbook passed in.
                return new WorkbookColorInfo(document, (int)indexedValue.Value);
            }

            return WorkbookColorInfo.Automatic;
        }
        #endregion //LoadColorInfo

        /// <summary>
        /// Unlike LoadColorInfo, keeps all five raw attributes without choosing among them and
        /// without turning a zero tint into null, for callers that resolve the color later.
        /// </summary>
        public static ColorInfo LoadColorInfoInternal(XmlPartManagerBase partManager, ReadCT_ColorElementCallback callback)
        {
            bool? autoValue;
            uint? indexedValue;
            ST_UnsignedIntHex? rgbValue;
            uint? themeValue;
            double tintValue;

            callback(partManager, out autoValue, out indexedValue, out rgbValue, out themeValue, out tintValue);

            return new ColorInfo()
            {
                Auto = autoValue,
                Indexed = indexedValue,
                RGB = rgbValue,
                Theme = themeValue,
                Tint = tintValue,
            };
        }

        /// <summary>
        /// The reader is passed in so the same font callbacks can serve different name elements,
        /// such as rFont in rich text runs.
        /// </summary>
        public delegate void ReadFontNameElementCallback(XmlPartManagerBase partManager, out string valValue);

        #region LoadDefinedNameElement
        /// <summary>
        /// External workbook parts use the same element, so when an ExternalWorkbookReference is on
        /// the stack the element goes to the external variant and none of the code below runs.
        /// </summary>
        private static void LoadDefinedNameElement(XmlPartManagerBase partManager)
        {
            ObjectModelExcelDocumentManager documentManager = GetExcelDocumentManager(partManager);
            Workbook workbook = documentManager.Workbook;
            ExternalWorkbookReference externalWorkbook = partManager.ContextStack.Get<ExternalWorkbookReference>();

            if (externalWorkbook != null)
            {
                LoadDefinedNameElement_External(partManager, documentManager, workbook, externalWorkbook);
                return;
            }

            string name, comment, serializedRef, customMenu, description, help, statusBar;
            uint? localSheetId;
            bool hidden, isFunction, vbProcedure;
            bool xlm;
            uint? functionGroupId;
            string shortcutKey;
            bool publishToServer, workbookParameter;

            SpreadsheetMLMain.ReadDefinedNameElement(
                partManager,
                out serializedRef, out name, out comment,
                out customMenu, out description, out help, out statusBar,
                out localSheetId, out hidden, out isFunction, out vbProcedure, out xlm, out functionGroupId, out shortcutKey, out publishToServer, out workbookParameter);
            
            bool useDefinedNameCloneOnEachSheet = false;
            // Built-in names carry a "_xlnm." prefix in the file, which is stripped here:
            // "_xlnm.Print_Area" becomes "Print_Area". SaveDefinedNameElement puts the prefix back
            // for built-in names.
            if (name.StartsWith("_xlnm."))
            {
                name = name.Substring("_xlnm.".Length);
                useDefinedNameCloneOnEachSheet = true;
            }

            object scope;
            // A localSheetId below the worksheet count scopes the name to that sheet; a missing or
            // out-of-range id falls back to workbook scope. With 3 worksheets, id 2 scopes to the
            // third sheet and id 3 scopes to the workbook.
            if (localSheetId != null && localSheetId.Value < (uint)workbook.Worksheets.Count)
                scope = workbook.Worksheets[(int)localSheetId];
            else
                scope = workbook;

            // Built against the workbook's named reference collection with its scope and hidden
            // flag; the name, function flag and comment are set afterwards.
            NamedReference namedRef = new NamedReference(workbook.NamedReferences, scope, hidden);

            namedRef.Name = name;
            namedRef.IsFunction = isFunction;
            namedRef.Comment = comment;

            // The stored text is preprocessed by the load manager before parsing. Parsing uses the
            // invariant culture, so number and list separators in the file are read the same on
            // any machine culture.
            WorkbookLoadManagerExcel2007.PreprocessLoadedFormula(ref serializedRef);

            // Unlike the external path, which uses TryParse and falls back to #REF!, this parses
            // with Parse and has no fallback.
            SingleTargetFormula formula = (SingleTargetFormula)Formula.Parse(
                serializedRef, workbook.CellReferenceMode, FormulaType.NamedReferenceFormula,
                workbook.CurrentFormat, CultureInfo.InvariantCulture,
                documentManager.LoadManager.OrderedExternalReferences);

            namedRef.SetFormulaInternal(formula, false);

            // Each loaded name is recorded with its hidden flag in the load manager's
            // NamedReferenceInfos list.
            WorkbookLoadManagerExcel2007.NamedReferenceInfo namedReferenceInfo = new WorkbookLoadManagerExcel2007.NamedReferenceInfo();
            namedReferenceInfo.Hidden = hidden;
            namedReferenceInfo.Reference = namedRef;
            documentManager.LoadManager.NamedReferenceInfos.Add(namedReferenceInfo);
        }

        /// <summary>
        /// External names attach to the workbook reference most recently added to the load
        /// manager's WorkbookReferences list, so that reference must already be registered when its
        /// names are read; on an empty list the index of -1 throws.
        /// </summary>
        private static void LoadDefinedNameElement_External(XmlPartManagerBase partManager, ObjectModelExcelDocumentManager manager, Workbook workbook, ExternalWorkbookReference externalWorkbook)
        {
            string name, refersTo;
            uint? sheetId;
            SpreadsheetMLMain.ReadDefinedNameElement(partManager, out name, out refersTo, out sheetId);

            List<WorkbookReferenceBase> workbookRefs = manager.LoadManager.WorkbookReferences;
            WorkbookReferenceBase workbookRef = workbookRefs[workbookRefs.Count - 1];

            object scope = workbookRef;
            // A sheetId scopes the name to that sheet of the external workbook; without one, the
            // workbook reference itself is the scope.
            if (sheetId != null)
                scope = workbookRef.GetWorksheetReference((int)sheetId);

            // The named reference is fetched before refersTo is checked, so a name without
            // refersTo ends up with no formula set here.
            NamedReferenceBase namedRef = workbookRef.GetNamedReference(name, scope, true);

            if (refersTo == null)
                return;

            // Adds a leading '=' when it is missing: "Sheet1!$A$1" becomes "=Sheet1!$A$1". Parsing
            // is always in A1 mode with the invariant culture.
            if (!refersTo.StartsWith("="))
                refersTo = "=" + refersTo;

            Formula formula;
            FormulaParseException exception;
            
            bool succeeded = Formula.TryParse(
                refersTo, CellReferenceMode.A1, FormulaType.ExternalNamedReferenceFormula,
                workbook.CurrentFormat, CultureInfo.InvariantCulture,
                manager.LoadManager.OrderedExternalReferences,
                out formula, out exception);

            // Text that fails to parse is replaced by a #REF! error formula, so the name still
            // gets a formula.
            if (succeeded == false)
                formula = Formula.Parse("=#REF!", CellReferenceMode.A1, FormulaType.ExternalNamedReferenceFormula, workbook.CurrentFormat, CultureInfo.InvariantCulture, manager.LoadManager.OrderedExternalReferences);

            // since we don't process external references, we are simply serializing them as-is, the token will save
            // correctly, but won't convert it back to global ones like we need, so lets go through the external references
            // and change the formula to refer to the local workbook (which will be external from the book of the original formula
            for (int i = 0; i < formula.PostfixTokenList.Length; i++)
            {
                ReferenceToken token = formula.PostfixTokenList[i] as ReferenceToken;

                // Only tokens that report Is3DReference are retargeted to externalWorkbook; all
                // other tokens in the postfix list are left unchanged.
                if (token != null && token.Is3DReference)
                    token.SetWorkbookReference(externalWorkbook);
            }

            // The cast requires the parsed formula, including the #REF! fallback, to be a
            // SingleTargetFormula.
            namedRef.FormulaInternal = (SingleTargetFormula)formula;
        }
        #endregion //LoadDefinedNameElement

        #region LoadDefinedNamesElement
        private static void LoadDefinedNamesElement(XmlPartManagerBase partManager)
        {
        }
        #endregion //LoadDefinedNamesElement

        #region LoadExtElement
        /// <summary>
        /// Only one-cell and absolute anchors receive a size here. A one-cell anchor is checked
        /// first; two-cell anchors are not checked; with neither on the stack, the size is dropped.
        /// </summary>
        private static void LoadExtElement(XmlPartManagerBase partManager)
        {
            ST_PositiveCoordinate cx, cy;
            DrawingMLSpreadsheetDrawing.ReadExtElement(partManager, out cx, out cy);
            CT_PositiveSize2D size = new CT_PositiveSize2D()
            {
                CX = cx,
                CY = cy
            };

            CT_OneCellAnchor oneCellAnchor = partManager.ContextStack.Get<CT_OneCellAnchor>();
            if (oneCellAnchor != null)
            {
                oneCellAnchor.Ext = size;
                return;
            }
            
            CT_AbsoluteAnchor absoluteAnchor = partManager.ContextStack.Get<CT_AbsoluteAnchor>();
            if (absoluteAnchor != null)
            {
                absoluteAnchor.Ext = size;
                return;
            }

            // out of scope
        }
        #endregion //LoadExtElement

        #region LoadFamilyElement
        private static void LoadFamilyElement(XmlPartManagerBase partManager)
        {
            int familyID;
            SpreadsheetMLMain.ReadFamilyElement(partManager, out familyID);
        }
        #endregion //LoadFamilyElement

        #region LoadFontNameElement

        /// <summary>
        /// Sets the font name through whichever reader was registered;
        /// RegisterFormattedStringElementCallbacks uses rFont with ReadRFontElement.
        /// </summary>
        private static void LoadNameElement(XmlPartManagerBase partManager, ReadFontNameElementCallback readElement)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;

            string valValue;
            readElement(partManager, out valValue);
            font.Name = valValue;
        }

        #endregion	//LoadFontNameElement

        #region LoadFromElement
        /// <summary>
        /// The marker is pushed before the parent anchor is looked up, so col, row, colOff and
        /// rowOff children always have a marker to fill, even when no anchor is found. A two-cell
        /// anchor takes precedence over a one-cell anchor, and absolute anchors are not checked.
        /// </summary>
        private static void LoadFromElement(XmlPartManagerBase partManager)
        {
            CT_Marker cellMarker = new CT_Marker();
            partManager.ContextStack.Push(cellMarker);

            CT_TwoCellAnchor twoCellAnchor = partManager.ContextStack.Get<CT_TwoCellAnchor>();
            if (twoCellAnchor != null)
            {
                twoCellAnchor.From = cellMarker;
                return;
            }

            CT_OneCellAnchor oneCellAnchor = partManager.ContextStack.Get<CT_OneCellAnchor>();
            if (oneCellAnchor != null)
            {
                oneCellAnchor.From = cellMarker;
                return;
            }
            
            // out of scope
        }
        #endregion //LoadFromElement

        #region LoadIElement
        /// <summary>
        /// Works like LoadBElement, for italic.
        /// </summary>
        private static void LoadIElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;	//Italic then better not be relevant to anything. Unexpected as well.

            bool isItalic;
            SpreadsheetMLMain.ReadIElement(partManager, out isItalic);
            font.Italic = XlsxUtilities.ToExcelDefaultableBoolean(isItalic);
        }
        #endregion	//LoadIElement

        #region LoadOneCellAnchorElement
        /// <summary>
        /// The empty anchor is filled later by LoadFromElement with its marker and by
        /// LoadExtElement with its size.
        /// </summary>
        private static void LoadOneCellAnchorElement(XmlPartManagerBase partManager)
        {
            partManager.ContextStack.Push(new CT_OneCellAnchor());
        }
        #endregion //LoadOneCellAnchorElement

        #region LoadPosElement
        /// <summary>
        /// Position applies only to an absolute anchor; elsewhere pos is ignored.
        /// </summary>
        private static void LoadPosElement(XmlPartManagerBase partManager)
        {
            CT_AbsoluteAnchor absoluteAnchor = partManager.ContextStack.Get<CT_AbsoluteAnchor>();
            
            if (absoluteAnchor == null)
                return;
            
            ST_Coordinate x, y;
            DrawingMLSpreadsheetDrawing.ReadPosElement(partManager, out x, out y);

            absoluteAnchor.Pos = new CT_Point2D()
            {
                X = x,
                Y = y
            };
        }
        #endregion //LoadPosElement

        #region LoadRElement
        private static void LoadRElement(XmlPartManagerBase partManager)
        {
            // Nothing special to do here. The StringElement is already pushed onto the stack by the caller.
        }
        #endregion //LoadRElement

        #region LoadRowElement
        /// <summary>
        /// Stores the marker's row index, as LoadColElement does for the column.
        /// </summary>
        private static void LoadRowElement(XmlPartManagerBase partManager)
        {
            CT_Marker cellMarker = partManager.ContextStack.Get<CT_Marker>();
            
            if (cellMarker == null)
                return;
            
            int row;
            DrawingMLSpreadsheetDrawing.ReadRowElement(partManager, out row);
            cellMarker.Row = row;
        }
        #endregion //LoadRowElement

        #region LoadRowOffElement
        /// <summary>
        /// Stores the offset inside the marker's row.
        /// </summary>
        private static void LoadRowOffElement(XmlPartManagerBase partManager)
        {
            CT_Marker cellMarker = partManager.ContextStack.Get<CT_Marker>();
            
            if (cellMarker == null)
                return;
            
            ST_Coordinate rowOff;
            DrawingMLSpreadsheetDrawing.ReadRowOffElement(partManager, out rowOff);
            cellMarker.RowOff = rowOff;
        }
        #endregion //LoadRowOffElement

        #region LoadRPrElement
        /// <summary>
        /// Starts a new formatting run at the current end of the text gathered so far, because t
        /// elements append in document order. After "Hello " (6 characters) has loaded, a new rPr
        /// starts its run at index 6; with no text yet, the run starts at 0.
        /// </summary>
        private static void LoadRPrElement(XmlPartManagerBase partManager)
        {
            FormattedStringElement stringElement = partManager.ContextStack.Get<FormattedStringElement>();
            if (stringElement == null)
                return;

            // Add the next bolded segment (which is currently empty and will be filled in during the LoadTElement)
            int firstFormattedChar = 0;
            string unformattedString = stringElement.UnformattedString;
            if (unformattedString != null)
                firstFormattedChar = stringElement.UnformattedString.Length;

            FormattedStringRun formattedStringRun = new FormattedStringRun(stringElement, firstFormattedChar);
            stringElement.FormattingRuns.Add(formattedStringRun);

            Workbook document = GetExcelDocumentManager(partManager).Workbook;
            // Pushes the run's font proxy and a fresh ColorInfo, so the b, i, sz, color and other
            // property callbacks write into this run; LoadRPrEndElement reads both back.
            partManager.ContextStack.Push(formattedStringRun.GetFontInternal(document));
            
            ColorInfo colorInfo = new ColorInfo();
            partManager.ContextStack.Push(colorInfo);
        }
        #endregion //LoadRPrElement

        #region LoadRPrEndElement
        /// <summary>
        /// Runs once all rPr children have loaded (it is registered as a children-loaded callback),
        /// by which time the ColorInfo holds whatever color attributes were read. If either object
        /// is missing from the stack, nothing changes.
        /// </summary>
        private static void LoadRPrEndElement(XmlPartManagerBase partManager)
        {
            ColorInfo colorInfo = partManager.ContextStack.Get<ColorInfo>();
            WorkbookFontProxy font = partManager.ContextStack.Get<WorkbookFontProxy>();

            if (colorInfo == null || font == null)
                return;

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);

            // ensure the color on the font reflect the ColorInfo that was loaded for the rPr element
            if (colorInfo.IsDefault == false)
                font.ColorInfo = colorInfo.ResolveColorInfo(excelDocumentManager.LoadManager);

            // Resolves the run's font element against the defaults resolver found on the stack and
            // applies the resulting font data to the proxy.
            font.SetFontFormatting(font.Element.ResolvedFontData(partManager.ContextStack.Get<IWorkbookFontDefaultsResolver>()));
        }
        #endregion //LoadRPrEndElement

        #region LoadStrikeElement

        /// <summary>
        /// Works like LoadBElement, for strikeout.
        /// </summary>
        private static void LoadStrikeElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;

            bool isStrikeout;
            SpreadsheetMLMain.ReadStrikeElement(partManager, out isStrikeout);
            font.Strikeout = XlsxUtilities.ToExcelDefaultableBoolean(isStrikeout);
        }

        #endregion	//LoadStrikeElement

        #region LoadSzElement

        /// <summary>
        /// The file gives sz in points, while Height is held in twips (20 per point): 11 pt becomes
        /// 220 and 10.5 pt becomes 210. Convert.ToInt32 rounds to the nearest integer rather than
        /// truncating.
        /// </summary>
        private static void LoadSzElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;

            double height;
            SpreadsheetMLMain.ReadSzElement(partManager, out height);
            font.Height = Convert.ToInt32(height * 20);
        }

        #endregion //LoadSzElement

        #region LoadTElement
        /// <summary>
        /// Appends rather than replaces, so the text of a string split across several runs builds
        /// up into one unformatted string. A null t leaves the string unchanged, and appending to a
        /// null string yields just the new text.
        /// </summary>
        private static void LoadTElement(XmlPartManagerBase partManager)
        {
            StringElement stringElement = partManager.ContextStack.Get<StringElement>();
            if (stringElement == null)
                return; // Ignore an unexpected <t> element.

            string t;
            SpreadsheetMLMain.ReadTElement(partManager, out t);

            // Append the unformatted text
            stringElement.UnformattedString = (t == null) ? stringElement.UnformattedString : stringElement.UnformattedString + t;
        }
        #endregion //LoadTElement

        #region LoadToElement
        /// <summary>
        /// Unlike LoadFromElement, this creates and pushes a marker only when a two-cell anchor is
        /// present.
        /// </summary>
        private static void LoadToElement(XmlPartManagerBase partManager)
        {
            CT_TwoCellAnchor twoCellAnchor = partManager.ContextStack.Get<CT_TwoCellAnchor>();
            if (twoCellAnchor == null)
                return; // Ignore this if the parent object is not a two cell anchor, "from" must then have come from the oneCellAnchor.

            CT_Marker cellMarker = new CT_Marker();
            twoCellAnchor.To = cellMarker;
            partManager.ContextStack.Push(cellMarker);
        }
        #endregion //LoadToElement

        #region LoadTwoCellAnchorElement
        /// <summary>
        /// Unlike the shape anchor element, the edit mode here comes straight from the element's
        /// editAs attribute.
        /// </summary>
        private static void LoadTwoCellAnchorElement(XmlPartManagerBase partManager)
        {
            ST_EditAs editAs;
            DrawingMLSpreadsheetDrawing.ReadTwoCellAnchorElement(partManager, out editAs);

            // create the twocellanchor
            CT_TwoCellAnchor twoCellAnchor = new CT_TwoCellAnchor() { EditAs = editAs };

            // store it on the context stack so that child elements can manipulate it
            partManager.ContextStack.Push(twoCellAnchor);
        }
        #endregion //LoadTwoCellAnchorElement

        #region LoadUElement
        /// <summary>
        /// Maps the file's underline value to the object model's underline style.
        /// </summary>
        private static void LoadUElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();
            if (null == font)
                return;	//Underline then better not be relevant to anything.

            ST_UnderlineValues fontUnderlineValues;
            SpreadsheetMLMain.ReadUElement(partManager, out fontUnderlineValues);
            font.UnderlineStyle = XlsxUtilities.ToFontUnderlineStyle(fontUnderlineValues);
        }
        #endregion	//LoadUElement

        #region LoadVElement

        /// <summary>
        /// Turns a cell's v text into a value, choosing the conversion by the ST_CellType found on
        /// the context stack.
        /// </summary>
        public static object LoadVElementHelper(this XmlPartManagerBase partManager, short columnIndex)
        {
            string v;
            SpreadsheetMLMain.ReadVElement(partManager, out v);

            ObjectModelExcelDocumentManager excelDocumentManager = GetExcelDocumentManager(partManager);
            ST_CellType cellType = partManager.ContextStack.Get<ST_CellType>();

            switch (cellType)
            {
                case ST_CellType.b:
                    // Boolean cells parse the on/off text.
                    return ST_OnOff.ParseBool(v);

                case ST_CellType.d:
                    return DateTime.Parse(v);

                case ST_CellType.e:
                    // Error cells become the error value parsed from text such as "#DIV/0!", using
                    // the invariant culture.
                    return FormulaParser.ParseError(v, CultureInfo.InvariantCulture);

                case ST_CellType.n:
                    {
                        // A numeric cell without text has no value.
                        if (v == null)
                            return null;

                        switch (v)
                        {
                            // The exact strings "0" and "1" return shared boxed doubles without
                            // parsing. Any other text, including "1.0", goes through the
                            // per-thread cache, so values that repeat share one boxed double.
                            case "0":
                                return KnownBoxes.Double_Zero;

                            case "1":
                                return KnownBoxes.Double_One;
                        }

                        return DoubleValueCache.Get(v);
                    }

                case ST_CellType.s:
                    // Shared-string cells hold an index into the shared string table. Missing
                    // text, text that is not an integer, or an index at or past the table's count
                    // gives null; for example "3" with a 2-entry table gives null.
                    if (v == null)
                        return null;

                    int index;
                    if (int.TryParse(v, out index) == false)
                        return null;

                    WorkbookLoadManagerExcel2007 workbookLoadManager = excelDocumentManager.LoadManager;
                    if (index >= workbookLoadManager.SharedStringTable.Count)
                        return null;

                    StringElement stringElement = workbookLoadManager.SharedStringTable[index];
                    FormattedStringElement formattedElement = stringElement as FormattedStringElement;

                    // Only entries that have formatting runs become a FormattedString bound to the
                    // workbook; plain entries return the shared StringElement itself.
                    if (formattedElement != null && formattedElement.HasFormatting)
                        return new FormattedString(excelDocumentManager.Workbook, formattedElement);

                    return stringElement;

                default:
                    // Any other cell type returns the raw text, with null turned into an empty
                    // string.
                    return v ?? string.Empty;
            }
        }
        #endregion //LoadVElement

        #region LoadVertAlignElement

        /// <summary>
        /// Maps the run's superscript or subscript alignment to the font's style.
        /// </summary>
        private static void LoadVertAlignElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;

            ST_VerticalAlignRun verticalRunStyle;
            SpreadsheetMLMain.ReadVertAlignElement(partManager, out verticalRunStyle);
            font.SuperscriptSubscriptStyle = XlsxUtilities.ToFontSuperscriptSubscriptStyle(verticalRunStyle);
        }

        #endregion	//LoadVertAlignElement

        #region LoadSchemeElement

        /// <summary>
        /// A major or minor scheme replaces the font name with the load manager's current major or
        /// minor font, when it has one. none, and any unknown value, leave the name unchanged.
        /// </summary>
        private static void LoadSchemeElement(XmlPartManagerBase partManager)
        {
            IWorkbookFont font = partManager.ContextStack.Get<IWorkbookFont>();

            if (null == font)
                return;

            ST_FontScheme fontScheme;
            SpreadsheetMLMain.ReadSchemeElement(partManager, out fontScheme);

            WorkbookLoadManagerExcel2007 loadManager = GetExcelDocumentManager(partManager).LoadManager;
            WorkbookLoadManagerExcel2007.FontCollection fonts = null;
            switch (fontScheme)
            {
                case ST_FontScheme.major:
                    fonts = loadManager.MajorFonts;
                    break;
                case ST_FontScheme.minor:
                    fonts = loadManager.MinorFonts;
                    break;
                case ST_FontScheme.none:
                default:
                    break;
            }

            if (fonts != null)
            {
                string fontName = fonts.GetCurrentFont();
                if (fontName != null)
                    font.Name = fontName;
            }
        }

        #endregion	//LoadSchemeElement
        #region RegisterDefinedNamesElementCallbacks
        /// <summary>
        /// Keys are namespace-qualified element names in the strict SpreadsheetML namespace, and
        /// each callback receives the part manager that is loading.
        /// </summary>
        public static void RegisterDefinedNamesElementCallbacks(XmlPartManagerBase partManager)
        {
            #region definedName

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/definedName",
            delegate(XmlPartManagerBase p)
            {
                ObjectModelCommonPartHelpers.LoadDefinedNameElement(p);
                return;
            }
                , true);
            #endregion	//definedName
            #region definedNames

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/definedNames",
            delegate(XmlPartManagerBase p)
            {
                ObjectModelCommonPartHelpers.LoadDefinedNamesElement(p);
                return;
            }
                , true);
            #endregion	//definedNames
        }
        #endregion //RegisterDefinedNamesElementCallbacks

        #region RegisterFontPropertyElementCallbacks

        /// <summary>
        /// Registers the loaders for every font property child in one place. Only the name element
        /// varies: the caller passes its qualified name and a reader, and rich text runs use rFont.
        /// Every handler writes into the IWorkbookFont on the context stack, so the caller must
        /// have pushed one before these children load.
        /// </summary>
        public static void RegisterFontPropertyElementCallbacks(XmlPartManagerBase partManager, string fontNameStrictElementName, ReadFontNameElementCallback readFontNameElement)
        {
            #region b

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/b",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadBElement(p); }, true);

            #endregion	//b
            
            #region color

            // Colors go through LoadColorElement, which hands off to the worksheet part when the
            // color sits inside a conditional format.
            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/color",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadColorElement(p); }, true);
            
            #endregion	//color

            #region family

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/family",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadFamilyElement(p); }, true);
            
            #endregion	//family

            #region i

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/i",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadIElement(p); }, true);
            
            #endregion	//i

            #region name

            // The font name element is registered under the qualified name the caller passed, not
            // a fixed name like the other font properties.
            partManager.RegisterOnElementLoadedCallback(fontNameStrictElementName,
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadNameElement(p, readFontNameElement); }, true);
            
            #endregion	//name

            #region strike

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/strike",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadStrikeElement(p); }, true);

            #endregion	//strike

            #region sz

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/sz",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadSzElement(p); }, true);

            #endregion	//sz

            #region u

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/u",
            delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadUElement(p); }, true);

            #endregion	//u

            #region vertAlign

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/vertAlign",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadVertAlignElement(p); }, true);

            #endregion	//vertAlign

            #region scheme

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/scheme",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadSchemeElement(p); }, true);
            #endregion	//scheme
        }

        #endregion //RegisterFontPropertyElementsCallbacks

        #region RegisterFormattedStringElementCallbacks
        /// <summary>
        /// Sets up the rich text sequence: rPr pushes a run, its font and a ColorInfo; the font
        /// property children fill them; the children-loaded rPr callback resolves color and font;
        /// and t appends text.
        /// </summary>
        public static void RegisterFormattedStringElementCallbacks(XmlPartManagerBase partManager)
        {
            #region r

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/r",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadRElement(p); }, true);

            #endregion	//r

            #region rPr

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rPr",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadRPrElement(p); }, true);

            // rPr needs a second, children-loaded callback because the color and font can only be
            // resolved after all child properties have been read.
            partManager.RegisterOnChildrenLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/rPr",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadRPrEndElement(p); }, true);

            #endregion	//rPr

            #region t

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/t",
                delegate(XmlPartManagerBase p) { ObjectModelCommonPartHelpers.LoadTElement(p); }, true);

            #endregion	//t

            #region rFont

            // Register the font properties callbacks with this specific font name element name.
            ObjectModelCommonPartHelpers.RegisterFontPropertyElementCallbacks(
                partManager,
                "http://purl.oclc.org/ooxml/spreadsheetml/main/rFont",
                SpreadsheetMLMain.ReadRFontElement);

            #endregion	//rFont
        }
        #endregion //RegisterFormattedStringElementCallbacks
        #region RegisterShapeAnchorElementCallbacks
        /// <summary>
        /// The three drawing anchor kinds and the shape anchor push their own anchor object, and
        /// from and to push markers. col, colOff, row, rowOff, pos, ext and clientData fill
        /// whatever anchor or marker they find on the stack. The shape anchor is keyed in the
        /// SpreadsheetML namespace; the rest are keyed in the spreadsheet drawing namespace.
        /// </summary>
        public static void RegisterShapeAnchorElementCallbacks(XmlPartManagerBase partManager)
        {
            #region anchor

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/spreadsheetml/main/anchor",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadAnchorElement(p);
                    return;
                }
                , true);
            #endregion //anchor
            #region absoluteAnchor

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/absoluteAnchor",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadAbsoluteAnchorElement(p);
                    return;
                }
                , true);
            #endregion	//absoluteAnchor
            #region clientData

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/clientData",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadClientDataElement(p);
                    return;
                }
                , true);
            #endregion	//clientData
            #region col

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/col",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadColElement(p);
                    return;
                }
                , true);
            #endregion	//col
            #region colOff

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/colOff",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadColOffElement(p);
                    return;
                }
                , true);
            #endregion	//colOff
            #region ext

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/ext",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadExtElement(p);
                    return;
                }
                , true);
            #endregion	//ext
            #region from

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/from",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadFromElement(p);
                    return;
                }
                , true);
            #endregion	//from
            #region oneCellAnchor

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/oneCellAnchor",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadOneCellAnchorElement(p);
                    return;
                }
                , true);
            #endregion	//oneCellAnchor
            #region pos

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/pos",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadPosElement(p);
                    return;
                }
                , true);
            #endregion	//pos
            #region row

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/row",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadRowElement(p);
                    return;
                }
                , true);
            #endregion	//row
            #region rowOff

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/rowOff",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadRowOffElement(p);
                    return;
                }
                , true);
            #endregion	//rowOff
            #region to

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/to",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadToElement(p);
                    return;
                }
                , true);
            #endregion	//to
            #region twoCellAnchor

            partManager.RegisterOnElementLoadedCallback("http://purl.oclc.org/ooxml/drawingml/spreadsheetDrawing/twoCellAnchor",
            delegate(XmlPartManagerBase p)
                {
                    ObjectModelCommonPartHelpers.LoadTwoCellAnchorElement(p);
                    return;
                }
                , true);
            #endregion	//twoCellAnchor
        }
        #endregion //RegisterShapeAnchorElementCallbacks
        #region SaveColorInfo

        /// <summary>
        /// Assists in writing the color element to the excel file.
        /// </summary>
        public static void SaveColorInfo(XmlPartManagerBase partManager, WorkbookColorInfo colorInfo, ColorableItem item, Action<XmlPartManagerBase, bool?, uint?, ST_UnsignedIntHex?, uint?, double> saveMethod)
        {
            // At most one of auto, indexed, rgb or theme is set, checked in that order; a color
            // info that is none of these writes only the tint. The tint is written whenever one is
            // present.
            Workbook document = GetExcelDocumentManager(partManager).Workbook;

            bool? autoValue = null;
            uint? indexedValue = null;
            ST_UnsignedIntHex? rgbValue = null;
            uint? themeValue = null;
            double tintValue = 0.0;

            if (colorInfo.IsAutomatic)
                autoValue = true;
            else if (colorInfo.Color != null)
            {
                Color color = colorInfo.Color.Value;
                // System colors are written as the index GetIndex returns for the given item;
                // other colors are written as their ARGB bits in hex.
                if (Utilities.ColorIsSystem(color))
                    indexedValue = (uint)colorInfo.GetIndex(document, item);
                else
                    rgbValue = new ST_UnsignedIntHex((uint)Utilities.ColorToArgb(color));
            }
            else if (colorInfo.ThemeColorType != null)
                themeValue = (uint)colorInfo.ThemeColorType.Value;
            
            if (colorInfo.Tint != null)
                tintValue = colorInfo.Tint.Value;

            // saveMethod writes the start element and its attributes and must leave the element
            // open, because it is closed here.
            saveMethod(partManager, autoValue, indexedValue, rgbValue, themeValue, tintValue);

            // end the color element
            partManager.XmlWriteManager.WriteEndElement();
        }

        public static void SaveColorInfo(XmlPartManagerBase partManager, ColorInfo colorInfo, Action<XmlPartManagerBase, bool?, uint?, ST_UnsignedIntHex?, uint?, double> saveMethod)
        {
            // A null or default ColorInfo writes no element at all. Otherwise the raw attributes
            // are written unchanged, the counterpart of LoadColorInfoInternal.
            if (colorInfo == null || colorInfo.IsDefault)
                return;

            saveMethod(partManager, colorInfo.Auto, colorInfo.Indexed, colorInfo.RGB, colorInfo.Theme, colorInfo.Tint);
            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion //SaveColorInfo
        #region SaveDefinedNameElement
        private static void SaveDefinedNameElement(this XmlPartManagerBase partManager, NamedReferenceBase namedReferenceBase)
        {
            string name = namedReferenceBase.Name;

            // A NamedReference is written with its comment, scope and formula, while other named
            // reference types take the shorter else branch.
            NamedReference namedRef = namedReferenceBase as NamedReference;
            if (namedRef != null)
            {
                // Built-in names get the "_xlnm." prefix back, reversing the strip done on load:
                // "Print_Area" becomes "_xlnm.Print_Area".
                if (namedRef.IsBuiltIn)
                    name = "_xlnm." + name;

                uint? localSheetId = null;

                if (namedRef.Scope is Worksheet)
                    localSheetId = (uint)GetExcelDocumentManager(partManager).SaveManager.Sheets.IndexOf((Sheet)namedRef.Scope);

                string serializedRef = null;

                if (namedRef.FormulaInternal != null)
                    serializedRef = GetExcelDocumentManager(partManager).SaveManager.GetSerializableFormula(namedRef.FormulaInternal);

                // Attributes the object model does not keep are written as null or false.
                SpreadsheetMLMain.WriteDefinedNameElement(partManager,
                    serializedRef, name, namedRef.Comment,
                    null /*customMenu*/, null /*description*/, null /*help*/,
                    null /*statusBar*/,
                    localSheetId, namedRef.Hidden, namedRef.IsFunction, false /*vbProcedure*/, false /*xlm*/,
                    null /*functionGroupId*/, null /*shortcutKey*/, false /*publishToServer*/, false /*workbookParameter*/);

                partManager.XmlWriteManager.WriteEndElement();
            }
            else
            {
                // Other named reference types are written with only their name, with no refersTo
                // and no sheet id.
                SpreadsheetMLMain.WriteDefinedNameElement(partManager, namedReferenceBase.Name, null /*refersTo*/, null /*localSheetId*/);
                partManager.XmlWriteManager.WriteEndElement();
            }
        }
        #endregion //SaveDefinedNameElement
        #region SaveDefinedNamesElement

        public static void SaveDefinedNamesElement(this XmlPartManagerBase partManager, WorkbookReferenceBase workbookReference)
        {
            // A workbook reference with no names writes nothing, not even the definedNames
            // wrapper.
            if (0 == workbookReference.NamedReferences.Count)
                return;

            SpreadsheetMLMain.WriteDefinedNamesElement(partManager);

            foreach (NamedReferenceBase namedReferenceBase in workbookReference.NamedReferences)
                {
                    // Names whose formula is missing or has no postfix tokens are left out.
                    if (namedReferenceBase.FormulaInternal != null && namedReferenceBase.FormulaInternal.PostfixTokenList.Length != 0)
                        partManager.SaveDefinedNameElement(namedReferenceBase);
                }

            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion	//SaveDefinedNamesElement

        #region SaveFontElement

        /// <summary>
        /// Same as calling SaveFontElement as an extension method.
        /// </summary>
        public static void SaveFontElementHelper(XmlPartManagerBase partManager, IWorkbookFont font)
        {
            partManager.SaveFontElement(font);
        }

        /// <summary>
        /// Writes a font element with a name child; SaveRPrElement uses the same helper with rPr
        /// and rFont instead.
        /// </summary>
        public static void SaveFontElement(this XmlPartManagerBase partManager, IWorkbookFont font)
        {
            SaveFontElementHelper(partManager, font, SpreadsheetMLMain.WriteFontElement, SpreadsheetMLMain.WriteNameElement);
        }

        /// <summary>
        /// A null font writes nothing, not even the root element. Otherwise the children go out in
        /// a fixed order (name, family, b, i, strike, color, sz, u, vertAlign, scheme), each closed
        /// right away, and only properties that are set are written.
        /// </summary>
        private static void SaveFontElementHelper(this XmlPartManagerBase partManager, IWorkbookFont font, Action<XmlPartManagerBase> writeRootElement, Action<XmlPartManagerBase, string> writeFontNameElement)
        {
            if (null == font)
                return;

            writeRootElement(partManager);

            // Without a name, the family stays Swiss; with a name, the family is derived from that
            // name.
            FontFamilyInternal family = FontFamilyInternal.Swiss;
            string fontName = font.Name;
            if (false == string.IsNullOrEmpty(fontName))
            {
                writeFontNameElement(partManager, fontName);
                partManager.XmlWriteManager.WriteEndElement();
                family = Utilities.GetFontFamilyInternal(fontName);
            }

            // A family of 0 writes no family element.
            if (family != 0)
            {
                SpreadsheetMLMain.WriteFamilyElement(partManager, (int)family);
                partManager.XmlWriteManager.WriteEndElement();
            }
            // Only True is written for bold, italic and strikeout; False and Default both leave
            // the element out.
            if (ExcelDefaultableBoolean.True == font.Bold)
            {
                SpreadsheetMLMain.WriteBElement(partManager, true);
                partManager.XmlWriteManager.WriteEndElement();
            }
            if (ExcelDefaultableBoolean.True == font.Italic)
            {
                SpreadsheetMLMain.WriteIElement(partManager, true);
                partManager.XmlWriteManager.WriteEndElement();
            }
            if (ExcelDefaultableBoolean.True == font.Strikeout)
            {
                SpreadsheetMLMain.WriteStrikeElement(partManager, true);
                partManager.XmlWriteManager.WriteEndElement();
            }
            // The color is saved as a cell-font color, and the color helper closes its own
            // element.
            if (null != font.ColorInfo)
            {
                SaveColorInfo(partManager, font.ColorInfo, ColorableItem.CellFont, SpreadsheetMLMain.WriteColorElement);
            }
            if (font.Height >= 1)	// Normally, will be -1 for default height--only export the height if the user has set it explicitly.
            {
                SpreadsheetMLMain.WriteSzElement(partManager, (double)font.Height / 20.0);	//Height is in twips. Since we need this directly in points, divide by 20 (there are 20 twips in a point).
                partManager.XmlWriteManager.WriteEndElement();
            }
            // None and Default both leave out the underline element, and the same applies to
            // vertAlign below.
            if (FontUnderlineStyle.None != font.UnderlineStyle && FontUnderlineStyle.Default != font.UnderlineStyle)
            {
                SpreadsheetMLMain.WriteUElement(partManager, XlsxUtilities.ToST_UnderlineValues(font.UnderlineStyle));
                partManager.XmlWriteManager.WriteEndElement();
            }
            if (FontSuperscriptSubscriptStyle.None != font.SuperscriptSubscriptStyle && FontSuperscriptSubscriptStyle.Default != font.SuperscriptSubscriptStyle)
            {
                SpreadsheetMLMain.WriteVertAlignElement(partManager, XlsxUtilities.ToST_VerticalAlignRun(font.SuperscriptSubscriptStyle));
                partManager.XmlWriteManager.WriteEndElement();
            }

            ST_FontScheme fontScheme;
            
            // Exactly two font names map to a scheme, the first to minor and the second to major;
            // any other name writes no scheme element. On load, LoadSchemeElement turns a scheme
            // back into the theme's current font name.
            if (font.Name == "Calibri")
                fontScheme = ST_FontScheme.minor;
            else if (font.Name == "Cambria")
                fontScheme = ST_FontScheme.major;
            else 
                fontScheme = ST_FontScheme.none;

            if (fontScheme != ST_FontScheme.none)
            {
                SpreadsheetMLMain.WriteSchemeElement(partManager, fontScheme);
                partManager.XmlWriteManager.WriteEndElement();
            }

            // Closes the root element that writeRootElement opened.
            partManager.XmlWriteManager.WriteEndElement();
        }

        #endregion	//SaveFontElement

        #region SaveFormattedStringElement
        /// <summary>
        /// writeStartElement opens the container chosen by the caller, and the final
        /// WriteEndElement closes it. A plain string, or one without formatting, goes out as a
        /// single t. Otherwise any text before the first run is written as a bare t, followed by
        /// one r per run: "Hello World" with a single run starting at 6 writes t "Hello " and then
        /// an r for the rest.
        /// </summary>
        public static void SaveFormattedStringElement(this XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, StringElement element, Action<XmlPartManagerBase> writeStartElement)
        {
            writeStartElement(partManager);

            string s = element.UnformattedString;
            FormattedStringElement formattedStringElement = element as FormattedStringElement;
            if (formattedStringElement != null && formattedStringElement.HasFormatting)
            {
                List<FormattingRunBase> runs = formattedStringElement.FormattingRuns;

                // Save the beginning unformatted text, if necessary.
                int beginUnformatted = runs[0].FirstFormattedCharAbsolute;
                // runs[0] is read without a check, so HasFormatting must mean the list has at
                // least one run.
                if (0 < beginUnformatted)
                {
                    SpreadsheetMLMain.WriteTElement(partManager, s.Substring(0, beginUnformatted));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                // Save out each formatted segment.
                for (int i = 0; i < runs.Count; ++i)
                {
                    // Each run is cast to FormattedStringRun; any other FormattingRunBase type in
                    // the list would throw InvalidCastException.
                    partManager.SaveRElement(saveManager, (FormattedStringRun)runs[i]);
                }
            }
            else
            {
                SpreadsheetMLMain.WriteTElement(partManager, s);
                partManager.XmlWriteManager.WriteEndElement();
            }

            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion //SaveFormattedStringElement
        #region SaveRElement
        private static void SaveRElement(this XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, FormattedStringRun run)
        {
            SpreadsheetMLMain.WriteRElement(partManager);

            WorkbookFontProxy font = run.GetFontInternal(saveManager.Workbook);

            ushort? saveIndex;
            // An rPr is written unless the run starts at 0 and its font's save index is 0 or
            // absent. A run at 0 with index 0 gets only t, while a run at 5 with index 0 gets an
            // rPr.
            if (0 != run.FirstFormattedCharAbsolute || ((int?)font.SaveIndex ?? 0) != 0)
            {
                saveIndex = font.SaveIndex;
                // The save index must also be present and below the save manager's font count;
                // otherwise no rPr is written.
                if (saveIndex.HasValue && saveIndex.Value < saveManager.Fonts.Count)
                {
                    saveIndex = font.SaveIndex;
                    WorkbookFontData fontData = saveManager.Fonts[(int)saveIndex.Value];
                    // The font data at that index is written as an rPr whose name child is rFont.
                    partManager.SaveRPrElement(fontData);
                }
            }

            // The run's text is written as t and closed, then the r element is closed.
            SpreadsheetMLMain.WriteTElement(partManager, run.UnformattedString);
            partManager.XmlWriteManager.WriteEndElement();

            partManager.XmlWriteManager.WriteEndElement();
        }
        #endregion //SaveRElement

        #region SaveRPrElement
        public static void SaveRPrElement(this XmlPartManagerBase partManager, IWorkbookFont font)
        {
            SaveFontElementHelper(partManager, font, SpreadsheetMLMain.WriteRPrElement, SpreadsheetMLMain.WriteRFontElement);
        }
        #endregion //SaveRPrElement

        #region Inner Classes
        #region DoubleValueCache
        /// <summary>
        /// A per-thread, bounded map from numeric cell text to boxed doubles, so values that repeat
        /// share one boxed object. It holds at most 512 entries and evicts them in insertion order
        /// through a ring of source strings.
        /// </summary>
        private class DoubleValueCache
        {
            /// <summary>
            /// Maps each source text to its boxed double.
            /// </summary>
            private readonly Dictionary<string, object> _cache = new Dictionary<string, object>();
            /// <summary>
            /// Ring of cached keys in insertion order; once the ring is full, the slot at
            /// _nextSourceIndex holds the oldest key.
            /// </summary>
            private readonly string[] _cachedSources = new string[MaxCount];
            /// <summary>
            /// Each thread gets its own instance, created on first use in Get, so the cache state
            /// is not shared between threads.
            /// </summary>
            [ThreadStatic]
            private static DoubleValueCache _instance;
            private const int MaxCount = 512;
            /// <summary>
            /// The next ring slot to overwrite; it wraps from 511 back to 0.
            /// </summary>
            private int _nextSourceIndex;

            #region Get

            /// <summary>
            /// On a hit, returns the stored box. On a miss, the key held in the current ring slot
            /// is removed from the dictionary before the new key takes that slot, which keeps the
            /// dictionary at no more than 512 entries. The 513th distinct value reuses slot 0 and
            /// evicts the first value. Text is parsed with the invariant culture, so "1.5" reads as
            /// one and a half on any machine.
            /// </summary>
            public static object Get(string value)
            {
                DoubleValueCache instance = _instance ?? (_instance = new DoubleValueCache());

                object result;
                if (instance._cache.TryGetValue(value, out result) == false)
                {
                    if (instance._cachedSources[instance._nextSourceIndex] != null)
                        instance._cache.Remove(instance._cachedSources[instance._nextSourceIndex]);

                    instance._cachedSources[instance._nextSourceIndex] = value;
                    instance._nextSourceIndex = (instance._nextSourceIndex + 1) % MaxCount;

                    instance._cache[value] = result = double.Parse(value, CultureInfo.InvariantCulture);
                }

                return result;
            }

            #endregion //Get
        }
        #endregion //DoubleValueCache
        #endregion //Inner Classes
    }
}
