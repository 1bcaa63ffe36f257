/*
 * Sealable storage settings for an image: source location, embed flag, and the converter and
 * compressor, which start as RGB and JPEG and can never be set to null. Every setter fails once
 * the object is sealed.
 */
using System;

namespace Infragistics.Documents.Reports.Graphics {
	public class ImagePreferences : SealableBase {
		#region Members
		private string _location;
		private bool _embed;
		private ImageConverter _converter;
		private ImageCompressor _compressor;
		#endregion
		#region Constructor
		public ImagePreferences() {
			_converter = ImageConverters.RGB;
			_compressor = ImageCompressors.JPEG;
		}
		#endregion
		#region Properties
		public ImageCompressor Compressor {
			get { return _compressor; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_compressor = value;
			}
		}

		public ImageConverter Converter {
			get { return _converter; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_converter = value;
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
		#endregion
	}
}
