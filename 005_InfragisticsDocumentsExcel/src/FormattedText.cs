using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The text of a shape: paragraphs (separated by line breaks) with fonts on parts of them.
	/// </summary>
	public class FormattedText : IFormattedItem
	{
		internal const string ParagraphSeparator = "\n";

		private readonly FormattedTextParagraphCollection _paragraphs;
		private IFormattedTextOwner _owner;

		/// <summary>Creates an empty text.</summary>
		public FormattedText()
		{
			_paragraphs = new FormattedTextParagraphCollection(this);
		}

		/// <summary>Creates a text; each line becomes a paragraph.</summary>
		public FormattedText(string unformattedString)
			: this()
		{
			if (unformattedString == null)
				throw new ArgumentNullException("unformattedString");

			foreach (string line in unformattedString.Replace("\r\n", ParagraphSeparator).Split('\n'))
				_paragraphs.Add(line);
		}

		#region Properties

		/// <summary>The paragraphs of the text.</summary>
		public FormattedTextParagraphCollection Paragraphs
		{
			get { return _paragraphs; }
		}

		/// <summary>Where the text sits vertically in its shape.</summary>
		public VerticalTextAlignment VerticalAlignment { get; set; }

		/// <summary>
		/// The alignment shared by all paragraphs, or null when there are no paragraphs or their
		/// alignments differ. Setting a value aligns every paragraph; setting null changes nothing.
		/// </summary>
		public HorizontalTextAlignment? HorizontalAlignment
		{
			get
			{
				if (_paragraphs.Count == 0)
					return null;

				HorizontalTextAlignment first = _paragraphs[0].Alignment;
				foreach (FormattedTextParagraph paragraph in _paragraphs)
				{
					if (paragraph.Alignment != first)
						return null;
				}
				return first;
			}
			set
			{
				if (value.HasValue == false)
					return;

				foreach (FormattedTextParagraph paragraph in _paragraphs)
					paragraph.Alignment = value.Value;
			}
		}

		// The body properties of a loaded drawing, written back when the shape is saved.
		internal object RoundTrip2007Properties { get; set; }

		internal Sheet Sheet
		{
			get { return _owner == null ? null : _owner.Sheet; }
		}

		internal Workbook Workbook
		{
			get
			{
				Sheet sheet = this.Sheet;
				return sheet == null ? null : sheet.Workbook;
			}
		}

		/// <summary>The text of all paragraphs, separated by line breaks.</summary>
		public string UnformattedString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < _paragraphs.Count; i++)
				{
					if (i > 0)
						sb.Append(ParagraphSeparator);
					sb.Append(_paragraphs[i].UnformattedString);
				}
				return sb.ToString();
			}
		}

		#endregion // Properties

		#region Methods

		// The absolute index where the paragraph starts.
		internal int GetParagraphStartIndex(FormattedTextParagraph paragraph)
		{
			int start = 0;
			foreach (FormattedTextParagraph current in _paragraphs)
			{
				if (current == paragraph)
					return start;
				start += current.UnformattedString.Length + ParagraphSeparator.Length;
			}
			return start;
		}

		internal void OnUnformattedStringChanged()
		{
			if (_owner != null)
				_owner.OnUnformattedStringChanged(this);
		}

		public override string ToString()
		{
			return this.UnformattedString;
		}

		#endregion // Methods

		#region IFormattedItem

		object IFormattedItem.Owner
		{
			get { return _owner; }
		}

		IFormattedRunOwner IFormattedItem.GetOwnerAt(int startIndex)
		{
			foreach (FormattedTextParagraph paragraph in _paragraphs)
			{
				if (startIndex <= paragraph.StartIndex + paragraph.UnformattedString.Length)
					return paragraph;
			}
			return _paragraphs.Count == 0 ? null : _paragraphs[_paragraphs.Count - 1];
		}

		void IFormattedItem.OnFormattingChanged()
		{
			if (_owner != null)
				_owner.OnFormattingChanged(this);
		}

		Workbook IWorkbookProvider.Workbook
		{
			get { return this.Workbook; }
		}

		#endregion // IFormattedItem
	}

	/// <summary>
	/// The paragraphs of a <see cref="FormattedText"/>.
	/// </summary>
	public class FormattedTextParagraphCollection : IEnumerable<FormattedTextParagraph>
	{
		private readonly FormattedText _owner;
		private readonly List<FormattedTextParagraph> _paragraphs = new List<FormattedTextParagraph>();

		internal FormattedTextParagraphCollection(FormattedText owner)
		{
			_owner = owner;
		}

		public int Count
		{
			get { return _paragraphs.Count; }
		}

		public FormattedTextParagraph this[int index]
		{
			get { return _paragraphs[index]; }
		}

		/// <summary>Adds a paragraph at the end.</summary>
		public FormattedTextParagraph Add(string unformattedString)
		{
			return this.Insert(_paragraphs.Count, unformattedString);
		}

		/// <summary>Inserts a paragraph.</summary>
		public FormattedTextParagraph Insert(int index, string unformattedString)
		{
			FormattedTextParagraph paragraph = new FormattedTextParagraph(_owner, unformattedString ?? string.Empty);
			_paragraphs.Insert(index, paragraph);
			_owner.OnUnformattedStringChanged();
			return paragraph;
		}

		public IEnumerator<FormattedTextParagraph> GetEnumerator()
		{
			return _paragraphs.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
