using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A fill whose color changes between stops.
	/// </summary>
	public abstract class CellFillGradient : CellFill
	{
		private readonly ReadOnlyCollection<CellFillGradientStop> _stops;

		internal CellFillGradient(IList<CellFillGradientStop> stops)
		{
			if (stops == null)
				throw new ArgumentNullException("stops");
			if (stops.Count < 2)
				throw new ArgumentException(Utilities.GetString("LE_ArgumentException_TooFewGradientStops"), "stops");

			_stops = new ReadOnlyCollection<CellFillGradientStop>(stops.OrderBy(s => s.Offset).ToList());
		}

		/// <summary>The stops, by offset.</summary>
		public ReadOnlyCollection<CellFillGradientStop> Stops
		{
			get { return _stops; }
		}

		internal CellFillGradientStop[] GetResolvedStops(Workbook workbook)
		{
			return _stops.Select(s => new CellFillGradientStop(s.ColorInfo.ToResolved(workbook), s.Offset)).ToArray();
		}

		public override bool Equals(object obj)
		{
			CellFillGradient other = obj as CellFillGradient;
			return other != null && other.GetType() == this.GetType() && _stops.SequenceEqual(other._stops);
		}

		public override int GetHashCode()
		{
			int hash = this.GetType().GetHashCode();
			foreach (CellFillGradientStop stop in _stops)
				hash = HashCode.Combine(hash, stop);
			return hash;
		}
	}

	/// <summary>
	/// A gradient along a line at an angle.
	/// </summary>
	public sealed class CellFillLinearGradient : CellFillGradient
	{
		private readonly double _angle;

		/// <summary>Creates a linear gradient; the angle is in degrees, clockwise from left to right.</summary>
		public CellFillLinearGradient(double angle, params CellFillGradientStop[] stops)
			: base(stops)
		{
			_angle = angle;
		}

		/// <summary>The angle in degrees.</summary>
		public double Angle
		{
			get { return _angle; }
		}

		internal override CellFill ToResolvedColorFill(Workbook workbook)
		{
			return new CellFillLinearGradient(_angle, this.GetResolvedStops(workbook));
		}

		public override bool Equals(object obj)
		{
			return base.Equals(obj) && ((CellFillLinearGradient)obj)._angle == _angle;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(base.GetHashCode(), _angle);
		}
	}

	/// <summary>
	/// A gradient spreading from an inner rectangle to the edges of the cell.
	/// </summary>
	public sealed class CellFillRectangularGradient : CellFillGradient
	{
		/// <summary>Creates a rectangular gradient; the edges of the inner rectangle are fractions (0-1) of the cell.</summary>
		public CellFillRectangularGradient(double left, double top, double right, double bottom, params CellFillGradientStop[] stops)
			: base(stops)
		{
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}

		public double Left { get; private set; }
		public double Top { get; private set; }
		public double Right { get; private set; }
		public double Bottom { get; private set; }

		internal override CellFill ToResolvedColorFill(Workbook workbook)
		{
			return new CellFillRectangularGradient(this.Left, this.Top, this.Right, this.Bottom, this.GetResolvedStops(workbook));
		}

		public override bool Equals(object obj)
		{
			CellFillRectangularGradient other = obj as CellFillRectangularGradient;
			return base.Equals(obj) && other.Left == this.Left && other.Top == this.Top && other.Right == this.Right && other.Bottom == this.Bottom;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(base.GetHashCode(), this.Left, this.Top, this.Right, this.Bottom);
		}
	}
}
