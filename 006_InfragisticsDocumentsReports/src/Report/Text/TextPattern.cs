/*
 * Bundles text formatting that Apply copies onto an IText. Style, heading, alignment, tabs,
 * borders and margins get defaults in the constructor. Indents, paddings and background stay null
 * until their getters create them lazily.
 */
using System;

namespace Infragistics.Documents.Reports.Report.Text
{
	public class TextPattern
	{
		private Style _style;
		private TextHeading _heading;
		private TextAlignment _alignment;
		private float _interval;
		private Indents _indents;
		private Tabs _tabs;
		private Borders _borders;
		private Margins _margins;
		private Paddings _paddings;
		private Background _background;

		public TextPattern() 
		{
			_style = Text.DefaultStyle;
			_heading = TextHeading.Normal;
			_alignment = TextAlignment.Left;
			_tabs = new Tabs();
			_borders = new Borders();
			_margins = new Margins();
		}

		public TextAlignment Alignment
		{
			get
			{
                return this._alignment;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
                this._alignment = value;
			}
		}

		public Background Background
		{
			get
			{
				if ( _background == null )
				{
					_background = new Background();
				}
				return _background;
			}
			set
			{
				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				return _borders;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				_borders = value;
			}
		}

		public TextHeading Heading
		{
			get
			{
                return this._heading;
			}
			set
			{
                this._heading = value;
			}
		}

		public Indents Indents
		{
			get
			{
				if ( _indents == null )
				{
					_indents = new Indents();
				}
				return _indents;
			}
			set
			{
				_indents = value;
			}
		}

		public float Interval
		{
			get
			{
				return _interval;
			}
			set
			{
                this._interval = value;
			}
		}

        public Paddings Paddings
        {
            get
            {
                if ( _paddings == null )
                {
                    _paddings = new Paddings();
                }
                return _paddings;
            }
            set
            {
                _paddings = value;
            }
        }

		public Margins Margins
		{
			get
			{
				return _margins;
			}
			set
			{
				_margins = value;
			}
		}

		public Style Style
		{
			get
			{
				return _style;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				_style = value;
			}
		}

		public Tabs Tabs
		{
			get
			{
				return _tabs;
			}
			set
			{
				if ( value == null )
					throw new ArgumentNullException();
				_tabs = value;
			}
		}

		/// <summary>
		/// Apply reads the fields, not the properties. Indents, paddings or background that were
		/// never read or set therefore go to the text as null, while reading the property first
		/// would create and pass a default instance. The objects themselves are handed over, so the
		/// pattern and the text hold the same references.
		/// </summary>
		public void Apply( IText text )
		{
			if ( text == null )
				throw new ArgumentNullException( "text" );
            text.Style = _style;
            text.Heading = _heading;
            text.Alignment = _alignment;
            text.Interval = _interval;
            text.Indents = _indents;
			text.Tabs = _tabs;
			text.Borders = _borders;
			text.Margins = _margins;
            text.Paddings = _paddings;
			text.Background = _background;
		}
	}
}
