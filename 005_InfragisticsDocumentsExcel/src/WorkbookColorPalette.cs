/*
 * Keeps the 56 changeable colors behind absolute indexes 8-63. Reset fills them from the default
 * table, and the indexer replaces them one at a time, marking the palette custom on a real change.
 * Lookups by absolute index read this array for 8-63 and fall back to the static defaults for
 * everything else. FindIndex and FindNearestDefaultIndex map a color to the index with the
 * smallest squared RGB distance, while automatic colors map to fixed indexes chosen by the kind of
 * item.
 */
using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// The 56 changeable colors that the .xls format (and indexed colors of .xlsx) refer to by
	/// index. Absolute indexes 0-7 are fixed colors, 8-63 are the palette entries 0-55, and 64 and
	/// above stand for automatic colors.
	/// </summary>
	public sealed class WorkbookColorPalette
	{
		#region Constants

		internal const int FixedColorCount = 8;
		internal const int ColorCount = 56;
		internal const int SystemForegroundIndex = 64;
		internal const int SystemBackgroundIndex = 65;
		/// <summary>
		/// Returned by GetAutomaticIndex for automatic font colors. Being at least 64, it also
		/// counts as automatic in IsAutomaticIndex.
		/// </summary>
		internal const int FontAutomaticIndex = 0x7FFF;

		// The default colors of absolute indexes 0-63, as ARGB values.
		private static readonly int[] DefaultColors = new int[]
		{
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
			0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
			0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
			0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
			0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
			0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
			0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333,
		};

		#endregion // Constants

		private readonly Workbook _workbook;
		/// <summary>
		/// Entry i stands for absolute index i + 8.
		/// </summary>
		private readonly Color[] _colors = new Color[ColorCount];
		/// <summary>
		/// Set only by the indexer when a stored color actually changes. Setting a color back to
		/// its default does not clear it; only Reset does.
		/// </summary>
		private bool _isCustom;

		internal WorkbookColorPalette(Workbook workbook)
		{
			_workbook = workbook;
			// Without this call every entry would stay an empty Color.
			this.Reset();
		}

		/// <summary>The palette color at a changeable index (0-55).</summary>
		public Color this[int index]
		{
			get
			{
				this.VerifyIndex(index);
				return _colors[index];
			}
			set
			{
				this.VerifyIndex(index);
				if (value.IsEmpty)
					throw new ArgumentException(Utilities.GetString("LE_ArgumentException_InvalidPaletteColor"), "value");

				// Alpha is dropped and forced to 255, so the comparison below runs on the opaque
				// form. Setting an already stored color leaves IsCustom unchanged.
				Color color = Color.FromArgb(255, value.R, value.G, value.B);
				if (_colors[index] == color)
					return;

				_colors[index] = color;
				_isCustom = true;
			}
		}

		/// <summary>True once a color differs from the default palette.</summary>
		public bool IsCustom
		{
			get { return _isCustom; }
		}

		/// <summary>Restores the default colors.</summary>
		public void Reset()
		{
			for (int i = 0; i < ColorCount; i++)
				_colors[i] = GetDefaultColor(i + FixedColorCount);
			_isCustom = false;
		}

		internal Color GetColorAtAbsoluteIndex(int absoluteIndex)
		{
			// For example, absolute index 10 reads _colors[2]. Indexes 0-7 and those of 64 or more
			// always come from the defaults, so editing the palette never changes them.
			if (FixedColorCount <= absoluteIndex && absoluteIndex < FixedColorCount + ColorCount)
				return _colors[absoluteIndex - FixedColorCount];

			return GetDefaultColor(absoluteIndex);
		}

		// The absolute index of the palette color nearest to the color.
		internal int FindIndex(WorkbookColorInfo colorInfo, ColorableItem item)
		{
			if (colorInfo == null || colorInfo.IsAutomatic)
				return GetAutomaticIndex(item);

			// Theme colors and tints are resolved against the owning workbook before the distance
			// is measured.
			Color color = colorInfo.GetResolvedColor(_workbook);
			int best = FixedColorCount;
			int bestDistance = int.MaxValue;
			for (int i = 0; i < ColorCount; i++)
			{
				int distance = Distance(color, _colors[i]);
				// Strict less-than keeps the lowest index among equal distances; an exact match
				// has distance 0.
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = i + FixedColorCount;
				}
			}
			return best;
		}

		private void VerifyIndex(int index)
		{
			if (index < 0 || ColorCount <= index)
				throw new ArgumentOutOfRangeException("index", index, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidPaletteIndex"));
		}

		internal static Color GetDefaultColor(int absoluteIndex)
		{
			if (0 <= absoluteIndex && absoluteIndex < DefaultColors.Length)
				return Color.FromArgb(255, Color.FromArgb(DefaultColors[absoluteIndex]));

			// Outside 0-63, only 65 gives white; every other index, including 64, 0x7FFF and
			// negative values, gives black.
			return absoluteIndex == SystemBackgroundIndex ? Color.FromArgb(255, 255, 255, 255) : Color.FromArgb(255, 0, 0, 0);
		}

		internal static bool IsAutomaticIndex(int absoluteIndex)
		{
			// Any index of 64 or more is automatic, including the font value 0x7FFF.
			return absoluteIndex >= SystemForegroundIndex;
		}

		internal static int GetAutomaticIndex(ColorableItem item)
		{
			switch (item)
			{
				case ColorableItem.CellFill:
					return SystemBackgroundIndex;
				case ColorableItem.CellFont:
					return FontAutomaticIndex;
				default:
					return SystemForegroundIndex;
			}
		}

		internal static int FindNearestDefaultIndex(Color color)
		{
			int best = FixedColorCount;
			int bestDistance = int.MaxValue;
			// Starts at 8, so the fixed colors 0-7 are never returned. It searches the default
			// table, not a workbook's edited palette.
			for (int i = FixedColorCount; i < DefaultColors.Length; i++)
			{
				int distance = Distance(color, GetDefaultColor(i));
				if (distance < bestDistance)
				{
					bestDistance = distance;
					best = i;
				}
			}
			return best;
		}

		private static int Distance(Color a, Color b)
		{
			// Squared Euclidean distance over R, G and B, ignoring alpha. For example, (255,0,0)
			// against (128,0,0) gives 127² = 16129.
			int r = a.R - b.R, g = a.G - b.G, bl = a.B - b.B;
			return r * r + g * g + bl * bl;
		}
	}
}
