/*
 * Holds a two-color pattern fill and converts between its own view, where a solid fill's color is
 * the background, and the color slots the files use. The public constructor takes colors as the
 * model sees them, while the internal one takes them as read from a file.
 * GetFileFormatBackgroundColorInfo and GetFileFormatForegroundColorInfo map them back for writing.
 * IsDifferential decides, for both directions, whether the slots swap, and equality compares the
 * style and both colors.
 */
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A fill drawn with a pattern of two colors. For <see cref="FillPatternStyle.Solid"/> the fill is
	/// the background color alone.
	/// </summary>
	public sealed class CellFillPattern : CellFill
	{
		private readonly WorkbookColorInfo _backgroundColorInfo;
		private readonly WorkbookColorInfo _patternColorInfo;
		private readonly FillPatternStyle _patternStyle;

		/// <summary>Creates a pattern fill.</summary>
		public CellFillPattern(WorkbookColorInfo backgroundColorInfo, WorkbookColorInfo patternColorInfo, FillPatternStyle patternStyle)
		{
			Utilities.VerifyEnumValue(patternStyle);
			if (patternStyle == FillPatternStyle.Default)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_DefaultPatternStyle"), "patternStyle");

			// A null color becomes Automatic, so both color fields are never null once
			// constructed.
			_backgroundColorInfo = backgroundColorInfo ?? WorkbookColorInfo.Automatic;
			_patternColorInfo = patternColorInfo ?? WorkbookColorInfo.Automatic;
			_patternStyle = patternStyle;
		}

		// Takes the colors as the files store them: a solid fill of a cell or style format keeps its
		// color as the foreground, a solid differential format (or none) as the background.
		internal CellFillPattern(WorkbookColorInfo fileBackgroundColorInfo, WorkbookColorInfo fileForegroundColorInfo, FillPatternStyle patternStyle, IWorksheetCellFormat format, bool isFileFormat)
		{
			_patternStyle = patternStyle;

			// The slots swap only for a solid fill of a non-differential file format. For example,
			// a solid cell format read with foreground red and background Automatic gives
			// BackgroundColorInfo red and an Automatic pattern color.
			if (isFileFormat && patternStyle == FillPatternStyle.Solid && !IsDifferential(format))
			{
				_backgroundColorInfo = fileForegroundColorInfo ?? WorkbookColorInfo.Automatic;
				_patternColorInfo = fileBackgroundColorInfo ?? WorkbookColorInfo.Automatic;
			}
			else if (isFileFormat && patternStyle != FillPatternStyle.Solid)
			{
				_backgroundColorInfo = fileBackgroundColorInfo ?? WorkbookColorInfo.Automatic;
				_patternColorInfo = fileForegroundColorInfo ?? WorkbookColorInfo.Automatic;
			}
			else
			{
				_backgroundColorInfo = fileBackgroundColorInfo ?? WorkbookColorInfo.Automatic;
				_patternColorInfo = fileForegroundColorInfo ?? WorkbookColorInfo.Automatic;
			}
		}

		/// <summary>The color behind the pattern (the whole fill when solid).</summary>
		public WorkbookColorInfo BackgroundColorInfo
		{
			get { return _backgroundColorInfo; }
		}

		/// <summary>The pattern.</summary>
		public FillPatternStyle PatternStyle
		{
			get { return _patternStyle; }
		}

		internal WorkbookColorInfo GetFileFormatBackgroundColorInfo(IWorksheetCellFormat format)
		{
			// Reverses the constructor's swap, so a solid cell or style format writes its visible
			// color back into the foreground slot.
			if (_patternStyle == FillPatternStyle.Solid && !IsDifferential(format))
				return _patternColorInfo;
			return _backgroundColorInfo;
		}

		internal WorkbookColorInfo GetFileFormatForegroundColorInfo(IWorksheetCellFormat format)
		{
			if (_patternStyle == FillPatternStyle.Solid && !IsDifferential(format))
				return _backgroundColorInfo;
			return _patternColorInfo;
		}

		private static bool IsDifferential(IWorksheetCellFormat format)
		{
			WorksheetCellFormatData data = format as WorksheetCellFormatData;
			if (data == null)
			{
				WorksheetCellFormatProxy proxy = format as WorksheetCellFormatProxy;
				data = proxy == null ? null : proxy.Element;
			}
			// A format that is neither data nor proxy, including null, or a proxy with no element,
			// counts as differential, so no swap happens.
			return data == null || data.Type == WorksheetCellFormatType.DifferentialFormat;
		}

		internal override CellFill ToResolvedColorFill(Workbook workbook)
		{
			// Resolves each color against the workbook and keeps the pattern style unchanged.
			return new CellFillPattern(_backgroundColorInfo.ToResolved(workbook), _patternColorInfo.ToResolved(workbook), _patternStyle);
		}

		public override bool Equals(object obj)
		{
			CellFillPattern other = obj as CellFillPattern;
			return other != null &&
				_patternStyle == other._patternStyle &&
				_backgroundColorInfo == other._backgroundColorInfo &&
				_patternColorInfo == other._patternColorInfo;
		}

		public override int GetHashCode()
		{
			// Hashes the same three fields that Equals compares, so equal fills get equal hashes.
			return HashCode.Combine(_patternStyle, _backgroundColorInfo, _patternColorInfo);
		}
	}
}
