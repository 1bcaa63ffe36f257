/*
 * Holds numeric constants for writing Windows Metafile (WMF) records: the placeable-header key, a
 * bold font-weight threshold, record function codes, and parameter values for background mode,
 * brushes, fill mode, hatches, pens, text alignment and text-out options. Constants are grouped in
 * nested static classes by the record parameter they feed, and all but the key are short, to match
 * WMF's 16-bit fields.
 */
namespace Infragistics.Documents.Reports.WMF
{

	internal static class Defs
	{

		/// <summary>
		/// Key value that opens a placeable metafile header, which precedes the standard WMF
		/// header; it exceeds int.MaxValue, so it has to be declared as uint.
		/// </summary>
		public const uint PlaceableKey = 0x9AC6CDD7;
		/// <summary>
		/// A weight on the LOGFONT scale, where 400 is normal and 700 is bold; 600 lies between the
		/// two.
		/// </summary>
		public const short BoldThreshold = 600;

		/// <summary>
		/// Record function codes as used in a WMF record's function field; every value here is at
		/// most 0x0F43, so each fits in a short.
		/// </summary>
		public static class Functions
		{
			public const short Arc = 0x0817;
			public const short Chord = 0x0830;
			public const short CreateBitmap = 0x06FE;
			public const short CreateBitmapIndirect = 0x02FD;
			public const short CreateBrushIndirect = 0x02FC;
			public const short CreateDIBPatternBrush = 0x0142;
			public const short CreateFontIndirect = 0x02FB;
			public const short CreatePalette = 0x00F7;
			public const short CreatePatternBrush = 0x01F9;
			public const short CreatePenIndirect = 0x02FA;
			public const short CreateRegion = 0x06FF;
			public const short DeleteObject = 0x01F0;
			public const short DibStretchBlt = 0x0B41;
			public const short Ellipse = 0x0418;
			public const short ExtTextOut = 0x0A32;
			public const short LineTo = 0x0213;
			public const short MoveTo = 0x0214;
			public const short OffsetWindowOrg = 0x020F;
			public const short Pie = 0x081A;
			public const short Polygon = 0x0324;
			public const short Polyline = 0x0325;
			public const short PolyPolygon = 0x0538;
			public const short Rectangle = 0x041B;
			public const short RestoreDC = 0x0127;
			public const short RoundRect = 0x061C;
			public const short SaveDC = 0x001E;
			public const short SelectObject = 0x012D;
			public const short SetBkColor = 0x0201;
			public const short SetBkMode = 0x0102;
			public const short SetPixel = 0x041F;
			public const short SetPolyFillMode = 0x0106;
			public const short SetTextAlign = 0x012E;
			public const short SetTextCharExtra = 0x0108;
			public const short SetTextColor = 0x0209;
			public const short SetWindowExt = 0x020C;
			public const short SetWindowOrg = 0x020B;
			public const short StretchDIBits = 0x0F43;
			public const short TextOut = 0x0521;
		}

		public static class BackMode
		{
			/// <summary>
			/// SetBkMode values: with Transparent the background is left unpainted behind text and
			/// hatches, and with Opaque it is filled with the background colour.
			/// </summary>
			public const short Transparent = 1;
			public const short Opaque = 2;
		}

		public static class BrushStyle
		{

			/// <summary>
			/// LOGBRUSH style values from the WMF standard; Hatched brushes take a HatchStyle value
			/// below as their hatch field.
			/// </summary>
			public const short Solid = 0;
			public const short Null = 1;
			public const short Hatched = 2;
			public const short Pattern = 3;
			public const short Indexed = 4;
			public const short DIBPattern = 5;
			public const short DIBPatternPt = 6;
			public const short Pattern8x8 = 7;
			public const short DIBPattern8x8 = 8;
		}

		public static class FillMode
		{
			/// <summary>
			/// SetPolyFillMode values: Alternate fills by the even-odd rule and Winding by nonzero
			/// winding.
			/// </summary>
			public const short Alternate = 1;
			public const short Winding = 2;
		}

		public static class HatchStyle
		{
			public const short Horizontal = 0;
			public const short Vertical = 1;
			public const short ForwardDiagonal = 2;
			public const short BackwardDiagonal = 3;
			public const short Cross = 4;
			public const short DiagonalCross = 5;
		}

		public static class PenStyle
		{

			/// <summary>
			/// LOGPEN style values; Null draws nothing, and values 1 to 4 give dash and dot
			/// patterns.
			/// </summary>
			public const short Solid = 0;
			public const short Dash = 1;
			public const short Dot = 2;
			public const short DashDot = 3;
			public const short DashDotDot = 4;
			public const short Null = 5;
		}

		public static class TextAlignment
		{
			/// <summary>
			/// Text-alignment flags combine by bitwise OR and overlap, so test them with masks:
			/// Center 6 contains the Right bit 2, and BaseLine 24 contains the Bottom bit 8, so 24
			/// &amp; 8 == 8 would also pass a Bottom test.
			/// </summary>
			public const short Position = 1;
			public const short Right = 2;
			public const short Center = 6;
			public const short Bottom = 8;
			public const short BaseLine = 24;
		}

		public static class TextOut
		{
			/// <summary>
			/// ExtTextOut option flags that combine by OR; Opaque | Clipped gives 6.
			/// </summary>
			public const short Opaque = 2;
			public const short Clipped = 4;
		}

	}
}
