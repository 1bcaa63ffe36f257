/*
 * Holds the eight values of a font, each of which can be left unset: Default for the enum and
 * boolean values, null for the color and name, and -1 for the height. Instances are cache elements
 * compared by value through HasSameData, so equal fonts can be matched to one another.
 * ResolveDefaults fills only the unset values from another font. ResolvedFontData applies a
 * resolver to a clone, so the original keeps its unset values. SetFontFormatting overwrites all
 * eight values from any IWorkbookFont.
 */
using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The values of a font, shared through the workbook's font collection.
	/// </summary>
	internal class WorkbookFontData : GenericCacheElement, IWorkbookFont
	{
		// The smallest and largest font heights, in twips.
		internal const int MinHeight = 20;
		/// <summary>
		/// In twips, 20 is 1 point and 8180 is 409 points.
		/// </summary>
		internal const int MaxHeight = 8180;

		private ExcelDefaultableBoolean bold;
		private WorkbookColorInfo colorInfo;
		/// <summary>
		/// -1 marks an unset height; IsEmpty and ResolveDefaults test for any negative value.
		/// </summary>
		private int height = -1;
		private ExcelDefaultableBoolean italic;
		private string name;
		private ExcelDefaultableBoolean strikeout;
		private FontSuperscriptSubscriptStyle superscriptSubscriptStyle = FontSuperscriptSubscriptStyle.Default;
		private FontUnderlineStyle underlineStyle = FontUnderlineStyle.Default;

		public WorkbookFontData(Workbook workbook)
			: base(workbook)
		{
		}

		#region IWorkbookFont

		public ExcelDefaultableBoolean Bold
		{
			get { return this.bold; }
			set { this.bold = value; }
		}

		public WorkbookColorInfo ColorInfo
		{
			get { return this.colorInfo; }
			set { this.colorInfo = value; }
		}

		public int Height
		{
			get { return this.height; }
			set
			{
				// Only -1 may bypass the range check, so other negative values throw. For example,
				// 220 (11 points) is accepted and 10 throws.
				if (value != -1 && (value < MinHeight || MaxHeight < value))
					throw new ArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_FontHeight", MinHeight, MaxHeight));
				this.height = value;
			}
		}

		public ExcelDefaultableBoolean Italic
		{
			get { return this.italic; }
			set { this.italic = value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		public ExcelDefaultableBoolean Strikeout
		{
			get { return this.strikeout; }
			set { this.strikeout = value; }
		}

		public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
		{
			get { return this.superscriptSubscriptStyle; }
			set { this.superscriptSubscriptStyle = value; }
		}

		public FontUnderlineStyle UnderlineStyle
		{
			get { return this.underlineStyle; }
			set { this.underlineStyle = value; }
		}

		public void SetFontFormatting(IWorkbookFont source)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			this.bold = source.Bold;
			// The color is shared by reference. WorkbookColorInfo as shown has only readonly
			// fields, so neither font can change it through the other.
			this.colorInfo = source.ColorInfo;
			// Written to the field directly, so the height setter's range check is not applied to
			// the copied value.
			this.height = source.Height;
			this.italic = source.Italic;
			this.name = source.Name;
			this.strikeout = source.Strikeout;
			this.superscriptSubscriptStyle = source.SuperscriptSubscriptStyle;
			this.underlineStyle = source.UnderlineStyle;
		}

		#endregion // IWorkbookFont

		// True when no value is set.
		public bool IsEmpty
		{
			get
			{
				return this.bold == ExcelDefaultableBoolean.Default &&
					this.colorInfo == null &&
					this.height < 0 &&
					this.italic == ExcelDefaultableBoolean.Default &&
					this.name == null &&
					this.strikeout == ExcelDefaultableBoolean.Default &&
					this.superscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default &&
					this.underlineStyle == FontUnderlineStyle.Default;
			}
		}

		public WorkbookFontData CloneInternal()
		{
			// The copy stays in the same workbook, whereas Clone(workbook) attaches it to another.
			WorkbookFontData clone = new WorkbookFontData(this.Workbook);
			clone.SetFontFormatting(this);
			return clone;
		}

		public override object Clone(Workbook workbook)
		{
			WorkbookFontData clone = new WorkbookFontData(workbook);
			clone.SetFontFormatting(this);
			return clone;
		}

		// A copy whose default values are filled in by the resolver (or left as they are without one).
		public WorkbookFontData ResolvedFontData(IWorkbookFontDefaultsResolver resolver)
		{
			WorkbookFontData resolved = this.CloneInternal();
			// With a null resolver, the result is an unchanged copy; this instance is never
			// altered either way.
			if (resolver != null)
				resolver.ResolveDefaults(resolved);
			return resolved;
		}

		// Fills each value still at its default from the other font.
		public void ResolveDefaults(IWorkbookFont defaults)
		{
			// A null source of defaults leaves every value as it is.
			if (defaults == null)
				return;

			if (this.bold == ExcelDefaultableBoolean.Default)
				this.bold = defaults.Bold;
			if (this.colorInfo == null)
				this.colorInfo = defaults.ColorInfo;
			// For example, a height of -1 with a default of 220 becomes 220; if the default is
			// also -1, the height stays unset.
			if (this.height < 0)
				this.height = defaults.Height;
			if (this.italic == ExcelDefaultableBoolean.Default)
				this.italic = defaults.Italic;
			// Unlike IsEmpty, which checks only for null, an empty name also counts as unset here.
			if (string.IsNullOrEmpty(this.name))
				this.name = defaults.Name;
			if (this.strikeout == ExcelDefaultableBoolean.Default)
				this.strikeout = defaults.Strikeout;
			if (this.superscriptSubscriptStyle == FontSuperscriptSubscriptStyle.Default)
				this.superscriptSubscriptStyle = defaults.SuperscriptSubscriptStyle;
			if (this.underlineStyle == FontUnderlineStyle.Default)
				this.underlineStyle = defaults.UnderlineStyle;
		}

		public override bool HasSameData(GenericCacheElement otherElement)
		{
			if (object.ReferenceEquals(this, otherElement))
				return true;

			WorkbookFontData other = otherElement as WorkbookFontData;
			if (other == null)
				return false;

			// Colors are compared with WorkbookColorInfo's == operator, which treats two nulls as
			// equal and otherwise compares values. Names use ordinal string equality.
			return this.bold == other.bold &&
				this.colorInfo == other.colorInfo &&
				this.height == other.height &&
				this.italic == other.italic &&
				this.name == other.name &&
				this.strikeout == other.strikeout &&
				this.superscriptSubscriptStyle == other.superscriptSubscriptStyle &&
				this.underlineStyle == other.underlineStyle;
		}

		public override bool Equals(object obj)
		{
			// An argument that is not a GenericCacheElement becomes null, so HasSameData returns
			// false.
			return this.HasSameData(obj as GenericCacheElement);
		}

		public override int GetHashCode()
		{
			// Combines the same eight values HasSameData compares, so fonts with equal data give
			// equal hashes.
			return HashCode.Combine(this.bold, this.height, this.italic, this.name, this.strikeout, this.superscriptSubscriptStyle, this.underlineStyle, this.colorInfo);
		}
	}
}
