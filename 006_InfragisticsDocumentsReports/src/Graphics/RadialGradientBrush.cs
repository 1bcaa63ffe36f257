using System;

namespace Infragistics.Documents.Reports.Graphics {
	/// <summary>
	/// Radial gradient given in fractions of the area it fills. Center, focus and radii are
	/// resolved against real bounds in SetBounds.
	/// </summary>
	public class RadialGradientBrush : IndirectBrush {
		#region Members
		private ColorBlend _blend;
		private float _angle;
		private Point _center;
		private float _radiusX;
		private float _radiusY;
		private Point _focus;
		private bool _circular;
		#endregion
		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="RadialGradientBrush"/> class
		/// </summary>
		public RadialGradientBrush()
			: this(0.0f) {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="RadialGradientBrush"/> class
		/// </summary>
		public RadialGradientBrush(float angle) {
			_blend = new ColorBlend();
			_angle = angle;
			// By default the center and focus lie in the middle, with both radii half the area, so
			// the ellipse touches every edge.
			_center = new Point(0.5f, 0.5f);
			_radiusX = 0.5f;
			_radiusY = 0.5f;
			_focus = new Point(0.5f, 0.5f);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="RadialGradientBrush"/> class
		/// </summary>
		public RadialGradientBrush(Color startColor, Color endColor)
			: this(startColor, endColor, 0.0f) {
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="RadialGradientBrush"/> class
		/// </summary>
		public RadialGradientBrush(Color startColor, Color endColor, float angle)
			: this(angle) {
			if (startColor == null) {
				throw new ArgumentNullException("startColor");
			}
			if (endColor == null) {
				throw new ArgumentNullException("endColor");
			}
			_blend.Add(startColor, 0.0f);
			_blend.Add(endColor, 1.0f);
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="RadialGradientBrush"/> class
		/// </summary>
		public RadialGradientBrush(ColorBlend blend, float angle) {
			if (blend == null) {
				throw new ArgumentNullException("blend");
			}
			_blend = blend;
			_angle = angle;
			_center = new Point(0.5f, 0.5f);
			_radiusX = 0.5f;
			_radiusY = 0.5f;
			_focus = new Point(0.5f, 0.5f);
		}
		#endregion

		public override Brush Clone() {
			// The clone keeps blend, angle, center, focus, radii and Circular. The blend object is
			// shared, not copied.
			RadialGradientBrush clone = new RadialGradientBrush(Blend, Angle);
			clone._center = new Point(_center.X, _center.Y);
			clone._focus = new Point(_focus.X, _focus.Y);
			clone._radiusX = _radiusX;
			clone._radiusY = _radiusY;
			clone._circular = _circular;
			return clone;
		}

		public override void Seal() {
			base.Seal();
			if (Blend != null) {
				Blend.Seal();
			}
			if (Center != null) {
				Center.Seal();
			}
			if (Focus != null) {
				Focus.Seal();
			}
		}

		public override DirectBrush SetBounds(float x, float y, float width, float height) {
			int count = _blend.Count;

			// handle the degenerated cases where there are zero or one blends in the
			// blend list
			if (count == 0) { return new SolidColorBrush(Colors.Black); }
			if (count == 1) { return new SolidColorBrush(_blend[0].Color); }


			// Grows the box so it covers the original once rotated. For example, 100 x 50 at 90
			// degrees gives w=50 and h=100, centered on the original.
			double angle = _angle * Math.PI / 180;
			float c = (float)Math.Cos(angle);
			float s = (float)Math.Sin(angle);
			float w = (float)(width * Math.Abs(c) + height * Math.Abs(s));
			float h = (float)(width * Math.Abs(s) + height * Math.Abs(c));
			x -= (w - width) / 2f;
			y -= (h - height) / 2f;
			Point circleCenter = new Point(x + w * _center.X, y + h * _center.Y);
			Point focusCenter = new Point(x + w * _focus.X, y + h * _focus.Y);
			float radiusX, radiusY, sizeRatio, bRight, bBottom, d, circleRadius;
			if (Circular) {
				// Circular => radii are not percents of the rect width and height,
				// but are ratios with respect to the largest of rect width & height
				float largestSide = _radiusX > _radiusY ? _radiusX : _radiusY;
				float largestDimension = w > h ? w : h;
				radiusX = radiusY = largestDimension * largestSide;
				sizeRatio = 1.0f;
			} else { // Not Circular
				radiusX = w * _radiusX;
				radiusY = h * _radiusY;
				sizeRatio = radiusY / radiusX;
			}

			// calculate default values for the collenction, the circle must be
			// bound by the rect, so we must find out the maximum radius that is
			// bound by the rect. this radius will be the maximum radius for the
			// color blend. 
			bRight = Math.Max(x + w - circleCenter.X, circleCenter.X - x);
			bBottom = Math.Max(y + h - circleCenter.Y, circleCenter.Y - y);
			d = bBottom / sizeRatio;
			circleRadius = (float)Math.Sqrt(bRight * bRight + d * d);

			// create the color blends
			ColorBlend colorBlend = new ColorBlend();
			ColorBlend fixedBlends = _blend.Complete();
			count = fixedBlends.Count - 1;
			// Positions are reversed (1 - p), and the color at the largest position is repeated at
			// 0 so the center is filled solid.
			colorBlend.Add(fixedBlends[count].Color, 0);
			// the color blend for circular radial gradients needs to be scaled
			float scale = radiusX / circleRadius;
			float minusScale = 1 - scale;
			while (count >= 0) {
				ColorBlendEntry entry = fixedBlends[count];
				colorBlend.Add(entry.Color, (1 - entry.Position) * scale + minusScale);
				count--;
			}
			Matrix matrix = new Matrix();
			// With Prepend, the net effect moves the center to the origin, rotates by the angle,
			// then moves it back, so the rotation turns about circleCenter.
			matrix.Multiply(new Matrix(1, 0, 0, 1, circleCenter.X, circleCenter.Y), MatrixOrder.Prepend);
			matrix.Multiply(new Matrix(c, s, -s, c, 0, 0), MatrixOrder.Prepend);
			matrix.Multiply(new Matrix(1, 0, 0, 1, -circleCenter.X, -circleCenter.Y), MatrixOrder.Prepend);
			RadialGradientDirectBrush brush = new RadialGradientDirectBrush(colorBlend, circleCenter, circleRadius, circleRadius * sizeRatio, focusCenter, matrix);
			brush.Circular = Circular;
			return brush;
		}
		public override BrushType Type {
			get { return BrushType.RadialGradient; }
		}

		internal override bool VerifyMembersSealed() {
			// check members
			if (Blend != null && !Blend.IsSealed) { return false; }
			if (Center != null && !Center.IsSealed) { return false; }
			if (Focus != null && !Focus.IsSealed) { return false; }
			return true;
		}
		#region Properties
		public float Angle {
			get { return _angle; }
			set {
                SealableBase.VerifyNotSealed(this);
				_angle = value;
			}
		}
		public ColorBlend Blend {
			get { return _blend; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_blend = value;
			}
		}
		public Point Center {
			get { return _center; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_center = value;
			}
		}
		public bool Circular {
			get { return _circular; }
			set {
                SealableBase.VerifyNotSealed(this);
				_circular = value;
			}
		}
		public Point Focus {
			get { return _focus; }
			set {
                SealableBase.VerifyNotSealed(this);
				if (value == null) {
					throw new ArgumentNullException();
				}
				_focus = value;
			}
		}
		public float RadiusX {
			get { return _radiusX; }
			set {
                SealableBase.VerifyNotSealed(this);
				_radiusX = value;
			}
		}
		public float RadiusY {
			get { return _radiusY; }
			set {
                SealableBase.VerifyNotSealed(this);
				_radiusY = value;
			}
		}
		#endregion
	}
}
