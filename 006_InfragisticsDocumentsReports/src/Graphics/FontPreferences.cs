namespace Infragistics.Documents.Reports.Graphics {
	/// <summary>
	/// Holds how a font is embedded in the output. All setters throw once the object is sealed.
	/// </summary>
	public class FontPreferences : SealableBase {
		#region Members
		private string _location;
		private bool _embed;
		private bool _subset;
		/// <summary>
		/// On by default, unlike Embed and Subset, which stay false until a data-carrying Font
		/// constructor sets them.
		/// </summary>
		private bool _enableCIDFontRendering = true;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether CID font rendering is enabled or not. For any decent to great international
		/// support, this must be enabled. If disabled, all the characters not in the single-byte encoding
		/// will be ignored/skipped. Even the accented characters such Polish and Hungarian characters will
		/// get ignored unless CID font rendering is enabled.
		/// </summary>
		public bool EnableCIDFontRendering {
			get { return _enableCIDFontRendering; }
			set {
                SealableBase.VerifyNotSealed(this);
				_enableCIDFontRendering = value;
			}
		}

		public bool Embed {
			get { return _embed; }
			set {
                SealableBase.VerifyNotSealed(this);
				_embed = value;
			}
		}

		public string Location {
			get { return _location; }
			set {
                SealableBase.VerifyNotSealed(this);
				_location = value;
			}
		}

		public bool Subset {
			get { return _subset; }
			set {
                SealableBase.VerifyNotSealed(this);
				_subset = value;
			}
		}
		#endregion
	}
}
