/*
 * Lays out a bitmap as a report element. GetBounds reports the smallest and largest width the
 * image can take. Measure turns the width and height settings into one ImageArea, placed either in
 * flow below the content already in the composition or at a position read from the panel. Measure
 * runs a small state machine: it may return BreakBefore once when the image does not fit the
 * remaining height, and the next call places the image anyway. After that the element stays at End
 * until Reset.
 */
using System;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;
using Infragistics.Documents.Reports.Report.Projection.Image;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report {

	internal class Image : DecoratedBlock, IImage {

		/// <summary>
		/// The source bitmap; its pixel width and height drive the Auto width and height.
		/// </summary>
		private Graphics.Image				_value;
		private Graphics.Color				_transparentColor;
		private float						_alpha;
		private bool						_keepRatio;
		/// <summary>
		/// Written only by InitializeParent and read through Parent; it is null until then.
		/// </summary>
		private object						parent;		

        #region [Constructor]

		public

		Image(

			Report				report,
			Graphics.Image		value
		)

		:

		base(report)

		{
			// A new image starts with Auto width, so it takes the bitmap's own width converted to
			// points.
			_width				= AutoWidth.Instance;
			_value				= value;
			_alpha				= 1f;
			// While this is true, an Auto height follows the computed width instead of the
			// bitmap's pixel height.
			_keepRatio			= true;
		}

        #endregion // Constructor
 
		#region Alpha

		public float Alpha

		{
			get	{
		
				return _alpha;
			}
			set	{

				// Both ends of the range are inclusive, so 0 and 1 are valid.
				if (value < 0f || value > 1f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, 1.0]");
				}

				_alpha = value;
			}
		}

		#endregion // Alpha

		#region KeepRatio

		public bool KeepRatio

		{
			get	{
		
				return _keepRatio;
			}
			set	{
		
				_keepRatio = value;
			}
		}

		#endregion // KeepRatio

		#region Parent

        public object Parent => parent; 

		#endregion // Parent	

		#region TransparentColor

		public Graphics.Color TransparentColor

		{
			get	{
		
				return _transparentColor;
			}
			set	{
		
				_transparentColor = value;
			}
		}

		#endregion // TransparentColor

		#region Value

		public Graphics.Image Value

		{
			get	{
		
				return _value;
			}
		}

		#endregion // Value

        #region [InitializeParent]

		/// <summary>
		/// Initializes the parent element. This method must be called only once before any other method is called. 
		/// </summary>
		/// <param name="parent"></param>
		public void InitializeParent (object parent)
        {
			if (parent == null)
				throw new ArgumentNullException("parent");

			this.parent = parent;
        }

        #endregion // InitializeParent

        #region [SetTransparentColor]

		public

		 void

		 SetTransparentColor (

		 	string 		value
		 )
		 {
		 	if (value == null)
                throw new ArgumentNullException ("value");

		 	// The literal "Auto" takes the colour of the top-left pixel; any other text goes to
		 	// Color.Parse.
		 	if (value == "Auto")
		 	{
		 		_transparentColor = _value.GetPixel (0, 0);
		 	}
		 	else
		 	{
		 		_transparentColor = Graphics.Color.Parse (value);
		 	}
		 }

        #endregion // SetTransparentColor

        #region [GetBounds]

        public override Bounds GetBounds(Composition composition, IGraphics graphics)
        {
			float min = 0;
			float max = 0;
			// The horizontal margins are added to both ends of the range, whatever the kind of
			// width.
			float margins = (this._margins != null) ? this._margins.Left + this._margins.Right : 0;
			
			switch (this._width.Type) {
				case WidthType.Fixed:
					min = max = ((FixedWidth)this._width).Value;
					break;
				// Example: a scene width of 500, margins of 10 and 10 and a value of 50 give a max
				// of (500 - 20) * 0.5 = 240. Without a constraint min stays 0, and adding the
				// margins back gives bounds of 20 to 260.
				case WidthType.Relative:
					var relativeWidth = (RelativeWidth)this._width;
					max = composition.Scene.Width - margins;
					max *= relativeWidth.Value / 100f;	// the maximum width the element can take in the composition's scene
					if (relativeWidth.Constraint != null)
					{
						min = relativeWidth.Constraint.Apply(min);
						max = relativeWidth.Constraint.Apply(max);
					}
					break;
				// Max keeps min at 0, so at its smallest the image takes only its margins.
				case WidthType.Max:
					max = composition.Scene.Width - margins;
					break;
				case WidthType.Auto:
					float size = Converter.PixelsToPoints(this._value.Width);
					min = max = size;
					break;
			}

			// Paddings and half of each resolved side border are added only for Fixed and Auto
			// widths; Relative and Max values stay as computed.
			if (this._width.Type == WidthType.Fixed || this._width.Type == WidthType.Auto) {
				if (this._paddings != null) {
					margins += this._paddings.Left + this._paddings.Right;
				}
				if (this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null) {
					margins += this.BordersResolved.Left.Pen.Width / 2;
				}
				if (this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null) {
					margins += this.BordersResolved.Right.Pen.Width / 2;
				}
			}
			
			min += margins;
			max += margins;
			
			return new Bounds(min, max);
        }

        #endregion // GetBounds

        #region [Measure()]

		public override MeasureResult Measure(Composition composition, Graphics.IGraphics graphics, MeasureMode mode)
		{
			ImageArea area = null;

			float width = 0;

			// The width follows the same rules as the maximum in GetBounds, except that margins
			// are not added.
			switch (this._width.Type) {
				case WidthType.Fixed:
					width = ((FixedWidth)this._width).Value;
					break;
				case WidthType.Relative:
					var relativeWidth = (RelativeWidth)this._width;
					width = composition.Scene.Width;
					if (this._margins != null) {
						width -= this._margins.Left + this._margins.Right;
					}
					
					width = width * (relativeWidth.Value / 100f);
					
					if (relativeWidth.Constraint != null) {
						width = relativeWidth.Constraint.Apply(width);
					}
					break;
				case WidthType.Max:
					width = composition.Scene.Width;
					if (this._margins != null) {
						width -= this._margins.Left + this._margins.Right;
					}
					break;
				case WidthType.Auto:
					width = Converter.PixelsToPoints(this._value.Width);
					break;
			}
			
			if (this._width.Type == WidthType.Fixed || this._width.Type == WidthType.Auto) {
				if (this._paddings != null) {
					width += this._paddings.Left + this._paddings.Right;
				}
				if (this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null) {
					width += this.BordersResolved.Left.Pen.Width / 2;
				}
				if (this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null) {
					width += this.BordersResolved.Right.Pen.Width / 2;
				}
			}
			
			// A negative result is clamped to 0, for example when the margins are wider than the
			// scene in Max mode.
			if (width < 0) {
				width = 0;
			}
			
			float height = 0;

			switch (this._height.Type) {
				case HeightType.Fixed:
					height = ((FixedHeight)this._height).Value;
					break;
				case HeightType.Relative:
					var relativeHeight = (RelativeHeight)this._height;
					// Relative and Max heights use the height left in the composition, not the
					// scene height.
					height = composition.ResidualHeight;
					if (this._margins != null) {
						height -= this._margins.Top + this._margins.Bottom;
					}
					
					height = height * (relativeHeight.Value / 100f);
				
					if (relativeHeight.Constraint != null) {
						height = relativeHeight.Constraint.Apply(height);
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					if (this._margins != null) {
						height -= this._margins.Top + this._margins.Bottom;
					}
					break;
				case HeightType.Auto:
					// A bitmap with zero width falls back to its pixel height, which avoids
					// dividing by zero.
					if (this._keepRatio && this._value.Width != 0) {
						// The ratio is applied to the width minus paddings and half borders, and
						// these are added back below. Example: a 200 by 100 pixel bitmap with 150
						// points of content width gets a height of 75 points.
						float calculatedWidth = width;
						if (this._paddings != null) {
							calculatedWidth -= this._paddings.Left + this._paddings.Right;
						}

						if (this.BordersResolved.HasLeft && this.BordersResolved.Left.Pen != null) {
							calculatedWidth -= this.BordersResolved.Left.Pen.Width / 2;
						}
						if (this.BordersResolved.HasRight && this.BordersResolved.Right.Pen != null) {
							calculatedWidth -= this.BordersResolved.Right.Pen.Width / 2;
						}
						
						height = ((float)this._value.Height / (float)this._value.Width) * calculatedWidth;
					} else {
						height = Converter.PixelsToPoints(this._value.Height);
					}
					
					break;
			}
			
			// As with width, paddings and half borders are added only to Fixed and Auto heights.
			if (this._height.Type == HeightType.Fixed || this._height.Type == HeightType.Auto) {
				if (this._paddings != null) {
					height += this._paddings.Top + this._paddings.Bottom;
				}
				if (this.BordersResolved.HasTop && this.BordersResolved.Top.Pen != null) {
					height += this.BordersResolved.Top.Pen.Width / 2;
				}
				if (this.BordersResolved.HasBottom && this.BordersResolved.Bottom.Pen != null) {
					height += this.BordersResolved.Bottom.Pen.Width / 2;
				}
			}
			
			if (height < 0) {
				height = 0;
			}
			
			// The loop moves between states with continue and leaves only by returning. A call
			// that starts in End returns Ok at once without adding another area.
			while (true) {
				switch (this._state) {
					case MeasureState.Start: 
						this._freshBreak = false;
						
						// Normal checks the remaining height first. Flush places the image only if
						// some height remains and otherwise ends with no area. MasterFlush places
						// it in every case.
						switch (mode) {
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset; continue;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0) {
									this._state = MeasureState.Create;
								} else {
									this._state = MeasureState.End;
								}
								continue;
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create; continue;
						}
						break;
					// Reached on the call after a BreakBefore. Setting _freshBreak makes
					// CheckOffset accept the image even if it still does not fit, so the element
					// cannot ask for a break forever.
					case MeasureState.FreshBreak: 
						this._freshBreak = true;
						
						switch (mode) {
							case MeasureMode.Normal:
								this._state = MeasureState.CheckOffset; continue;
							case MeasureMode.Flush:
								if (composition.ResidualHeight > 0) {
									this._state = MeasureState.Create;
								} else {
									this._state = MeasureState.End;
								}
								continue;
							case MeasureMode.MasterFlush:
								this._state = MeasureState.Create; continue;
						}
						break;
					case MeasureState.CheckOffset:
						float temporaryHeight = height;
						if (this._margins != null) {
							temporaryHeight += this._margins.Top + this._margins.Bottom;
						}
						
						// If the image plus its vertical margins does not fit the remaining
						// height, it asks for a break before itself unless a break was just
						// taken. The image is never split.
						if (composition.ResidualHeight < temporaryHeight && !this._freshBreak) {
							this._state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						
						this._state = MeasureState.Create;
						continue;
					case MeasureState.Create:
						area = new ImageArea(this._value, this._transparentColor, this._alpha, false);
						area.Parent = composition;
						area.Left = composition.Scene.Left;
						area.Top = composition.Scene.Top;
						area.Width = width;
						area.Height = height;
						area.Borders = this.BordersResolved;
						area.Margins = this._margins;
						area.Paddings = this._paddings;
						area.Background = this._background;

						// In flow, the area sits below the height already used plus the top
						// margin. Inside a panel its offsets and rotation come from the panel's
						// attached Left, Top and Angle values, each 0 by default, and margins are
						// not applied.
						if (this._panel == null) {
							if (this._margins != null) {
								area.Left += this._margins.Left;
								area.Top += composition.ActiveHeight + this._margins.Top;
							} else {
								area.Top += composition.ActiveHeight;
							}
						} else {
							var properties = this._panel.AttachedProperties[this];
							
							area.Left += properties.GetValue ("Left", 0.0F);
							area.Top += properties.GetValue ("Top", 0.0F);
							area.RotationAngle = properties.GetValue ("Angle", 0.0F);
						}
						
						area.ResetScene(); 

						this._state = MeasureState.Layout;
						continue;
					case MeasureState.Layout:
						composition.Content.Add(area);
						
						// Only images in flow use up composition height; an image placed in a
						// panel leaves ActiveHeight unchanged.
						if (this._panel == null) {
							composition.ActiveHeight += height;
							if (this._margins != null) {
								composition.ActiveHeight += this._margins.Top + this._margins.Bottom;
							}
						}
						
						this._state = MeasureState.End;
						continue;
					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}

        #endregion // Measure

		#region Process

		/// <summary>
		/// An image has no children, so Exit follows Process directly.
		/// </summary>
		public override void Process(Visitor visitor)
		{
			visitor.Process(this);
			visitor.Exit(this);
		}

		#endregion // Process

		#region Type

		public override ElementType Type

		{
			get	{
		
				return ElementType.Image;
			}
		}

		#endregion // Type
    }
}
