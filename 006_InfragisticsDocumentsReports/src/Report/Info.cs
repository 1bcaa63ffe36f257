/*
 * Holds a document's descriptive metadata: free-text fields such as title, author and keywords,
 * times of creation and change, and a dictionary of named custom properties. Both times are taken
 * from DateTime.Now when the object is built and can be overwritten freely. No setter updates
 * Modified on its own. Custom properties go in through AddProperty, which replaces the value of a
 * name that already exists instead of failing.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Report
{
	internal class Info : IInfo {

		#region Constructor

		public

		Info ()

		{
			// DateTime.Now gives local time, so the stamps depend on the machine's time zone.
			_created	= DateTime.Now;
			_modified	= DateTime.Now;
			// Properties has no setter, so this stays the same dictionary for the life of the
			// object; callers can still change its contents directly.
			_properties	= new Dictionary<string, string>();
		}

		#endregion // Constructor

		#region Author

		private string _author;

		public string Author

		{
			get	{

				return _author;
			}
			set	{

				_author = value;
			}
		}

		#endregion // Author

		#region Category

		private string _category;

		public string Category

		{
			get	{

				return _category;
			}
			set	{

				_category = value;
			}
		}

		#endregion // Category

		#region Comments

		private string _comments;

		public string Comments

		{
			get	{

				return _comments;
			}
			set	{

				_comments = value;
			}
		}

		#endregion // Comments

		#region Company

		private string _company;

		public string Company

		{
			get	{

				return _company;
			}
			set	{

				_company = value;
			}
		}

		#endregion // Company

		#region Copyright

		private string _copyright;

		public string Copyright

		{
			get	{

				return _copyright;
			}
			set	{

				_copyright = value;
			}
		}

		#endregion // Copyright

		#region Created

		private DateTime _created = DateTime.Now;

		public System.DateTime Created

		{
			get	{

				return _created;
			}
			set	{

				_created = value;
			}
		}

		#endregion // Created

		#region Creator

		private string _creator;

		public string Creator

		{
			get	{

				return _creator;
			}
			set	{

				_creator = value;
			}
		}

		#endregion // Creator

		#region Keywords

		private string _keywords;

		public string Keywords

		{
			get	{

				return _keywords;
			}
			set	{

				_keywords = value;
			}
		}

		#endregion // Keywords

		#region Manager

		private string _manager;

		public string Manager

		{
			get	{

				return _manager;
			}
			set	{

				_manager = value;
			}
		}

		#endregion // Manager

		#region Modified

		private DateTime _modified = DateTime.Now;

		public System.DateTime Modified

		{
			get	{

				return _modified;
			}
			set	{

				_modified = value;
			}
		}

		#endregion // Modified

		#region Properties

		/// <summary>
		/// Keys use the dictionary's default comparer, so names are case-sensitive.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, string> _properties;

		public System.Collections.Generic.Dictionary<string,string> Properties

		{
			get	{

				return _properties;
			}
		}

		#endregion // Properties

		#region Title

		private string _title;

		public string Title

		{
			get	{

				return _title;
			}
			set	{

				_title = value;
			}
		}

		#endregion // Title

        #region [Subject]

        private string _subject;

        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                _subject = value;
            }
        }

        #endregion // Subject

        #region [AddProperty]

        public

		 void

		 AddProperty (

		 	string 						name,
		 	string 						value
		 )
		 {
		 	// Null names and values are both rejected, so every pair stored through this method is
		 	// non-null.
		 	if (name == null)
		 		throw new ArgumentNullException ("name");

		 	if (value == null)
		 		throw new ArgumentNullException ("value");

		 	// Dictionary.Add would throw on a repeated name, so an existing key is overwritten
		 	// instead; the last value given wins.
		 	if (!_properties.ContainsKey (name))
		 	{
		 		_properties.Add (name, value);
		 	}
		 	else
		 	{
		 		_properties [name] = value;
		 	}
		 }

        #endregion // AddProperty
    }
}
