using System;
using System.Drawing;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A color of the workbook: a fixed RGB color, a theme color, or automatic (the color the
	/// reader chooses), each optionally lightened or darkened by a tint.
	/// </summary>
	public sealed class WorkbookColorInfo
	{
		#region Static

		/// <summary>The automatic color.</summary>
		public static readonly WorkbookColorInfo Automatic = new WorkbookColorInfo();

		// Colors of the theme used when a workbook has no theme of its own, by WorkbookThemeColorType.
		internal static readonly Color[] DefaultThemeColors = new Color[]
		{
			System.Drawing.Color.FromArgb(255, 255, 255, 255),	// Light1
			System.Drawing.Color.FromArgb(255, 0, 0, 0),		// Dark1
			System.Drawing.Color.FromArgb(255, 238, 236, 225),	// Light2
			System.Drawing.Color.FromArgb(255, 31, 73, 125),	// Dark2
			System.Drawing.Color.FromArgb(255, 79, 129, 189),	// Accent1
			System.Drawing.Color.FromArgb(255, 192, 80, 77),	// Accent2
			System.Drawing.Color.FromArgb(255, 155, 187, 89),	// Accent3
			System.Drawing.Color.FromArgb(255, 128, 100, 162),	// Accent4
			System.Drawing.Color.FromArgb(255, 75, 172, 198),	// Accent5
			System.Drawing.Color.FromArgb(255, 247, 150, 70),	// Accent6
			System.Drawing.Color.FromArgb(255, 0, 0, 255),		// Hyperlink
			System.Drawing.Color.FromArgb(255, 128, 0, 128),	// FollowedHyperlink
		};

		#endregion // Static

		#region Member Variables

		private readonly Color? _color;
		private readonly WorkbookThemeColorType? _themeColorType;
		private readonly double? _tint;
		private readonly bool _isAutomatic;
		private readonly WorkbookColorTransform _transform;

		#endregion // Member Variables

		#region Constructors

		private WorkbookColorInfo()
		{
			_isAutomatic = true;
		}

		/// <summary>Creates a fixed RGB color.</summary>
		public WorkbookColorInfo(Color color)
			: this(color, null, null, false, false)
		{
		}

		/// <summary>Creates a fixed RGB color with a transform.</summary>
		public WorkbookColorInfo(Color color, WorkbookColorTransform transform)
			: this(color, null, null, false, false)
		{
			_transform = transform;
		}

		/// <summary>Creates a fixed RGB color lightened (positive tint) or darkened (negative tint).</summary>
		public WorkbookColorInfo(Color color, double tint)
			: this(color, null, tint, false, false)
		{
		}

		/// <summary>Creates a theme color.</summary>
		public WorkbookColorInfo(WorkbookThemeColorType themeColorType)
			: this(null, themeColorType, null, false, false)
		{
		}

		/// <summary>Creates a theme color lightened (positive tint) or darkened (negative tint).</summary>
		public WorkbookColorInfo(WorkbookThemeColorType themeColorType, double tint)
			: this(null, themeColorType, tint, false, false)
		{
		}

		/// <summary>Creates a theme color with a transform.</summary>
		public WorkbookColorInfo(WorkbookThemeColorType themeColorType, WorkbookColorTransform transform)
			: this(null, themeColorType, null, false, false)
		{
			_transform = transform;
		}

		// An RGB color that is black, or automatic when isAutomatic is true, e.g. a default border color.
		internal WorkbookColorInfo(Color color, bool isAutomatic)
			: this(color, null, null, false, false)
		{
			_isAutomatic = isAutomatic;
		}

		// The color at an index of the workbook's palette.
		internal WorkbookColorInfo(Workbook workbook, int paletteIndex)
		{
			if (WorkbookColorPalette.IsAutomaticIndex(paletteIndex))
			{
				_isAutomatic = true;
				return;
			}

			_color = workbook == null
				? WorkbookColorPalette.GetDefaultColor(paletteIndex)
				: workbook.Palette.GetColorAtAbsoluteIndex(paletteIndex);
		}

		// isLoading skips the checks of the values (they come from a file); ignoreSystemColor keeps
		// a system color as a plain RGB color.
		internal WorkbookColorInfo(Color? color, WorkbookThemeColorType? themeColorType, double? tint, bool isLoading, bool ignoreSystemColor)
		{
			if (!isLoading)
			{
				if (themeColorType.HasValue)
					Utilities.VerifyEnumValue(themeColorType.Value);

				if (tint.HasValue && (tint.Value < -1 || 1 < tint.Value))
					throw new ArgumentOutOfRangeException("tint", tint, Utilities.GetString("LE_ArgumentOutOfRangeException_InvalidTint"));
			}

			if (color.HasValue)
			{
				Color value = color.Value;
				if (value.IsEmpty)
				{
					_isAutomatic = true;
					return;
				}

				if (ignoreSystemColor && value.IsSystemColor)
					value = System.Drawing.Color.FromArgb(value.ToArgb());

				_color = value;
			}
			else if (!themeColorType.HasValue)
			{
				_isAutomatic = true;
			}

			_themeColorType = themeColorType;
			_tint = tint;
		}

		#endregion // Constructors

		#region Properties

		/// <summary>The RGB color, or null for theme and automatic colors.</summary>
		public Color? Color
		{
			get { return _color; }
		}

		/// <summary>The theme color, or null for RGB and automatic colors.</summary>
		public WorkbookThemeColorType? ThemeColorType
		{
			get { return _themeColorType; }
		}

		/// <summary>How much the color is lightened (0..1) or darkened (-1..0), or null.</summary>
		public double? Tint
		{
			get { return _tint; }
		}

		/// <summary>The transform applied to the color, or null.</summary>
		public WorkbookColorTransform Transform
		{
			get { return _transform; }
		}

		/// <summary>True for the automatic color.</summary>
		public bool IsAutomatic
		{
			get { return _isAutomatic; }
		}

		internal bool IsSystemColor
		{
			get { return _color.HasValue && _color.Value.IsSystemColor; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>The color as it shows in the given workbook (theme colors come from its theme).</summary>
		public Color GetResolvedColor(Workbook workbook)
		{
			return this.GetResolvedColorInternal(workbook, false, true);
		}

		// isForFill resolves the automatic color to white instead of black.
		internal Color GetResolvedColorInternal(Workbook workbook, bool isForFill, bool applyTint)
		{
			Color color;
			if (_isAutomatic && !_color.HasValue)
			{
				color = isForFill ? System.Drawing.Color.White : System.Drawing.Color.Black;
			}
			else if (_color.HasValue)
			{
				color = _color.Value;
			}
			else
			{
				int index = (int)_themeColorType.Value;
				color = DefaultThemeColors[index];
				if (workbook != null)
				{
					Color themeColor = workbook.ThemeColors[index];
					if (!themeColor.IsEmpty)
						color = themeColor;
				}
			}

			if (applyTint && _tint.HasValue && _tint.Value != 0)
				color = Utilities.ApplyTint(color, _tint.Value);

			if (_transform != null)
			{
				if (_transform.Shade.HasValue)
					color = Utilities.ApplyShade(color, _transform.Shade.Value);

				if (_transform.LuminanceModulation.HasValue || _transform.LuminanceOffset.HasValue)
				{
					double h, l, s;
					Utilities.ConvertRGBToHLS(color, out h, out l, out s);
					l = l * (_transform.LuminanceModulation ?? 1) + (_transform.LuminanceOffset ?? 0);
					color = Utilities.ConvertHLSToRGB(h, Math.Max(0, Math.Min(1, l)), s);
				}

				if (_transform.Alpha.HasValue)
					color = System.Drawing.Color.FromArgb((int)Math.Round(Math.Max(0, Math.Min(1, _transform.Alpha.Value)) * 255), color);
			}

			return color;
		}

		// An RGB color equal to how this color shows in the workbook.
		internal WorkbookColorInfo ToResolved(Workbook workbook)
		{
			if (_isAutomatic)
				return this;
			return new WorkbookColorInfo(this.GetResolvedColor(workbook));
		}

		internal WorkbookColorInfo WithTransform(WorkbookColorTransform transform)
		{
			WorkbookColorInfo result = new WorkbookColorInfo(_color, _themeColorType, _tint, true, false);
			return new WorkbookColorInfo(result, transform);
		}

		private WorkbookColorInfo(WorkbookColorInfo source, WorkbookColorTransform transform)
		{
			_color = source._color;
			_themeColorType = source._themeColorType;
			_tint = source._tint;
			_isAutomatic = source._isAutomatic;
			_transform = transform;
		}

		// The index of the nearest palette color, for formats that store colors by index.
		internal int GetIndex(Workbook workbook, ColorableItem item)
		{
			if (_isAutomatic)
				return WorkbookColorPalette.GetAutomaticIndex(item);

			if (workbook == null)
				return WorkbookColorPalette.FindNearestDefaultIndex(this.GetResolvedColor(null));

			return workbook.Palette.FindIndex(this, item);
		}

		/// <summary>True when the other color has the same values.</summary>
		public override bool Equals(object obj)
		{
			WorkbookColorInfo other = obj as WorkbookColorInfo;
			if (object.ReferenceEquals(other, null))
				return false;

			return _isAutomatic == other._isAutomatic &&
				Nullable.Equals(_color, other._color) &&
				Nullable.Equals(_themeColorType, other._themeColorType) &&
				Nullable.Equals(_tint, other._tint) &&
				WorkbookColorTransform.AreEquivalent(_transform, other._transform);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(_isAutomatic, _color, _themeColorType, _tint);
		}

		public static bool operator ==(WorkbookColorInfo a, WorkbookColorInfo b)
		{
			if (object.ReferenceEquals(a, null))
				return object.ReferenceEquals(b, null);
			return a.Equals(b);
		}

		public static bool operator !=(WorkbookColorInfo a, WorkbookColorInfo b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			if (_isAutomatic)
				return "Automatic";
			string text = _color.HasValue ? _color.Value.ToString() : _themeColorType.Value.ToString();
			return _tint.HasValue ? text + ", Tint: " + _tint.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : text;
		}

		#endregion // Methods
	}
}
