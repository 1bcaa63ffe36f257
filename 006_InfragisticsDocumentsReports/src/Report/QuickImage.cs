/*
 * Places one image as a single block that either fits whole in the remaining height or breaks
 * before; it is never split. Its width is the image's pixel width converted to points or, with
 * Stretch, the scene width less the horizontal margins, and its height follows the image's aspect
 * ratio. GetBounds reports that width plus margins as both minimum and maximum. Measure runs a
 * resumable state machine that adds a fake ImageArea to the composition and grows the
 * composition's used height.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report
{
	internal class QuickImage : Block, IQuickImage
	{
		private Infragistics.Documents.Reports.Graphics.Image _value;

		private Infragistics.Documents.Reports.Graphics.Color _transparentColor;

		private float _alpha;

		private bool _stretch;

		/// <summary>
		/// Set through InitializeParent, which Condition.AddQuickImage calls after adding the
		/// image; it stays null until then.
		/// </summary>
		private object parent;

		public QuickImage(Report report, Infragistics.Documents.Reports.Graphics.Image value)
			: base(report)
		{
			_value = value;

			// Fully opaque by default; the Alpha setter accepts only 0.0 through 1.0, both ends
			// included.
			_alpha = 1.0F;
		}

		#region Properties

		public float Alpha
		{
			get
			{
				return _alpha;
			}
			set
			{
				if (value < 0.0F || value > 1.0F)
					throw new ArgumentOutOfRangeException(null, "[0.0, 1.0]");
				_alpha = value;
			}
		}

		public object Parent
		{
			get
			{
				return parent;
			}
		}

		public bool Stretch
		{
			get
			{
				return _stretch;
			}
			set
			{
				_stretch = value;
			}
		}

		public Infragistics.Documents.Reports.Graphics.Color TransparentColor
		{
			get
			{
				return _transparentColor;
			}
			set
			{
				_transparentColor = value;
			}
		}

		public Infragistics.Documents.Reports.Graphics.Image Value
		{
			get
			{
				return _value;
			}
		}

		#endregion

		#region Methods

		public void InitializeParent(object parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");
			this.parent = parent;
		}

		public void SetTransparentColor(string value)
		{
			if (value == null)
				throw new ArgumentNullException("value");

			// "Auto" takes the color of the image's top-left pixel; any other string goes to
			// Color.Parse.
			if (value == "Auto")
			{
				_transparentColor = _value.GetPixel(0, 0);
			}
			else
			{
				_transparentColor = Infragistics.Documents.Reports.Graphics.Color.Parse(value);
			}
		}

		#endregion

		#region GetBounds

		public override Bounds GetBounds(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics)
		{
			float elementWidth = 0.0F;
			float extra = (_margins == null ? 0.0F : _margins.Left + _margins.Right);

			// Example: stretched in a 300-point scene with 10-point left and right margins, the
			// width is 280 and both bounds are 300; an unstretched width ignores the scene.
			if (_stretch)
				elementWidth = composition.Scene.Width - extra;
			else
				elementWidth = Converter.PixelsToPoints(_value.Width);

			return new Bounds(elementWidth + extra, elementWidth + extra);
		}

		#endregion

		#region Measure

		public override MeasureResult Measure(Infragistics.Documents.Reports.Report.Projection.Composition composition, Infragistics.Documents.Reports.Graphics.IGraphics graphics, MeasureMode mode)
		{
			ImageArea area = null;
			float w, h;
			w = 0.0F;
			h = 0.0F;

			// Width and height are recomputed on every call, so the current scene and margins are
			// always used.
			if (_stretch)
			{
				w = composition.Scene.Width;
				if (_margins != null)
					w -= _margins.Left + _margins.Right;
			}
			else
			{
				w = Converter.PixelsToPoints(_value.Width);
			}
			if (w < 0)
				w = 0;

			// Height keeps the aspect ratio, so a 400 by 200 pixel image at w 280 gets h 140. A
			// zero-width image falls back to its pixel height in points.
			if (_value.Width != 0)
				h = (float)_value.Height / (float)_value.Width * w;
			else
				h = Converter.PixelsToPoints(_value.Height);
			if (h < 0)
				h = 0;

			while (true)
			{
				switch (_state)
				{
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0F)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					case MeasureState.FreshBreak:
						_freshBreak = true;
						switch (mode)
						{
							case MeasureMode.Normal:
								_state = MeasureState.CheckOffset;
								break;

							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0.0F)
									_state = MeasureState.Create;
								else
									_state = MeasureState.End;
								break;

							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;

					case MeasureState.CheckOffset:
						// The room needed includes the vertical margins. Flush and MasterFlush
						// skip this check, so in those modes the image is placed even if it
						// overflows.
						float down = h;
						if (_margins != null)
							down += _margins.Top + _margins.Bottom;

						// In Normal mode this check also runs after a fresh break, so an image
						// taller than the residual height returns BreakBefore each time.
						if (composition.ResidualHeight < down)
						{
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}

						_state = MeasureState.Create;
						break;

					case MeasureState.Create:
						// The area is offset by the left and top margins while its width and
						// height stay the image size, and the margins are also passed on to it.
						area = new ImageArea(_value, _transparentColor, _alpha, false);
						area.Fake = true;
						area.Parent = composition;
						area.Left = composition.Scene.Left;
						area.Top = composition.Scene.Top + composition.ActiveHeight;

						if (_margins != null)
						{
							area.Left += _margins.Left;
							area.Top += _margins.Top;
						}

						area.Width = w;
						area.Height = h;
						area.Margins = _margins;
						area.ResetScene();
						_state = MeasureState.Layout;
						break;

					case MeasureState.Layout:
						// Used height grows by the image height plus the top and bottom margins,
						// which matches the room CheckOffset asked for.
						composition.Content.Add(area);
						composition.ActiveHeight += h;
						if (_margins != null)
							composition.ActiveHeight += _margins.Top + _margins.Bottom;

						_state = MeasureState.End;
						break;

					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}

		#endregion

		/// <summary>
		/// There are no children, so the visitor sees only this element.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);

			visitor.Exit(this);
		}

		public override Infragistics.Documents.Reports.Report.ElementType Type
		{
			get
			{
				return ElementType.QuickImage;
			}
		}
	}
}
