/*
 * Holds one image to be stored as an XPS resource part, together with its index, relationship id
 * and an optional transparent color. GetData encodes it as JPEG only when there is no transparent
 * color and the image's compressor is JPEG, and as PNG otherwise. GetExtension applies the same
 * test, so the part name matches the encoded bytes. HashKey pairs an image reference with a
 * transparent color and defines equality and hashing over that pair.
 */
using System.IO;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.XPS
{
	internal class Image
	{
		private int _index;
		private int _relationId;
		protected Infragistics.Documents.Reports.Graphics.Image _image;
		private Infragistics.Documents.Reports.Graphics.Color _transparentColor;

		public Image(int index, int relationId, Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
		{
			if (image == null)
			{
				throw new System.ArgumentNullException("image");
			}

			_index = index;
			_relationId = relationId;
			_image = image;
			_transparentColor = transparentColor;
		}

		public virtual MemoryStream GetData()
		{
			// Get native factory
			INativeGraphicsFactory factory = NativeGraphicsFactory.Default;
			MemoryStream stream = new MemoryStream();

			// Check transparent color
			if (_transparentColor == null && _image.Preferences.Compressor.Type == CompressorType.JPEG)
			{
				INativeBitmap bitmap = _image.Preferences.Converter.ToNative(_image, factory);
				bitmap.SaveAsJpeg(stream, ((JPEGCompressor)_image.Preferences.Compressor).Quality);
			}
			else
			{
				ImageConverter converter = _image.Preferences.Converter;
				// With no transparent color, an image that has an alpha channel is converted
				// through a new ArgbImageConverter instead of an indexed converter. The image's
				// own Preferences.Converter is left as it was.
				if (_transparentColor == null && _image.AlphaChannel != null && converter.Type == ConverterType.Indexed)
				{
					converter = new ArgbImageConverter();
				}

				INativeBitmap bitmap = converter.ToNative(_image, factory);
				// The transparent color, which may be null here, is handed to SaveAsPng.
				bitmap.SaveAsPng(stream, _transparentColor);
			}

			return stream;
		}

		/// <summary>
		/// Must test the same condition as GetData, or the extension would not match the encoded
		/// format.
		/// </summary>
		public string GetExtension()
		{
			if (_transparentColor == null && _image.Preferences.Compressor.Type == CompressorType.JPEG)
			{
				return ".jpg";
			}
			
			return ".png";
		}

		public string RelationId()
		{
			return "rId" + _relationId.ToString();
		}

		public string ResourceName(bool relative)
		{
			// Return name
			if (relative)
			{
				// e.g. index 4 encoded as PNG gives "../Resources/Images/image4.png"; the
				// non-relative form is rooted at Documents/1.
				return "../Resources/Images/image" + _index.ToString() + GetExtension();
			}

			return "Documents/1/Resources/Images/image" + _index.ToString() + GetExtension();
		}

		public class HashKey
		{
			private Infragistics.Documents.Reports.Graphics.Image _image;
			private Infragistics.Documents.Reports.Graphics.Color _transparentColor;

			public HashKey(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
			{
				if (image == null)
				{
					throw new System.ArgumentNullException("image");
				}

				_image = image;
				_transparentColor = transparentColor;
			}

			public Infragistics.Documents.Reports.Graphics.Image Image
			{
				get
				{
					return _image;
				}
			}

			public Infragistics.Documents.Reports.Graphics.Color TransparentColor
			{
				get
				{
					return _transparentColor;
				}
			}

			/// <summary>
			/// Keys are equal only when they hold the very same image object. If this key has no
			/// transparent color, it matches any key on that image whatever that key's color;
			/// otherwise the colors must be Equal.
			/// </summary>
			public override bool Equals(object key)
			{
				if (key == null)
				{
					return false;
				}

				if (ReferenceEquals(key, this))
				{
					return true;
				}

				if (key is HashKey)
				{
					HashKey otherKey = (HashKey)key;
					if (ReferenceEquals(_image, otherKey.Image))
					{
						if (_transparentColor != null)
						{
							if (_transparentColor.Equals(otherKey.TransparentColor))
							{
								return true;
							}

							return false;
						}

						return true;
					}
				}

				return false;
			}

			/// <summary>
			/// A null color hashes as the image alone; otherwise the image and color hashes are
			/// XORed.
			/// </summary>
			public override int GetHashCode()
			{
				if (_transparentColor != null)
				{
					return _image.GetHashCode() ^ _transparentColor.GetHashCode();
				}

				return _image.GetHashCode();
			}
		}
	}
}
