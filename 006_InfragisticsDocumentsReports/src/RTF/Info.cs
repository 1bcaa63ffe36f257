/*
 * Keeps eight text fields, each in its own CharBuffer created in the constructor. A field's text
 * can be replaced at once through its string property, or built up one character at a time through
 * its matching Process method. The property setter clears the buffer before adding the value,
 * while the Process method only appends. Getters return the buffer's ToString, so a read reflects
 * every character added so far.
 */
using Infragistics.Documents.Reports.Utils;


namespace Infragistics.Documents.Reports.RTF
{
	public class Info
	{
		private CharBuffer _title;
		private CharBuffer _subject;
		private CharBuffer _author;
		private CharBuffer _manager;
		private CharBuffer _company;
		private CharBuffer _operator;
		private CharBuffer _category;
		private CharBuffer _keywords;


		public Info()
		{
			_title    = new CharBuffer( 50 );
			_subject  = new CharBuffer( 50 );
			_author   = new CharBuffer( 50 );
			_manager  = new CharBuffer( 50 );
			_company  = new CharBuffer( 50 );
			_operator = new CharBuffer( 50 );
			_category = new CharBuffer( 50 );
			_keywords = new CharBuffer( 50 );
		}


		public string Author
		{
			get { return _author.ToString(); }
			set 
			{
				// Clearing first makes assignment replace the existing text rather than extend it;
				// without it, a second set would join both values.
				_author.Clear();
				_author.Add( value );
			}
		}


		public string Category
		{
			get { return _category.ToString(); }
			set 
			{
				_category.Clear();
				_category.Add( value );
			}
		}


		public string Company
		{
			get { return _company.ToString(); }
			set 
			{
				_company.Clear();
				_company.Add( value );
			}
		}


		public string Keywords
		{
			get { return _keywords.ToString(); }
			set 
			{
				_keywords.Clear();
				_keywords.Add( value );
			}
		}


		public string Manager
		{
			get { return _manager.ToString(); }
			set 
			{
				_manager.Clear();
				_manager.Add( value );
			}
		}


		public string Operator
		{
			get { return _operator.ToString(); }
			set 
			{
				_operator.Clear();
				_operator.Add( value );
			}
		}


		public string Subject
		{
			get { return _subject.ToString(); }
			set 
			{
				_subject.Clear();
				_subject.Add( value );
			}
		}


		public string Title
		{
			get { return _title.ToString(); }
			set 
			{
				_title.Clear();
				_title.Add( value );
			}
		}


		/// <summary>
		/// Appends without clearing, so characters accumulate across calls and follow any text
		/// already assigned through Author; each other Process method behaves the same for its own
		/// field.
		/// </summary>
		public void ProcessAuthor( char ch )
		{
			_author.Add( ch );
		}


		public void ProcessCategory( char ch )
		{
			_category.Add( ch );
		}


		public void ProcessCompany( char ch )
		{
			_company.Add( ch );
		}


		public void ProcessKeywords( char ch )
		{
			_keywords.Add( ch );
		}


		public void ProcessManager( char ch )
		{
			_manager.Add( ch );
		}


		public void ProcessOperator( char ch )
		{
			_operator.Add( ch );
		}


		public void ProcessSubject( char ch )
		{
			_subject.Add( ch );
		}


		public void ProcessTitle( char ch )
		{
			_title.Add( ch );
		}
	}
}
