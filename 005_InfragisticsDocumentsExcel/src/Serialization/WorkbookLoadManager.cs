using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Infragistics.Documents.Excel.CalcEngine;
using Infragistics.Documents.Excel.Filtering;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization
{
	internal abstract class WorkbookLoadManager : WorkbookSerializationManager
	{
		#region Fields

		private readonly List<StringElement> _sharedStringTable;

		[ThreadStatic]
		private static Regex _customViewInfoName;

		#endregion // Fields

		#region Constructor

		public WorkbookLoadManager(Workbook workbook, string filePath) : base(workbook, filePath) 
		{
			_sharedStringTable = new List<StringElement>();
		}

		#endregion // Constructor


		#region Methods

		#region Overrides

		public abstract WorksheetCellFormatData GetLoadedDefaultCellFormat();

		protected abstract WorkItem LoadCore();

		#endregion // Overrides

		#region Internal

		public void AddInternalNamedReference(NamedReference reference, bool isHidden)
		{
			// Macro names reach the collections only when they are both hidden and functions.
			if (reference.IsMacroName)
			{
				// Macro-related names are skipped because they are encoded in formulas
				// in a way that's different from other named references.
				// Only hidden macro function names are kept.
				if (!isHidden || !reference.IsFunction)
					return;
			}

			// A worksheet's Print_Area and Print_Titles names are its print areas and titles (the
			// last of the names a file repeats gives them).
			PrintOptions printOptions = reference.Scope is Worksheet ? ((Worksheet)reference.Scope).PrintOptions : null;
			if (printOptions != null && reference.BuiltInName == BuiltInName.PrintArea)
			{
				printOptions.PrintAreas.Clear();
				NamedReferenceBase.LoadPrintAreas(reference, printOptions);
				return;
			}
			if (printOptions != null && reference.BuiltInName == BuiltInName.PrintTitles)
			{
				NamedReferenceBase.LoadPrintTitles(reference, printOptions);
				return;
			}

			// The row/col hiding as well as filtering, etc. are persisted as named references.
			// We need to extract that info out and apply it to the appropriate cv.
			//
			if (isHidden)
			{
				// A reference consumed as custom view data goes into neither named reference
				// collection.
				if (!TryExtractCustomViewInfo(reference))
				{
					// Hidden references are part of the main workbook.
					// Hidden builtin NamedReferences must be excluded from regular NamedReferences collection.
					this.Workbook.HiddenNamedReferences.Add(reference);
					if (reference.IsBuiltIn)
					{
						reference.OnAddedToCollection();
					}
				}
			}
			else
			{
				this.Workbook.NamedReferences.AddInternal(reference);
			}
		}

		/// <summary>
		/// Returns the target string, "target#location" when both are given, a named reference, a
		/// region, a cell, or the raw location when nothing resolves.
		/// </summary>
		public static object CombineHyperlinkTargetAndLocation(Workbook workbook, string target, string location)
		{
			if (location == null)
				return target;

			if (target != null)
				return target + "#" + location;

			// just try to find the referenced worksheet/cell based on the location
			int sheetRangeIndex = location.LastIndexOf('!');

			if (sheetRangeIndex < 0)
			{
				if (FormulaParser.IsValidNamedReference(location, workbook.CurrentFormat, Workbook.InvariantCultureForSerialization))
				{
					object refElement = workbook.NamedReferences.Find(location);

					if (refElement == null)
						refElement = location;

					return refElement;
				}
				else
					return location;
			}

			// We should not throw an exception for a worksheet that doesn't exist - in this situation VBA marks the 
			// hyperlink as invalid. We should just represent the location given by the formula.
			//
			string worksheetName = location.Substring(0, sheetRangeIndex).Trim();
			string range = location.Substring(sheetRangeIndex + 1).Trim();

			if (worksheetName.Length >= 2 && worksheetName[0] == '\'' && worksheetName[worksheetName.Length - 1] == '\'')
				worksheetName = worksheetName.Substring(1, worksheetName.Length - 2);

			if (range.Length >= 2 && range[0] == '\'' && range[range.Length -1] == '\'')
				range = range.Substring(1, range.Length - 2);

			// A missing sheet is not an error; the raw location text is kept as the hyperlink
			// value.
			if (!workbook.Worksheets.Exists(worksheetName))
				return location;

			Worksheet worksheet = workbook.Worksheets[worksheetName];

			if (FormulaParser.IsValidNamedReference(range, workbook.CurrentFormat, Workbook.InvariantCultureForSerialization))
			{
				object refElement = workbook.NamedReferences.Find(range, worksheet);

				if (refElement == null)
					refElement = location;

				return refElement;
			}
			else
			{
				if (range.Contains(":"))
				{
					// range
					return worksheet.GetRegion(range);
				}
				else
				{
					// cell
					return worksheet.GetCell(range, CellReferenceMode.A1);
				}
			}
		}

		public Rectangle GetAbsoluteShapeBoundsInTwips(CT_Transform2D shapeTransform,
			float childRotation, CT_GroupTransform2D groupTransform, Rectangle groupBoundsInTwips)
		{
			// Use an actual value if the shapes transform is not specified.
			//
			if (shapeTransform == null)
			{
				// A missing transform is treated as a zero-size shape at the group's child origin.
				shapeTransform = new CT_Transform2D();

				// Use untyped longs for the extents and offset so the rotation is not applied twice.
				// 
				shapeTransform.Extents = new CT_PositiveSize2D { CX = 0L, CY = 0L };
				shapeTransform.Offset = new CT_Point2D { X = 0L, Y = 0L };
			}

			// compute the multipliers we'll use to adjust the shape offset based
			// on the scale of the group
			double ratioX = groupBoundsInTwips.Width / groupTransform.ChildExtents.CX.GetTwips(),
				ratioY = groupBoundsInTwips.Height / groupTransform.ChildExtents.CY.GetTwips();

			// compute the unrotated shape's offset
			//
			double left = (shapeTransform.Offset.X.GetTwips() - groupTransform.ChildOffset.X.GetTwips()) * ratioX,
				top = (shapeTransform.Offset.Y.GetTwips() - groupTransform.ChildOffset.Y.GetTwips()) * ratioY;

			int finalLeft = (int)MathUtilities.MidpointRoundingAwayFromZero(groupBoundsInTwips.X + left),
				finalTop = (int)MathUtilities.MidpointRoundingAwayFromZero(groupBoundsInTwips.Y + top),
				finalWidth, finalHeight;

			// compute the unrotated height/width
			finalWidth = (int)MathUtilities.MidpointRoundingAwayFromZero((ratioX) * shapeTransform.Extents.CX.GetTwips());
			finalHeight = (int)MathUtilities.MidpointRoundingAwayFromZero((ratioY) * shapeTransform.Extents.CY.GetTwips());

			// the rotation is in degrees and computed in a clockwise direction
			childRotation = childRotation % 360;

			if (childRotation < 0)
				childRotation += 360;

			// Casting an out-of-range or NaN double to int can yield int.MinValue; such values are
			// treated as 0.
			if (finalLeft == int.MinValue)
				finalLeft = 0;

			if (finalTop == int.MinValue)
				finalTop = 0;

			// Rotation angles are used to determine the bounds of the shape.
			//
			if (Utilities.Is2003Format(this.Workbook.CurrentFormat) ||
				childRotation < 45 || (childRotation > 135 && childRotation < 225) || childRotation > 315)
			{
				if (finalWidth == int.MinValue)
					finalWidth = 0;

				if (finalHeight == int.MinValue)
					finalHeight = 0;

				return new Rectangle(finalLeft, finalTop, finalWidth, finalHeight);
			}


			int width, height;

			// compute the vertical height
			width = (int)MathUtilities.MidpointRoundingAwayFromZero((ratioY) * shapeTransform.Extents.CX.GetTwips());
			height = (int)MathUtilities.MidpointRoundingAwayFromZero((ratioX) * shapeTransform.Extents.CY.GetTwips());

			// the x/y of a rotated rect is the center of the rect prior to being rotated (the unrotated center)
			// so divide by 2. then compute the distance the unrotated rectangle's x/y are from the unrotated 
			// center and move the center from the visible center to the unrotated center
			// left and top have already been computed
			//
			int deltaX = (finalWidth - width) / 2;
			int deltaY = (finalHeight - height) / 2;

			if (width == int.MinValue)
				width = 0;

			if (height == int.MinValue)
				height = 0;

			return new Rectangle(finalLeft + deltaX, finalTop + deltaY, width, height);
		}

		public WorksheetReference GetWorksheetReference(int externalSheetIndex)
		{
			List<WorksheetReference> worksheetReferences = this.WorksheetReferences;

			// Out-of-range indexes, including negative ones, give null.
			if (externalSheetIndex < 0 || worksheetReferences.Count <= externalSheetIndex)
				return null;

			return worksheetReferences[externalSheetIndex];
		}

		public WorkItem Load()
		{
			return this.LoadCore().Then(() =>
			{
				// Get rid of any worksheets that were supposed to represent a chart in case
				// the desired action is to keep the data but not the chart.
				// 
				for (int i = this.Workbook.Worksheets.Count - 1; i >= 0; i--)
				{
					if (this.Workbook.Worksheets[i].BiffType != BiffSheetType.Worksheet)
						this.Workbook.Worksheets.RemoveAt(i);
					else
					{
						// Initialize the protected range info of protected worksheets once the
						// worksheet has been fully loaded.
						// 
						if (this.Workbook.Worksheets[i].IsProtected)
							this.Workbook.Worksheets[i].Protection.InitializeIsProtectedOfRanges();
					}
				}
			});
		}

		public virtual void OnAfterLoadGlobalSettings()
		{
			Workbook workbook = this.Workbook;

			// association selected sheet has to wait until worksheets are created
			WorkbookWindowOptions windowOptions = workbook.WindowOptions;
			windowOptions.SelectedSheet = workbook.Sheets[windowOptions.SelectedSheetIndex];

			if (workbook.HasCustomViews)
			{
				foreach (CustomView cv in workbook.CustomViews)
				{
					int sheetId = cv.WindowOptions.SelectedWorksheetTabId;

					// A negative tab id means the view has no selected sheet; ids that match no
					// sheet are ignored.
					if (sheetId >= 0)
					{
						Sheet sheet = workbook.GetSheetById((ushort)sheetId);

						if (sheet != null)
							cv.WindowOptions.SelectedSheet = sheet;
					}
				}
			}

			workbook.CellFormats.DefaultElement = this.GetLoadedDefaultCellFormat();

			// the first font loaded is used as the default font
			if (this.Fonts.Count > 0)
				workbook.Fonts.DefaultElement = this.Fonts[0];
		}

		public void SetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> canAreaFormatValueBeSetCallback, WorkbookStyle style, WorksheetCellFormatData dxf)
		{
			this.SetAreaFormatInfo<T>(areaFormats, area, canAreaFormatValueBeSetCallback, style, dxf, null);
		}

		public void SetAreaFormatInfo<T>(WorksheetTableAreaFormatsCollection<T> areaFormats, T area, Func<T, CellFormatValue, bool> canAreaFormatValueBeSetCallback, WorkbookStyle style, WorksheetCellFormatData dxf, WorksheetCellFormatData dxfBorders, params CellFormatValue[] borderValues)
		{
			// Nothing is applied when style, dxf and dxfBorders are all null; otherwise a missing
			// dxf becomes a new differential format and a missing style becomes the Normal style.
			if (style != null || dxf != null || dxfBorders != null)
			{
				if (dxf == null)
					dxf = this.Workbook.CreateNewWorksheetCellFormatInternal(WorksheetCellFormatType.DifferentialFormat);

				if (style == null)
					style = this.Workbook.Styles.NormalStyle;

				// The style and the dxf have to be set before the borders because the setting
				// of the style may modify the borders that were loaded.
				// 
				dxf.SetStyleInternal(style);

				// Borders are set on the table so we have to overwrite whatever was set by the style.
				//
				if (dxfBorders != null && borderValues.Length > 0
					&& Utilities.TestFlag(dxfBorders.FormatOptions, WorksheetCellFormatOptions.ApplyBorderFormatting))
				{
					for (int i = 0; i < borderValues.Length; i++)
						Utilities.CopyCellFormatValue(dxfBorders, dxf, borderValues[i]);
				}

				WorksheetTableAreaFormatProxy<T> formatProxy = areaFormats.GetFormatProxy(this.Workbook, area);

				// Walks CellFormatValue one bit at a time from Alignment, so the enum must be
				// single-bit flags with _EndValue as the bit after the last one.
				for (CellFormatValue formatValue = CellFormatValue.Alignment; formatValue != CellFormatValue._EndValue; formatValue = (CellFormatValue)((int)formatValue << 1))
				{
					if (!canAreaFormatValueBeSetCallback.Invoke(area, formatValue))
						continue;

					Utilities.CopyCellFormatValue(dxf, formatProxy, formatValue);
				}
			}
		}
		#endregion // Internal

		#region Private

		private static void ParseFilterDataFromFormula(Worksheet worksheet, CustomView customView, Formula formula)
		{
			// note that based on our use of the built in name which is an internal feature, excel
			// will only ever write one range but this is coded so that it would support multiple ranges
			// plus internally our settings collections support it
			//
			WorksheetFilterSettings filters = customView.GetFilterSettings(worksheet, true);

			// We should not attempt to set a cv's filter settings if the worksheet already has a region
			// set - after all this info was really designed for when there was no filtering on the sheet.
			// 
			if (filters == null || filters.Region != null)
				return;

			// generic formulas aren't allowed to refer to a list object (like ns references) but since this
			// is hidden and designed to really be internal only, we'll use our normal parser to get the
			// ranges from the formula
			List<CellAddressRange> ranges = Utilities.GetRangesFromFormula(formula);

			for (int i = 0; i < ranges.Count; i++)
			{
				WorksheetRegion region = ranges[i].GetTargetRegion(worksheet, -1, -1, false);

				// Ranges that do not resolve to a region on this sheet are skipped.
				if (region != null)
					filters.SetRegionInternal(region);
			}
		}

		private static void ParseHiddenColumnsFromFormula(Worksheet worksheet, CustomView customView, Formula formula)
		{
			HiddenColumnCollection hc = customView.GetHiddenColumns(worksheet, true);

			if (hc == null)
				return;

			// note - this formula could reference multiple ranges so use the FormulaParser to parse
			// it and return any ranges that are referred to.
			//
			// generic formulas aren't allowed to refer to a list object (like ns references) but since this
			// is hidden and designed to really be internal only, we'll use our normal parser to get the
			// ranges from the formula
			List<CellAddressRange> cars = Utilities.GetRangesFromFormula(formula);

			for (int i = 0; i < cars.Count; i++)
			{
				CellAddressRange car = cars[i];
				// Only the column span of each range is used; its rows are ignored.
				hc.AddRange(car.TopLeftCellAddress.Column, car.BottomRightCellAddress.Column);
			}
		}

		private static void ParseHiddenRowsFromFormula(Worksheet worksheet, CustomView customView, Formula formula)
		{
			HiddenRowCollection hc = customView.GetHiddenRows(worksheet, true);

			if (hc == null)
				return;

			// note - this formula could reference multiple ranges so use the FormulaParser to parse
			// it and return any ranges that are referred to.
			//
			// generic formulas aren't allowed to refer to a list object (like ns references) but since this
			// is hidden and designed to really be internal only, we'll use our normal parser to get the
			// ranges from the formula
			List<CellAddressRange> cars = Utilities.GetRangesFromFormula(formula);

			for (int i = 0; i < cars.Count; i++)
			{
				CellAddressRange car = cars[i];
				// Only the row span of each range is used; its columns are ignored.
				hc.AddRange(car.TopLeftCellAddress.Row, car.BottomRightCellAddress.Row);
			}
		}

		private bool TryExtractCustomViewInfo(NamedReference reference)
		{
			Worksheet worksheet = reference.Scope as Worksheet;

			if (worksheet == null)
				return false;

			// We should not assume the wvu. - this should be case insensitive.
			//
			Match m = CustomViewInfoName.Match(reference.Name);

			if (!m.Success)
				return false;

			// The length will be fixed but we shouldn't assume the pattern. That same we should limit
			// the cost of regex.
			//
			Guid guid = new Guid(m.Value.Substring(2, 36).Replace("_", ""));

			CustomView cv = this.Workbook.CustomViews[guid];

			if (cv == null)
				return false;

			// the rest of the text is the record type
			int recordTypeStart = m.Length;
			// The record type is whatever follows ".wvu.", e.g. "Z_..._.wvu.Rows" gives "rows". An
			// unknown type still returns true, so that reference is dropped rather than kept as a
			// hidden name.
			int recordTypeLength = reference.Name.Length - recordTypeStart;
			string infoType = reference.Name.Substring(recordTypeStart, recordTypeLength).ToLower(System.Globalization.CultureInfo.InvariantCulture);

			switch (infoType)
			{
				case "cols":
					ParseHiddenColumnsFromFormula(worksheet, cv, reference.FormulaInternal);
					break;
				case "rows":
					ParseHiddenRowsFromFormula(worksheet, cv, reference.FormulaInternal);
					break;
				case "printarea":
					PrintOptions po;
					po = cv.GetPrintOptions(worksheet, true);
					NamedReferenceBase.LoadPrintAreas(reference, po);
					break;
				case "printtitles":
					NamedReferenceBase.LoadPrintTitles(reference, cv.GetPrintOptions(worksheet, true));
					break;
				case "filterdata":
					ParseFilterDataFromFormula(worksheet, cv, reference.FormulaInternal);
					break;
			}


			return true;
		}

		#endregion // Private

		#endregion // Methods

		#region Properties

		private static Regex CustomViewInfoName
		{
			get
			{
				// A ThreadStatic field initializer would run for only one thread, so each thread
				// builds its own compiled regex here on first use. \G anchors the match at the
				// start of the name, and IgnoreCase accepts any casing of the prefix.
				if (_customViewInfoName == null)
					_customViewInfoName = new Regex(@"\GZ_[0-9A-Z]{8}_([0-9A-Z]{4}_){3}[0-9A-Z]{12}_\.wvu\.", RegexOptions.Compiled | RegexOptions.IgnoreCase);

				return _customViewInfoName;
			}
		}
		public List<StringElement> SharedStringTable { get { return _sharedStringTable; } }

		#endregion // Properties
	}
}
