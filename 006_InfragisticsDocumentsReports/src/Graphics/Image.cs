/*
 * Holds a raster image as packed RGB bytes (three per pixel, row by row), an optional
 * one-byte-per-pixel alpha channel, the raw source bytes, and preferences that choose a converter
 * and compressor. Constructors decode a file, URL, stream or GDI+ image into a native image, keep
 * its RGB data and cache the native image through a weak reference. Raw JPEG bytes may also be
 * stored and are decoded lazily. Attach moves the pixel data into a FileBuffer and keeps only a
 * marker; GetData and Detach read it back. ToNative and ToStream rebuild a native image or a
 * stream.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Infragistics.Documents.Reports.Utils;
using System.Runtime.Versioning;
using System.Net;

namespace Infragistics.Documents.Reports.Graphics {
	public class Image : SealableBase {
		#region HashKey class
		/// <summary>
		/// Equality key over location, converter and compressor, so one source prepared with
		/// different settings yields distinct keys.
		/// </summary>
		internal class HashKey {
			private string _location;
			private ImageConverter _converter;
			private ImageCompressor _compressor;

			public HashKey(string location, ImageConverter converter, ImageCompressor compressor) {
				if (location == null) {
					throw new ArgumentNullException("location");
				}
				if (converter == null) {
					throw new ArgumentNullException("converter");
				}
				if (compressor == null) {
					throw new ArgumentNullException("compressor");
				}
				_location = location;
				_converter = converter;
				_compressor = compressor;
			}
			public ImageCompressor Compressor {
				get { return _compressor; }
			}
			public ImageConverter Converter {
				get { return _converter; }
			}
			public string Location {
				get { return _location; }
			}
			public override bool Equals(object key) {
				if (key == null) { return false; }
				if (key == this) { return true; }
				if (key is HashKey) {
					HashKey hashKey = (HashKey)key;
					if (_location == hashKey.Location && _converter.Equals(hashKey.Converter) && _compressor.Equals(hashKey.Compressor)) { return true;	}
				}
				return false;
			}
			public override int GetHashCode() {
				// XORs the hash codes of the same three parts that Equals compares.
				return _location.GetHashCode() ^ _converter.GetHashCode() ^ _compressor.GetHashCode();
			}
		}

		#endregion
		#region Members
		[CLSCompliant(false)]
		protected int _width;
		[CLSCompliant(false)]
		protected int _height;
		/// <summary>
		/// Packed RGB, or undecoded JPEG bytes until GetData decodes them; null while the image is
		/// attached to a FileBuffer.
		/// </summary>
		[CLSCompliant(false)]
		protected byte[] _data;
		/// <summary>
		/// Indexed by pixel position like the RGB data, one byte per pixel; null when no
		/// transparency was kept.
		/// </summary>
		[CLSCompliant(false)]
		protected byte[] _alphaChannel;	// the alpha channel
		/// <summary>
		/// Bytes of the source file or stream, returned as-is by ToStream(true); Attach and
		/// SetPixel drop them because they would no longer match the pixels.
		/// </summary>
		[CLSCompliant(false)]
		protected byte[] _original; // the original stream
		[CLSCompliant(false)]
		protected ImagePreferences _preferences;
		/// <summary>
		/// Weak so the native image can be collected; it is rebuilt on demand by ToNative or
		/// GetData.
		/// </summary>
		[CLSCompliant(false)]
		protected WeakReference _nativeImage;
		/// <summary>
		/// Set by Attach; while non-null the pixel data lives only in the FileBuffer.
		/// </summary>
		[CLSCompliant(false)]
		protected IMarker _marker;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class from the specified file
		/// </summary>
		/// <param name="source">The source of the image.</param>
		public Image(string source) {
			if (source == null) {
				throw new ArgumentNullException("source");
			}
			// Only http and https prefixes are downloaded; any other string is opened as a file
			// path.
			if (source.StartsWith("http://") || source.StartsWith("https://")) {
				WebClient webClient = new WebClient();
				_original = webClient.DownloadData(source);
			} else {
				FileStream fs = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.Read);
				int count = (int)fs.Length;
				_original = new byte[count];
				fs.Read(_original, 0, count);
				fs.Close();
			}

			if (_original == null) {
				throw new FileNotFoundException("Image could not be loaded");
			}

			// The native image decoded here gives size and RGB data and is cached, so a later
			// ToNative can reuse it instead of decoding again.
			INativeImage nativeImage = NativeGraphicsFactory.Default.CreateImage(new MemoryStream(_original), false);
			CachedNativeImage = nativeImage;
			_width = nativeImage.Width;
			_height = nativeImage.Height;
			_data = nativeImage.GetRgbData();

			_preferences = new ImagePreferences();
			// Only this constructor records Location, and it leaves Embed at its default false;
			// every other constructor sets Embed to true.
			Preferences.Location = source;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class
		/// </summary> <remarks>Used in Marshaler</remarks>
		protected Image() {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class from the specified stream
		/// </summary>
		/// <param name="stream">The source of the image.</param>
		public Image(Stream stream) {
			if (stream == null) {
				throw new ArgumentNullException("stream");
			}

			// The stream is decoded first and then rewound to position 0 so its whole content is
			// copied into the original bytes, so it must support Length and Position.
			INativeImage nativeImage = NativeGraphicsFactory.Default.CreateImage(stream, false);
			CachedNativeImage = nativeImage;
			_width = nativeImage.Width;
			_height = nativeImage.Height;
			_data = nativeImage.GetRgbData();

			int count = (int)stream.Length;
			_original = new byte[count];
			stream.Position = 0;
			stream.Read(_original, 0, count);

			_preferences = new ImagePreferences();
			Preferences.Embed = true;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class with the specified width and height.
		/// </summary>
		/// <param name="width">The width in pixels.</param>
		/// <param name="height">The height in pixels.</param>
		public Image(int width, int height)
			: this(width, height, new byte[width * height * 3]) {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class with the specified width, height and data.
		/// </summary>
		/// <param name="width">The width in pixels.</param>
		/// <param name="height">The height in pixels.</param>
		/// <param name="data">The image data stored as multiple RGB patterns.</param>
		[CLSCompliant(false)]
		public Image(int width, int height, byte[] data) {
			if (width <= 0) {
				throw new ArgumentOutOfRangeException("width", "(0.0, ...]");
			}
			if (height <= 0) {
				throw new ArgumentOutOfRangeException("height", "(0.0, ...]");
			}
			if (data == null) {
				throw new ArgumentNullException("data");
			}
			// Accepts either JPEG bytes, found by signature, or at least width*height*3 RGB bytes;
			// a 4x2 image needs 24 bytes, and extra bytes are allowed.
			if (!IsJpegData(data) && data.Length < width * height * 3) {
				throw new ArgumentException();
			}
			_width = width;
			_height = height;
			_data = data;

			_preferences = new ImagePreferences();
			Preferences.Embed = true;
		}
		internal bool HasJpegData {
			get {
				return (_data != null) && IsJpegData(_data);
			}
		}
		/// <summary>
		/// Looks for the JPEG start bytes FF D8 FF and needs more than three bytes in total.
		/// </summary>
		private static bool IsJpegData(byte[] data) {
			return (data != null) && data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class from the specified GDI+ Image.
		/// </summary>
		/// <param name="image">The GDI+ image</param>
		public Image(System.Drawing.Image image)
			: this(image, (Color)null) {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class from the specified GDI+ Image and clears the pixel which equals to transparentMapColor.
		/// </summary>
		/// <param name="image">The GDI+ image</param>
		public Image(System.Drawing.Image image, Color transparentMapColor) {
			if (image == null) {
				throw new ArgumentNullException("image");
			}

			// Width and height come from the GDI+ image; pixel handling for the transparent color
			// is done by GdiNativeImage.
			GdiNativeImage nativeImage = new GdiNativeImage(image, transparentMapColor);
			CachedNativeImage = nativeImage;
			_width = image.Width;
			_height = image.Height;
			_data = nativeImage.GetRgbData();

			_preferences = new ImagePreferences();
			Preferences.Embed = true;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Image"/> class from the specified GDI+ Image and preserves the 8bit alpha channel if the enablePixelTransparency flag is true.
		/// </summary>
		/// <param name="image">The GDI+ image</param>
		/// <param name="enablePixelTransparency">Preserves the 8bit alpha channel</param>
		public Image(System.Drawing.Image image, bool enablePixelTransparency) {
			if (image == null) {
				throw new ArgumentNullException("image");
			}

			GdiNativeImage nativeImage = new GdiNativeImage(image, enablePixelTransparency);
			CachedNativeImage = nativeImage;
			_width = image.Width;
			_height = image.Height;
			// The alpha channel is kept only when requested; otherwise it stays null and GetPixel
			// reports alpha 255.
			if (enablePixelTransparency) {
				_alphaChannel = nativeImage.AlphaChannel;
			}
			_data = nativeImage.GetRgbData();

			_preferences = new ImagePreferences();
			Preferences.Embed = true;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Returns null once the target has been collected or was never set; assigning null clears
		/// the reference.
		/// </summary>
		internal INativeImage CachedNativeImage {
			get { return (INativeImage)Utilities.GetWeakReferenceTarget(_nativeImage); }
			set { _nativeImage = value == null ? null : new WeakReference(value); }
		}
		[CLSCompliant(false)]
		public virtual byte[] Data {
			get { return GetData(); }
		}
		protected internal virtual byte[] AlphaChannel {
			get { return _alphaChannel; }
		}
		public virtual int Height {
			get { return _height; }
		}
		public ImagePreferences Preferences {
			get { return _preferences; }
		}
		public virtual int Width {
			get { return _width; }
		}

		#endregion
		#region Methods
		/// <summary>
		/// When attached, reads the length-prefixed block written by Attach and returns a fresh
		/// array without touching _data. JPEG bytes are decoded once and replaced by RGB for good,
		/// caching the native image. Otherwise _data is returned as is.
		/// </summary>
		protected virtual byte[] GetData() {
			if (_marker != null) {
				IReader reader = _marker.FileBuffer.GetReader(_marker);
				int count = reader.ReadInt();
				byte[] result = reader.ReadBlock(count);
				reader.Close();
				return result;
			} else if (IsJpegData(_data)) {
				INativeImage nativeImage = NativeGraphicsFactory.Default.CreateImage(new MemoryStream(_data), false);
				CachedNativeImage = nativeImage;
				_data = nativeImage.GetRgbData();
			}

			return _data;
		}
		/// <summary>
		/// Builds a greyscale image whose pixels are the alpha bytes, using the parameterless
		/// constructor so nothing is decoded; the alpha array is assigned, not copied.
		/// </summary>
		internal virtual Image GetSoftMask() {
			Image image = new Image();
			image._width = Width;
			image._height = Height;
			image._data = AlphaChannel;
			image._preferences = new ImagePreferences();
			image.Preferences.Embed = true;
			image.Preferences.Converter = new GreyImageConverter();
			image.Preferences.Compressor = new FlateCompressor();
			return image;
		}
		internal INativeImage ToNative() {
			return ToNative(false, NativeGraphicsFactory.Default);
		}
		/// <summary>
		/// With original set, the RGB converter is used and Preferences.Converter is ignored. While
		/// attached, nothing is cached. Otherwise one cache serves both the native-converter and
		/// original paths, and other converter types build a new native image on every call.
		/// </summary>
		internal INativeImage ToNative(bool original, INativeGraphicsFactory graphicsFactory) {
			if (_marker != null) {
				if (!original) {
					return Preferences.Converter.ToNative(this, graphicsFactory);
				} else {
					return ImageConverters.RGB.ToNative(this, graphicsFactory);
				}
			} else {
				if (!original) {
					if (Preferences.Converter.Type == ConverterType.Native) {
						INativeImage image = this.CachedNativeImage;
						if (image == null) {
							image = Preferences.Converter.ToNative(this, graphicsFactory);
							this.CachedNativeImage = image;
						}
						return image;
					} else {
						return Preferences.Converter.ToNative(this, graphicsFactory);
					}
				} else {
					INativeImage image = this.CachedNativeImage;
					if (image == null) {
						image = ImageConverters.RGB.ToNative(this, graphicsFactory);
						this.CachedNativeImage = image;
					}
					return image;
				}
			}
		}
		internal MemoryStream ToStream() {
			return ToStream(true);
		}
		/// <summary>
		/// Returns the source bytes when asked and still available, else renders through ToNative
		/// and saves as PNG.
		/// </summary>
		internal MemoryStream ToStream(bool original) {
			if (original && _original != null) {
				return new MemoryStream(_original);
			}
			MemoryStream result = new MemoryStream();
			// PNG are always lossless, which is important since we recompress the image into flate.
			INativeBitmap image = this.ToNative(original, NativeGraphicsFactory.Default).ToBitmap();
			image.SaveAsPng(result, (Color)null);
			return result;
		}
		/// <summary>
		/// Writes the length and then the bytes, and frees the in-memory data, source bytes and
		/// cache. A second call does nothing because the marker is already set.
		/// </summary>
		public void Attach(FileBuffer fb) {
			if (fb == null) {
				throw new ArgumentNullException("fb");
			}
			if (_marker == null) {
				IWriter writer = fb.GetWriter();
				writer.WriteInt(_data.Length);
				writer.WriteBlock(_data);
				_data = null;
				_original = null;
				_nativeImage = null;
				_marker = writer.Close();
			}
		}
		/// <summary>
		/// Data must be read before the marker is cleared; in the other order it would return the
		/// null in-memory data.
		/// </summary>
		public void Detach() {
			_data = Data;
			_marker = null;
		}
		/// <summary>
		/// Counts neighbouring pixel pairs whose three channels all differ and returns that count
		/// as a percentage of the pixel count. Example: 2x1 pixels (0,0,0),(1,1,1) give one pair,
		/// so 1/2*100 = 50.
		/// </summary>
		public float GetPhotoFactor() {
			byte[] data = Data;
			int count = 0;
			for (int i = 0, last = data.Length - 3; i < last; i += 3) {
				if (data[i] != data[i + 3] && data[i + 1] != data[i + 4] && data[i + 2] != data[i + 5]) {
					count++;
				}
			}
			return (float)count / (Width * Height) * 100;
		}
		/// <summary>
		/// Pixel index is x + y*Width; with Width 4, (1,2) is pixel 9, which is RGB bytes 27 to 29.
		/// GetData runs first so JPEG data is decoded into _data.
		/// </summary>
		public virtual Color GetPixel(int x, int y) {
			if (_marker != null) {
				throw new Exception("Image is attached to a temporary file storage.");
			}
			GetData();
			int pixelPosition = x + y * Width;
			int pos = pixelPosition * 3;
			byte alpha = AlphaChannel != null ? AlphaChannel[pixelPosition] : (byte)255;
			byte red = _data[pos++];
			byte green = _data[pos++];
			byte blue = _data[pos++];
			return new Color(alpha, red, green, blue);
		}
		/// <summary>
		/// Drops the cached native image and the source bytes, since both would no longer match the
		/// edited pixels.
		/// </summary>
		public virtual void SetPixel(int x, int y, Color color) {
            SealableBase.VerifyNotSealed(this);
			if (color == null) {
				throw new ArgumentNullException("color");
			}
			if (_marker != null) {
				throw new Exception("Image is attached to a temporary file storage.");
			}
			GetData();
			int pixelPosition = x + y * Width;
			int pos = pixelPosition * 3;
			if (AlphaChannel != null) {
				AlphaChannel[pixelPosition] = color.A;
			}
			_data[pos++] = color.R;
			_data[pos++] = color.G;
			_data[pos++] = color.B;

			_nativeImage = null;
			_original = null;
		}
		/// <summary>
		/// Linear search by exact MIME type match; returns null when no encoder matches.
		/// </summary>
		[SupportedOSPlatform("windows")]
		public static ImageCodecInfo GetEncoderInfo(string mimeType) {
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			int count = encoders.Length;
			for (int i = 0; i < count; i++) {
				ImageCodecInfo encoder = encoders[i];
				if (encoder.MimeType == mimeType) {
					return encoder;
				}
			}
			return null;
		}
		public override void Seal() {
			base.Seal();
			if (Preferences != null) {
				Preferences.Seal();
			}
		}

		/// <summary>
		/// Reports false while the preferences are still unsealed.
		/// </summary>
		internal override bool VerifyMembersSealed() {
			// check members
			if (Preferences != null && !Preferences.IsSealed) { return false; }
			return true;
		}

		#endregion
	}
}
