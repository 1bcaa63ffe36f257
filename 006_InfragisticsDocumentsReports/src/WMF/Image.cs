using System;

namespace Infragistics.Documents.Reports.WMF
{
	/// <summary>
	/// A device independent bitmap stored in a metafile record: a BITMAPINFOHEADER, the color
	/// table and the uncompressed pixel rows (1, 4, 8, 24 or 32 bits per pixel, bottom row first
	/// unless the height is negative).
	/// </summary>
	internal class Image : Object
	{
		private int _width;
		private int _height;
		private byte[] _rgb;

		public override ObjectType Type
		{
			get { return ObjectType.Image; }
		}

		public override void Load(Reader reader)
		{
			long start = reader.Stream.Position;
			int headerSize = reader.ReadInt();
			int width = reader.ReadInt();
			int height = reader.ReadInt();
			reader.ReadShort(); // planes
			int bitCount = reader.ReadShort();
			int compression = reader.ReadInt();
			reader.ReadInt(); // image size
			reader.ReadInt(); // horizontal resolution
			reader.ReadInt(); // vertical resolution
			int colorsUsed = reader.ReadInt();
			reader.ReadInt(); // important colors
			reader.Stream.Position = start + headerSize;

			if (compression != 0 || width <= 0 || height == 0)
				return;

			bool topDown = height < 0;
			height = Math.Abs(height);

			Graphics.Color[] palette = null;
			if (bitCount <= 8)
			{
				int count = colorsUsed != 0 ? colorsUsed : 1 << bitCount;
				palette = new Graphics.Color[count];
				for (int i = 0; i < count; i++)
					palette[i] = reader.ReadBGRColor();
			}

			int stride = ((width * bitCount + 31) / 32) * 4;
			byte[] row = new byte[stride];
			byte[] rgb = new byte[width * height * 3];

			for (int r = 0; r < height; r++)
			{
				reader.Stream.Read(row, 0, stride);
				int y = topDown ? r : height - 1 - r;
				for (int x = 0; x < width; x++)
				{
					int index = (y * width + x) * 3;
					Graphics.Color color = null;
					switch (bitCount)
					{
						case 1: color = palette[(row[x >> 3] >> (7 - (x & 7))) & 1]; break;
						case 4: color = palette[(row[x >> 1] >> ((x & 1) == 0 ? 4 : 0)) & 0x0F]; break;
						case 8: color = palette[row[x]]; break;
						case 24: rgb[index] = row[x * 3 + 2]; rgb[index + 1] = row[x * 3 + 1]; rgb[index + 2] = row[x * 3]; break;
						case 32: rgb[index] = row[x * 4 + 2]; rgb[index + 1] = row[x * 4 + 1]; rgb[index + 2] = row[x * 4]; break;
					}
					if (color != null)
					{
						rgb[index] = color.R;
						rgb[index + 1] = color.G;
						rgb[index + 2] = color.B;
					}
				}
			}

			_width = width;
			_height = height;
			_rgb = rgb;
		}

		/// <summary>
		/// The bitmap as a report image, or a 1 x 1 white image when the format is not supported.
		/// </summary>
		public Graphics.Image GetImage()
		{
			if (_rgb == null)
				return new Graphics.Image(1, 1, new byte[] { 255, 255, 255 });
			return new Graphics.Image(_width, _height, _rgb);
		}
	}
}
