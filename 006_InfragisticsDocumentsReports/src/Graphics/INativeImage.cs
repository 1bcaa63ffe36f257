namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A decoded image of the native graphics library.
	/// </summary>
	internal interface INativeImage
	{
		/// <summary>
		/// One byte of alpha per pixel, or null when the image keeps no transparency.
		/// </summary>
		byte[] AlphaChannel { get; }

		int Height { get; }

		int Width { get; }

		/// <summary>
		/// Three bytes (R, G, B) per pixel, row by row from the top.
		/// </summary>
		byte[] GetRgbData();

		INativeBitmap ToBitmap();
	}

	/// <summary>
	/// A native image whose pixels can be read, changed and encoded.
	/// </summary>
	internal interface INativeBitmap : INativeImage
	{
		int GetPixel(int x, int y);

		void SetPixel(int x, int y, int argb);

		void SaveAsJpeg(System.IO.Stream stream, int quality);

		/// <summary>
		/// A non-null transparentColor makes the pixels of that color transparent.
		/// </summary>
		void SaveAsPng(System.IO.Stream stream, Color transparentColor);
	}

	/// <summary>
	/// Fills a new native bitmap pixel by pixel; Close hands the bitmap over.
	/// </summary>
	internal interface INativeBitmapWriter
	{
		void SetPixel(int x, int y, int argb);

		INativeBitmap Close();
	}

	/// <summary>
	/// A brush of the native graphics library.
	/// </summary>
	internal interface INativeBrush
	{
	}

	/// <summary>
	/// A pen of the native graphics library.
	/// </summary>
	internal interface INativePen
	{
	}

	/// <summary>
	/// A font of the native graphics library, with its metrics in points.
	/// </summary>
	internal interface INativeFont
	{
		float Ascent { get; }

		float Descent { get; }

		float Height { get; }

		bool Italic { get; }

		float SizeInPoints { get; }
	}
}
