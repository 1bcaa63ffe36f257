using System;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A color of a gradient fill at an offset (0-1) along the gradient.
	/// </summary>
	public sealed class CellFillGradientStop
	{
		private readonly WorkbookColorInfo _colorInfo;
		private readonly double _offset;

		/// <summary>Creates a stop.</summary>
		public CellFillGradientStop(WorkbookColorInfo colorInfo, double offset)
		{
			if (colorInfo == null)
				throw new ArgumentNullException("colorInfo");
			if (offset < 0 || 1 < offset)
				throw new ArgumentOutOfRangeException("offset", offset, Utilities.GetString("LE_ArgumentOutOfRangeException_GradientStopOffset"));

			_colorInfo = colorInfo;
			_offset = offset;
		}

		/// <summary>The color at the stop.</summary>
		public WorkbookColorInfo ColorInfo
		{
			get { return _colorInfo; }
		}

		/// <summary>Where the stop lies along the gradient, 0 to 1.</summary>
		public double Offset
		{
			get { return _offset; }
		}

		public override bool Equals(object obj)
		{
			CellFillGradientStop other = obj as CellFillGradientStop;
			return other != null && other._offset == _offset && other._colorInfo == _colorInfo;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(_colorInfo, _offset);
		}
	}
}
