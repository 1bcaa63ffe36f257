using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Text with fonts on parts of it, the value of a cell or the text of a comment or chart title.
	/// Its characters and runs live in a <see cref="StringElement"/>, which a cell's string shares
	/// through the workbook's shared string table.
	/// </summary>
	public class FormattedString : IFormattedItem, IFormattedString
	{
		#region Member Variables

		private StringElement element;
		private GenericCachedCollection<StringElement> sharedStringTable;
		private IFormattedStringOwner owner;
		private Workbook workbook;
		private readonly bool useSharedStringTable = true;

		#endregion // Member Variables

		#region Constructors

		/// <summary>Creates a string with no formatting.</summary>
		public FormattedString(string unformattedString)
		{
			if (unformattedString == null)
				throw new ArgumentNullException("unformattedString");

			this.element = new FormattedStringElement(unformattedString);
		}

		// A string read from a file, whose element is in the workbook's shared string table.
		internal FormattedString(Workbook workbook, StringElement element)
			: this(workbook, element, true, true)
		{
		}

		// useSharedStringTable is false for strings (of comments and shapes) kept outside the
		// shared string table; addReference takes a reference to the element in the table.
		internal FormattedString(Workbook workbook, StringElement element, bool useSharedStringTable, bool addReference)
		{
			this.element = element;
			this.workbook = workbook;
			this.useSharedStringTable = useSharedStringTable;

			if (useSharedStringTable && workbook != null)
			{
				this.sharedStringTable = workbook.SharedStringTable;
				if (addReference)
					this.element = this.sharedStringTable.Add(element);
			}
		}

		#endregion // Constructors

		#region Properties

		internal StringElement Element
		{
			get { return this.element; }
		}

		/// <summary>The text without its formatting.</summary>
		public string UnformattedString
		{
			get { return this.element.UnformattedString; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				this.BeforeSet();
				this.element.UnformattedString = value;
				this.AfterSet();

				if (this.owner != null)
					this.owner.OnUnformattedStringChanged(this);
			}
		}

		// The cell, comment or chart element that shows the string.
		internal IFormattedStringOwner Owner
		{
			get { return this.owner; }
			set
			{
				if (this.owner == value)
					return;

				this.owner = value;
				Sheet sheet = value == null ? null : value.Sheet;
				this.SetWorkbookInternal(sheet == null ? null : sheet.Workbook);
			}
		}

		internal Workbook Workbook
		{
			get
			{
				Sheet sheet = this.Sheet;
				return sheet != null ? sheet.Workbook : this.workbook;
			}
		}

		internal Sheet Sheet
		{
			get { return this.owner == null ? null : this.owner.Sheet; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>The font of length characters from startIndex.</summary>
		public FormattedStringFont GetFont(int startIndex, int length)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");
			if (length < 0)
				throw new ArgumentOutOfRangeException("length");

			return new FormattedStringFont(this, startIndex, length);
		}

		/// <summary>The fonts of the stretches of the string that have one.</summary>
		public IEnumerable<FormattedStringFont> GetFormattingRuns()
		{
			FormattingRunBase[] runs = this.GetFormattingRunsInternal();
			int textLength = this.UnformattedString.Length;
			for (int i = 0; i < runs.Length; i++)
			{
				int start = runs[i].FirstFormattedCharAbsolute;
				int end = i + 1 < runs.Length ? runs[i + 1].FirstFormattedCharAbsolute : textLength;
				yield return new FormattedStringFont(this, start, Math.Max(0, end - start));
			}
		}

		internal FormattingRunBase[] GetFormattingRunsInternal()
		{
			FormattedStringElement formatted = this.element as FormattedStringElement;
			if (formatted == null || !formatted.HasFormatting)
				return new FormattingRunBase[0];
			return formatted.FormattingRuns.ToArray();
		}

		// Before the element changes: it is taken out of the shared table (made formattable and
		// private to this string if others share it).
		internal void BeforeSet()
		{
			StringElement current = this.element;
			FormattedStringElement formatted = current as FormattedStringElement;

			if (this.sharedStringTable != null && this.sharedStringTable.Contains(current))
			{
				StringElement copy = formatted != null ? (StringElement)formatted.Clone(this.Workbook) : new FormattedStringElement(current.UnformattedString);
				this.sharedStringTable.Remove(current);
				this.element = copy;
			}
			else if (formatted == null)
			{
				this.element = new FormattedStringElement(current.UnformattedString);
			}
		}

		// The element in its formattable form (a plain string element is replaced by one that can
		// hold runs), for readers and writers of the runs.
		internal FormattedStringElement ConvertToFormattedStringElement()
		{
			FormattedStringElement formatted = this.element as FormattedStringElement;
			if (formatted != null)
				return formatted;

			this.BeforeSet();
			formatted = (FormattedStringElement)this.element;
			this.AfterSet();
			return this.element as FormattedStringElement ?? formatted;
		}

		// After the element changed: it goes back into the shared table.
		internal void AfterSet()
		{
			if (this.sharedStringTable != null)
				this.element = this.sharedStringTable.Add(this.element);
		}

		private void SetWorkbookInternal(Workbook newWorkbook)
		{
			this.workbook = newWorkbook;
			if (!this.useSharedStringTable)
			{
				this.sharedStringTable = null;
				return;
			}

			StringElement.SetWorkbook(newWorkbook, this.owner, ref this.sharedStringTable, ref this.element);
		}

		public override string ToString()
		{
			return this.UnformattedString;
		}

		#endregion // Methods

		#region IFormattedItem

		object IFormattedItem.Owner
		{
			get { return this.owner; }
		}

		IFormattedRunOwner IFormattedItem.GetOwnerAt(int startIndex)
		{
			return this.element as IFormattedRunOwner;
		}

		void IFormattedItem.OnFormattingChanged()
		{
			if (this.owner != null)
				this.owner.OnFormattingChanged();
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		#endregion // IFormattedItem

		#region IFormattedString

		void IFormattedString.SetWorkbook(Workbook newWorkbook)
		{
			this.SetWorkbookInternal(newWorkbook);
		}

		#endregion // IFormattedString
	}
}
