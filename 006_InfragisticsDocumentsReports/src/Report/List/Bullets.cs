namespace Infragistics.Documents.Reports.Report.List
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Bullets for lists.
	/// </summary>
	public class Bullets
	{
		/// <summary>
		/// Shared instances built once by the static constructor; every lookup by name or by
		/// property returns the same object, so changing one changes it for all users.
		/// </summary>
		private static Dictionary<string, Bullets> _bullets;
		private static Bullets _bulletsBlackCircle;
		private static Bullets _bulletsWhiteCircle;
		private static Bullets _bulletsBlackSquare;
		private static Bullets _bulletsWhiteSquare;
		private static Bullets _bulletsAsterisk;
		private static Bullets _bulletsDecimal;
		private static Bullets _bulletsSmallLetters;
		private static Bullets _bulletsBigLetters;
		private static Bullets _bulletsSmallRoman;
		private static Bullets _bulletsBigRoman;

		private BulletType _type;
		private Text.Style _style;
		private string _template;
		private int _glyph;
		private float _indent;
		private float _offsetX;
		private float _offsetY;

		/// <summary>
		/// Constructs list of the bullets.
		/// </summary>
		static Bullets()
		{
			// Keys are exact, case-sensitive names; "blackcircle" is not found.
			_bullets = new Dictionary<string, Bullets>(25);
			_bulletsBlackCircle = new Bullets(BulletType.BlackCircle);
			_bulletsWhiteCircle = new Bullets(BulletType.WhiteCircle);
			_bulletsBlackSquare = new Bullets(BulletType.BlackSquare);
			_bulletsWhiteSquare = new Bullets(BulletType.WhiteSquare);
			_bulletsAsterisk = new Bullets(BulletType.Asterisk);
			_bulletsDecimal = new Bullets(BulletType.Decimal);
			_bulletsSmallLetters = new Bullets(BulletType.SmallLetters);
			_bulletsBigLetters = new Bullets(BulletType.BigLetters);
			_bulletsSmallRoman = new Bullets(BulletType.SmallRoman);
			_bulletsBigRoman = new Bullets(BulletType.BigRoman);

			// Each name is added once; Add throws on a duplicate key, so two entries with the same
			// name would break type initialisation.
			_bullets.Add("BlackCircle", _bulletsBlackCircle);
			_bullets.Add("WhiteCircle", _bulletsWhiteCircle);
			_bullets.Add("BlackSquare", _bulletsBlackSquare);
			_bullets.Add("WhiteSquare", _bulletsWhiteSquare);
			_bullets.Add("Asterisk", _bulletsAsterisk);
			_bullets.Add("Decimal", _bulletsDecimal);
			_bullets.Add("SmallLetters", _bulletsSmallLetters);
			_bullets.Add("BigLetters", _bulletsBigLetters);
			_bullets.Add("SmallRoman", _bulletsSmallRoman);
			_bullets.Add("BigRoman", _bulletsBigRoman);
		}

		/// <summary>
		/// Initializes a new default instance of the <see cref="T:Bullets"/> class.
		/// </summary>
		public Bullets() : this(BulletType.BlackCircle, 15, Text.Text.DefaultStyle)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Bullets"/> class.
		/// </summary>
		/// <param name="type">Type of the new bullets.</param>
		public Bullets(BulletType type)
			: this(type, 15, Text.Text.DefaultStyle)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Bullets"/> class.
		/// </summary>
		/// <param name="type">Type of the new bullets.</param>
		/// <param name="style">Style of the new bullets text.</param>
		public Bullets(BulletType type, Text.Style style)
			: this(type, 15, style)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Bullets"/> class.
		/// </summary>
		/// <param name="glyph">Unicode character used as new bullets.</param>
		public Bullets(int glyph)
			: this(BulletType.Custom, 15, Text.Text.DefaultStyle)
		{
			// Set after the chained constructor has run, so the type is Custom and the template is
			// "{0})".
			_glyph = glyph;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Bullets"/> class.
		/// </summary>
		/// <param name="glyph">Unicode character used as new bullets.</param>
		/// <param name="style">Style of the new bullets text.</param>
		public Bullets(int glyph, Text.Style style)
			: this(BulletType.Custom, 15, style)
		{
			_glyph = glyph;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Bullets"/> class.
		/// </summary>
		/// <param name="type">Type of the new bullets.</param>
		/// <param name="indent">Table bullets column width.</param>
		/// <param name="style">Style of the new bullets text.</param>
		public Bullets(BulletType type, float indent, Text.Style style)
		{
			// Style may never be null; the Style setter keeps the same rule later.
			if (style == null)
				throw new ArgumentNullException("style");

			_type = type;
			// Only Decimal uses a dot, giving "3." for item three; every other type, Custom
			// included, gets "{0})", giving "3)".
			if (_type == BulletType.Decimal)
			{
				_template = "{0}.";
			}
			else
			{
				_template = "{0})";
			}

			_indent = indent;
			_style = style;
		}

		/// <summary>
		/// Gets bullets by name.
		/// </summary>
		/// <param name="name">Name of the buillets ("BlackCircle", "WhiteCircle", 
		/// "BlackSquare", "WhiteSquare", "Asterisk", "Decimal", "SmallLetters",
		/// "BigLetters", "SmallRoman", "BigRoman").</param>
		public static Bullets GetBullets(string name)
		{
			// Returns null instead of throwing for a null or unknown name, so callers must check
			// the result.
			if (name == null)
				return null;

			if (_bullets.ContainsKey(name))
				return _bullets[name];
			return null;
		}

		/// <summary>
		/// Gets global instance of the Asterisk bullets.
		/// </summary>
		public static Bullets Asterisk
		{
			get { return _bulletsAsterisk; }
		}

		/// <summary>
		/// Gets global instance of the BigLetters bullets.
		/// </summary>
		public static Bullets BigLetters
		{
			get { return _bulletsBigLetters; }
		}

		/// <summary>
		/// Gets global instance of the BigRoman bullets.
		/// </summary>
		public static Bullets BigRoman
		{
			get { return _bulletsBigRoman; }
		}

		/// <summary>
		/// Gets global instance of the Decimal bullets.
		/// </summary>
		public static Bullets Decimal
		{
			get { return _bulletsDecimal; }
		}

		/// <summary>
		/// Gets global instance of the BlackCircle bullets.
		/// </summary>
		public static Bullets BlackCircle
		{
			get { return _bulletsBlackCircle; }
		}

		/// <summary>
		/// Gets global instance of the BlackSquare bullets.
		/// </summary>
		public static Bullets BlackSquare
		{
			get { return _bulletsBlackSquare; }
		}

		/// <summary>
		/// Gets global instance of the SmallLetters bullets.
		/// </summary>
		public static Bullets SmallLetters
		{
			get { return _bulletsSmallLetters; }
		}

		/// <summary>
		/// Gets global instance of the SmallRoman bullets.
		/// </summary>
		public static Bullets SmallRoman
		{
			get { return _bulletsSmallRoman; }
		}

		/// <summary>
		/// Gets global instance of the WhiteCircle bullets.
		/// </summary>
		public static Bullets WhiteCircle
		{
			get { return _bulletsWhiteCircle; }
		}

		/// <summary>
		/// Gets global instance of the WhiteSquare bullets.
		/// </summary>
		public static Bullets WhiteSquare
		{
			get { return _bulletsWhiteSquare; }
		}

		/// <summary>
		/// Gets/sets a Unicode chararcer to be used.
		/// </summary>
		public int Glyph
		{
			get { return _glyph; }
			// Glyph is not checked; it is stored even when the type is not Custom.
			set { _glyph = value; }
		}

		/// <summary>
		/// Gets or sets indent for the bullets.
		/// </summary>
		public float Indent
		{
			get { return _indent; }
			set { _indent = value; }
		}

		/// <summary>
		/// Offset of the bullets from initial position.
		/// </summary>
		public float OffsetX
		{
			get { return _offsetX; }
			set { _offsetX = value; }
		}

		/// <summary>
		/// Offset of the bullets from initial position.
		/// </summary>
		public float OffsetY
		{
			get { return _offsetY; }
			set { _offsetY = value; }
		}

		/// <summary>
		/// Style of the bullets.
		/// </summary>
		public Text.Style Style
		{
			get { return _style; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_style = value;
			}
		}

		/// <summary>
		/// Template of the bullets text.
		/// </summary>
		public string Template
		{
			get { return _template; }
			set
			{
				// Null is refused; an empty template is kept as given.
				if (value == null)
					throw new ArgumentNullException();

				_template = value;
			}
		}

		/// <summary>
		/// Type of the bullets.
		/// </summary>
		public BulletType Type
		{
			get { return _type; }
			// Changing Type does not rebuild the template, so a template chosen by the constructor
			// stays as it was.
			set { _type = value; }
		}
	}
}
