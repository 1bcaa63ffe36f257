/*
 * A built-in cell style, identified by a type and an outline level, whose name and category come
 * from those two values rather than from stored text. Renaming always throws, because the name is
 * looked up from WorkbookStyleCollection on every read. Reset searches the collection's preset
 * styles for the same type and level and copies that preset's format; when none matches, it clears
 * the format options instead. Clone builds an equal style whose format is cloned into another
 * workbook.
 */
using System;
using System.Diagnostics;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// One of the cell styles the application defines (Normal, Hyperlink, Good, Heading 1, ...).
	/// </summary>
	[DebuggerDisplay("Built in style: {Name,nq}")]
	internal class WorkbookBuiltInStyle : WorkbookStyle
	{
		private readonly BuiltInStyleType _type;
		/// <summary>
		/// Together with the type, the outline level picks the style's name and is the second key
		/// when Reset matches a preset.
		/// </summary>
		private readonly byte _outlineLevel;

		internal WorkbookBuiltInStyle(Workbook workbook, IWorksheetCellFormat styleFormat, BuiltInStyleType type, byte outlineLevel)
			: base(workbook, styleFormat)
		{
			_type = type;
			_outlineLevel = outlineLevel;
		}

		internal BuiltInStyleType Type
		{
			get { return _type; }
		}

		internal byte OutlineLevel
		{
			get { return _outlineLevel; }
		}

		// True when the style's format was changed from the preset one.
		internal bool IsCustomized { get; set; }

		// Created by the workbook itself (the Normal style).
		internal bool IsAutomaticInternal { get; set; }

		internal override bool IsAutomatic
		{
			get { return this.IsAutomaticInternal; }
		}

		public override bool IsBuiltIn
		{
			get { return true; }
		}

		internal override bool IsNormalStyle
		{
			get { return _type == BuiltInStyleType.Normal; }
		}

		public override string Name
		{
			get { return WorkbookStyleCollection.GetBuiltInStyleName(_type, _outlineLevel); }
			// Always throws, whatever value is passed, since the getter derives the name from the
			// type and outline level.
			set { throw new InvalidOperationException(Utilities.GetString("LE_InvalidOperationException_CannotRenameBuiltInStyle")); }
		}

		internal override StyleCategory Category
		{
			get
			{
				switch (_type)
				{
					case BuiltInStyleType.Good:
					case BuiltInStyleType.Bad:
					case BuiltInStyleType.Neutral:
					case BuiltInStyleType.Normal:
						return StyleCategory.GoodBadNeutral;
					case BuiltInStyleType.Title:
					case BuiltInStyleType.Heading1:
					case BuiltInStyleType.Heading2:
					case BuiltInStyleType.Heading3:
					case BuiltInStyleType.Heading4:
					case BuiltInStyleType.Total:
						return StyleCategory.TitleAndHeading;
					case BuiltInStyleType.Comma:
					case BuiltInStyleType.Comma0:
					case BuiltInStyleType.Currency:
					case BuiltInStyleType.Currency0:
					case BuiltInStyleType.Percent:
						return StyleCategory.NumberFormat;
					default:
						// Relies on enum order: every type from Accent1 through Accent6_60 counts
						// as Themed, and any type not listed above or in that range falls to
						// DataModel.
						return _type >= BuiltInStyleType.Accent1 && _type <= BuiltInStyleType.Accent6_60 ? StyleCategory.Themed : StyleCategory.DataModel;
				}
			}
		}

		internal override bool ShouldSaveIn2003
		{
			get { return true; }
		}

		internal override bool ShouldSaveIn2007
		{
			get { return true; }
		}

		// A copy of the style for another workbook.
		internal WorkbookBuiltInStyle Clone(Workbook workbook)
		{
			// The format is cloned for the target workbook. IsCustomized and IsAutomaticInternal
			// are not copied, so the new style starts with both false.
			return new WorkbookBuiltInStyle(workbook, this.StyleFormatInternal.CloneInternal(workbook, true), _type, _outlineLevel);
		}

		// Restores the preset format of the style.
		public override void Reset()
		{
			foreach (WorkbookBuiltInStyle preset in WorkbookStyleCollection.PresetCellStyles)
			{
				// The first preset matching both type and outline level wins, and the loop returns
				// at once.
				if (preset.Type == _type && preset.OutlineLevel == _outlineLevel)
				{
					this.StyleFormatInternal.SetFormatting(preset.StyleFormatInternal);
					this.IsCustomized = false;
					return;
				}
			}

			// Reached only when no preset matches. IsCustomized is left as it was, and only the
			// format options are cleared.
			this.StyleFormatInternal.FormatOptions = WorksheetCellFormatOptions.None;
		}
	}
}
