using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Net;
using Infragistics.Documents.Reports.TTF;
using System.Runtime.Versioning;

namespace Infragistics.Documents.Reports.Graphics {
	/// <summary>
	/// A font described by name, size and style, optionally with raw font bytes to embed. Any
	/// change to these clears the cached GDI+ font.
	/// </summary>
	public class Font : SealableBase {
		#region Members
		private string _name;
        private float _size;
		private FontStyle _style;
		private byte[] _data;
		private FontPreferences _preferences;
		private WeakReference _nativeFont;
		#endregion
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified family and size.
        /// </summary>
        /// <param name="size">The size.</param>
        public Font(string name, float size) : this(name, size, FontStyle.Regular) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified family, size and style.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        public Font(string name, float size, FontStyle style) {
			if (name == null) {
				throw new ArgumentNullException("name");
			}
			// Size must be strictly positive; zero and negative values throw.
			if (size <= 0) {
				throw new ArgumentOutOfRangeException("size", "(0.0, ...]");
			}
			_name = name;
			_size = size;
			_style = style;
			_preferences = new FontPreferences();
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified family, size and the embedding source.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="source">The embedding source.</param>
        public Font(string name, float size, string source) : this(name, size, FontStyle.Regular, source) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified family, size, style and the embedding source.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        /// <param name="source">The embedding source.</param>
        public Font(string name, float size, FontStyle style, string source) : this(name, size, style) {
			if (source == null) {
				throw new ArgumentNullException("source");
			}
			// Only http and https prefixes are downloaded; anything else is opened as a file path
			// and read in one call, with a length of up to 2 GB.
			if ((source.StartsWith("http://") || source.StartsWith("https://"))) {
				WebClient webClient = new WebClient();
				_data = webClient.DownloadData(source);
			} else {
				FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
				int count = (int)fs.Length;
				_data = new byte[count];
				fs.Read(_data, 0, count);
				fs.Close();
			}

			_preferences.Location = source;
			_preferences.Embed = true;
			_preferences.Subset = true;
            _preferences.EnableCIDFontRendering = true;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified stream.
        /// </summary>
        /// <param name="size">The size.</param>
        public Font(string name, float size, Stream stream) : this(name, size, FontStyle.Regular, stream) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified stream.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        public Font(string name, float size, FontStyle style, Stream stream) : this(name, size, style) {
			if (stream == null) {
				throw new ArgumentNullException("stream");
			}

			// Reads from the start whatever the current position is, so the stream must be
			// seekable.
			int count = (int)stream.Length;
			_data = new byte[count];
			stream.Position = 0;
			stream.Read(_data, 0, count);

			_preferences.Embed = true;
			_preferences.Subset = true;
            _preferences.EnableCIDFontRendering = true;
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified data.
        /// </summary>
        /// <param name="size">The size.</param>
        public Font(string name, float size, byte[] data) : this(name, size, FontStyle.Regular, data) { }
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified data.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <param name="style">The style.</param>
        public Font(string name, float size, FontStyle style, byte[] data) : this(name, size, style) {
			if (data == null) {
				throw new ArgumentNullException("data");
			}
			// The array is stored as given, not copied, so later changes to it by the caller show
			// up here.
			_data = data;

			_preferences.Embed = true;
			_preferences.Subset = true;
            _preferences.EnableCIDFontRendering = true;
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="Font"/> class from the specified GDI+ Font.
        /// </summary>
        /// <param name="font">The GDI+ font.</param>
        public Font(System.Drawing.Font font) {
			if (font == null) {
				throw new ArgumentNullException("font");
			}
			_name = font.Name;
            _size = font.Size;
			// Maps only Bold, Italic, Strikeout and Underline from the GDI+ font; the double line
			// styles are never set here.
			_style = FontStyle.Regular;
			if ((font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold) {
				_style |= FontStyle.Bold;
			}
			if ((font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic) {
				_style |= FontStyle.Italic;
			}
			if ((font.Style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout) {
				_style |= FontStyle.Strikeout;
				_nativeFont = null;
			}
			if ((font.Style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline) {
				_style |= FontStyle.Underline;
				_nativeFont = null;
			}
			_preferences = new FontPreferences();
		}
		#endregion
		#region Properties
		public bool Bold {
			get {
				if ((_style & FontStyle.Bold) == FontStyle.Bold) { return true; }
				return false;
			}
			set {
                SealableBase.VerifyNotSealed(this);
				if (value) {
					_style |= FontStyle.Bold;
				} else {
					// The result is cast back to FontStyle because the complement of the flag is
					// computed before it is masked with _style.
					_style &= ~FontStyle.Bold;
				}
				_nativeFont = null;
			}
		}

        #region DoubleStrikeout

        /// <summary>
        /// Gets or sets a value indicating whether two lines should be drawn through all the text.
        /// </summary>
        public bool DoubleStrikeout
        {
            get
            {
                if ((this._style & FontStyle.DoubleStrikeout) == FontStyle.DoubleStrikeout)
                    return true;

                return false;
            }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value)
                    this._style |= FontStyle.DoubleStrikeout;
                else
                    this._style &= ~FontStyle.DoubleStrikeout;

                this._nativeFont = null;
            }
        }

        #endregion // DoubleStrikeout

        #region DoubleUnderline

        /// <summary>
        /// Gets or sets a value indicating whether two lines should be drawn under all the text.
        /// </summary>
        public bool DoubleUnderline
        {
            get
            {
                if ((this._style & FontStyle.DoubleUnderline) == FontStyle.DoubleUnderline)
                    return true;

                return false;
            }
            set
            {
                SealableBase.VerifyNotSealed(this);

                if (value)
                    this._style |= FontStyle.DoubleUnderline;
                else
                    this._style &= ~FontStyle.DoubleUnderline;

                this._nativeFont = null;
            }
        }

        #endregion // DoubleUnderline

		public bool Italic {
			get {
				if ((_style & FontStyle.Italic) == FontStyle.Italic) { return true; }
				return false;
			}
			set {
                SealableBase.VerifyNotSealed(this);
				if (value) {
					_style |= FontStyle.Italic;
				} else {
					_style &= ~FontStyle.Italic;
				}
				_nativeFont = null;
			}
		}
		public string Name {
			get { return _name; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_name = value;
				_nativeFont = null;
			}
		}

		#region Preferences
		public FontPreferences Preferences {
			get { return _preferences; }
			// The internal setter skips the sealed check and may replace preferences that are
			// already sealed.
			internal set {
                _preferences = value;
			}
		}
		#endregion
		public float Size {
			get { return _size; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value <= 0) {
					throw new ArgumentOutOfRangeException(null, "(0.0, ...]");
				}
				_size = value;
				_nativeFont = null;
			}
		}

		public bool Strikeout {
			get {
				if ((_style & FontStyle.Strikeout) == FontStyle.Strikeout) { return true; }
				return false;
			}
			set {
                SealableBase.VerifyNotSealed(this);
				if (value) {
					_style |= FontStyle.Strikeout;
				} else {
					_style &= ~FontStyle.Strikeout;
				}
				_nativeFont = null;
			}
		}
		public FontStyle Style {
			get { return _style; }
			set {
                SealableBase.VerifyNotSealed(this);
				_style = value;
				_nativeFont = null;
			}
		}
		public bool Underline {
			get {
				if ((_style & FontStyle.Underline) == FontStyle.Underline) { return true; }
				return false;
			}
			set {
                SealableBase.VerifyNotSealed(this);
				if (value) {
					_style |= FontStyle.Underline;
				} else {
					_style &= ~FontStyle.Underline;
				}
				_nativeFont = null;
			}
		}
		#endregion
		#region Methods
		public Font Clone() {
			// Copies only name, size and style; the font data and preferences are not carried
			// over.
			return new Font(this.Name, this.Size, this.Style);
		}
		public FontHashKey GetHashKey() {
			return new FontHashKey(_name, _size, _style);
		}
		internal ShortFontHashKey GetShortHashKey() {
			return new ShortFontHashKey(_name, _style);
		}
		internal Font Resize(float size) {
			// A non-positive size is raised to 1 instead of throwing, since the constructors would
			// reject it.
			if (size <= 0) {
				size = 1.0f;
			}
			if (_data != null) {
				// Keeps the embedded data, so the resized font is embedded and subset as well.
				return new Font(_name, size, _style, _data);
			}
			return new Font(_name, size, _style);
		}
		/// <summary>
		/// Returns a GDI+ font from the current font object instance.
		/// </summary>
		/// <returns>a GDI+ font from the current font object instance</returns>
		[System.Security.SecuritySafeCritical]
		[SupportedOSPlatform("windows")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Drawing.Font ToNative() {
			object value = Infragistics.Documents.Reports.Utils.Utilities.GetWeakReferenceTarget(_nativeFont);
			if (value == null) {
				value = GdiNativeFont.FromFont(this);
				// The cache is weak, so the GDI+ font is rebuilt whenever it has been collected.
				_nativeFont = value == null ? null : new WeakReference(value);
			}
			return value == null ? (System.Drawing.Font)null : ((GdiNativeFont)value).Font;
		}
		internal byte[] Data {
			get { return _data; }
		}
		internal MemoryStream ToStream() {
			if (_data != null) {
				return new MemoryStream(_data);
			} else {
				// Without its own data the font bytes come from the TTF layer, looked up from this
				// font.
				return Infragistics.Documents.Reports.TTF.Font.GetData(this);
			}
		}

		public override void Seal() {
			base.Seal();
			if (Preferences != null) {
				Preferences.Seal();
			}
		}

		internal override bool VerifyMembersSealed() {
			// check members
			if (Preferences != null && !Preferences.IsSealed) { return false; }
			return true;
		}
		#endregion
	}

	/// <summary>
	/// Cache key that compares name, size and style exactly, so fonts differing only in size get
	/// separate entries.
	/// </summary>
	public class FontHashKey {
		private string _name;
		private float _size;
		private FontStyle _style;

		/// <summary>
		///  Initializes a new instance of the <see cref="FontHashKey"/> class from the specified family, size and style.
		/// </summary>
		public FontHashKey(string name, float size, FontStyle style) {
			if (name == null) {
				throw new ArgumentNullException("name");
			}
			if (size <= 0) {
				throw new ArgumentOutOfRangeException("size", "(0.0, ...]");
			}
			_name = name;
			_size = size;
			_style = style;
		}

		public string Name {
			get { return _name; }
		}
		public float Size {
			get { return _size; }
		}
		public FontStyle Style {
			get { return _style; }
		}
		public override bool Equals(object key) {
			if (key == null) { return false; }
			if (key == this) { return true; }
			if (key is FontHashKey) {
				FontHashKey hashKey = (FontHashKey)key;
				if (_name == hashKey.Name && _size == hashKey.Size && _style == hashKey.Style) { return true; }
			}
			return false;
		}
		public override int GetHashCode() {
			return _name.GetHashCode() ^ _size.GetHashCode() ^ _style.GetHashCode();
		}
	}

	/// <summary>
	/// Key without size, for lookups shared by every size of the same face and style.
	/// </summary>
	internal class ShortFontHashKey {
		private string _name;
		private FontStyle _style;

		/// <summary>
		///  Initializes a new instance of the <see cref="ShortFontHashKey"/> class from the specified family and style.
		/// </summary>
		public ShortFontHashKey(string name, FontStyle style) {
			if (name == null) {
				throw new ArgumentNullException("name");
			}
			_name = name;
			_style = style;
		}

		public string Name {
			get { return _name; }
		}
		public FontStyle Style {
			get { return _style; }
		}
		public override bool Equals(object key) {
			if (key == null) { return false; }
			if (key == this) { return true; }
			if (key is ShortFontHashKey) {
				ShortFontHashKey hashKey = (ShortFontHashKey)key;
				if (_name == hashKey.Name && _style == hashKey.Style) { return true; }
			}
			return false;
		}
		public override int GetHashCode() {
			return _name.GetHashCode() ^ _style.GetHashCode();
		}
	}
}
