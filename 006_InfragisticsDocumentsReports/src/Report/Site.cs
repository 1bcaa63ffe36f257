/*
 * Lays out a block of child elements inside its own rectangular fragment of a composition. Width
 * comes from fixed, relative, max or auto settings against the scene width, and height against the
 * residual page height, each less the margins. Measure then runs a state machine. It may first
 * request a break, then creates the fragment either at the flow position or where a parent panel's
 * attached properties put it. It measures each child into that fragment and adds it to the parent
 * composition. Borders, background, paddings and margins are created lazily on first get, while
 * the Resolved getters fall back to shared static defaults.
 */
using System;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Projection;

using Area = Infragistics.Documents.Reports.Report.Projection.Area;

namespace Infragistics.Documents.Reports.Report
{
	internal class Site: Panel, IBlock, ISite
	{
		#region Construction

		/// <summary>
		/// By default the site fills all available width and the residual page height.
		/// </summary>
		public Site(Report report)  : base(report)
		{
			// setting defaults
			_width = MaxWidth.Instance;
			_height = MaxHeight.Instance;
		}

		#endregion Construction

		#region Properties

		public Background Background
		{
            get
            {
                // The setter accepts null, so a later get creates a fresh empty Background.
                // Paddings and Margins behave the same way, while the Borders setter rejects null.
                if (_background == null)
                {
                    _background = new Background();
                }

                return _background;
            }

			set {
                _background = value;
            }
		}

		public Borders Borders
		{
			get {
				if (_borders == null)
				{
					_borders = new Borders();
				}

				return _borders;
			}

			set {
				if (value == null) {
					throw new ArgumentNullException();
				}
				_borders = value;
			}
		}

		internal Borders BordersResolved
		{
			// Returns the shared static DefaultBorders when none were set, so reading never
			// allocates. Changing that instance would affect every site without its own borders.
			get {
				if (_borders == null) {
					return DefaultBorders;
				}

				return _borders;
			}
		}

		public Height Height
		{
			get {
				return _height;
			}

			set {
				if (value == null) {
					throw new ArgumentNullException();
				}
				_height = value;
			}
		}

		public Paddings Paddings
		{
			get {
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}

			set {
				_paddings = value;
			}
		}

		public object Parent
        {
            get
            {
                // Stays null until InitializeParent is called.
                return parent;
            }
        }
        
        public Margins Margins {
			get {
				if (_margins == null)
				{
					_margins = new Margins();
				};
				return _margins;  
			}

			set {
				_margins = value;
			}
		}

		public Margins MarginsResolved {
			get {
				if (_margins == null) {
					return DefaultMargins;
				}

				return _margins;
			}
		}

		public Width Width
		{
			get {
				return _width;
			}

			set {
				if (value == null) {
					throw new ArgumentNullException();
				}
				_width = value;
			}
		}

		#endregion Properties

        #region IBlock Members

        public void InitializeParent(object parent)
        {
            // Rejects null but may be called again to replace an earlier parent.
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            this.parent = parent;
        }

        #endregion

        #region Bounding

		public override Bounds GetBounds(
			Composition composition, IGraphics graphics)
		{
			float width = 0;
			float height = 0;
			float size = _margins != null ? _margins.Left + _margins.Right : 0;

			switch (_width.Type) {
				case WidthType.Fixed: {
					width = ((FixedWidth)_width).Value;
					height = width;
					break;
				}

				case WidthType.Relative: {
					RelativeWidth w = (RelativeWidth)_width;
					height = composition.Scene.Width - size;
					height *= w.Value / 100;

					if (w.Constraint != null) {
						width = w.Constraint.Apply(width);
						height = w.Constraint.Apply(height);
					}
					break;
				}

				case WidthType.Max:
				case WidthType.Auto: { 
					height = composition.Scene.Width - size;
					break;
				}
			}

			return new Bounds(
				width + size, height + size);
		}

		#endregion Bounding

		#region Measurement

		public override MeasureResult Measure(
			Composition composition, IGraphics graphics,
			MeasureMode mode)
		{
			// Within this method Layout is reached only from Create, so fragment has been assigned
			// before Layout uses it.
			Composition fragment = null;

			float width = 0;
			// Fixed width ignores margins. Relative, Max and Auto start from the scene width less
			// the left and right margins, e.g. scene 600 with margins 10 and 10 gives 580 for Max.
			switch (_width.Type) {
				case WidthType.Fixed: {
					width = ((FixedWidth)_width).Value;
					break;
				}

				case WidthType.Relative: {
					RelativeWidth w = (RelativeWidth)_width;
					width = composition.Scene.Width;
					if (_margins != null) {
						width -= _margins.Left + _margins.Right;
					}
					width *= w.Value / 100;

					if (w.Constraint != null) {
						width = w.Constraint.Apply(width);
					}
					break;
				}

				case WidthType.Max:
				case WidthType.Auto: { 
					width = composition.Scene.Width;
					if (_margins != null) {
						width -= _margins.Left + _margins.Right;
					}
					break;
				}
			}

			// we make sure that the width value is
			// non-negative
			if (width < 0) {
				width = 0.0f;
			}

			// height calculation is moved to the beginning of this step
			// due to annotation screen related issues
			float height = 65535f;
			switch (_height.Type) {
				case HeightType.Fixed: {
					height = ((FixedHeight)_height).Value;
					break;
				}

				case HeightType.Relative: {
					RelativeHeight h = (RelativeHeight)_height;
					// Relative height is a share of the height left on the page, not of the whole
					// page.
					height = composition.ResidualHeight;
					if (_margins != null) {
						height -= _margins.Top + _margins.Bottom;
					}
					height *= h.Value / 100;

					if (h.Constraint != null) {
						height = h.Constraint.Apply(height);
					}
					break;
				}

				case HeightType.Max: {
					height = composition.ResidualHeight;
					if (_margins != null) {
						height -= _margins.Top + _margins.Bottom;
					}
					break;
				}

				case HeightType.Auto: { 
					// measure master flush can be executed only on the annotation
					// screen
					if (mode != MeasureMode.MasterFlush) {
						height = composition.ResidualHeight;
						if (_margins != null) {
							height -= _margins.Top + _margins.Bottom;
						}
					}
					break;
				}
			}

			// we make sure that the height value is
			// non-negative
			if (height < 0) {
				height = 0.0f;
			}

			// Runs state transitions until a state returns; the only results are BreakBefore and
			// Ok.
			for (;;) {
				switch (_state) {
					case MeasureState.Start: {
						// Start and FreshBreak differ only in the _freshBreak flag. Default mode
						// checks the fit first, Master and MasterBreak end without a fragment when
						// no height is left, and MasterFlush creates at once.
						_freshBreak = false;
						switch (mode) {
							case MeasureMode.Default: {
								_state = MeasureState.CheckOffset;
								break;
							}

							case MeasureMode.Master:
							case MeasureMode.MasterBreak: {
								if (composition.ResidualHeight > 0) {
									_state = MeasureState.Create;
								}
								else {
									_state = MeasureState.End;
								}
								break;
							}

							// MasterFlush creates the area at once, without checking the height
							// left on the page.
							case MeasureMode.MasterFlush: {
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					case MeasureState.FreshBreak: {
						_freshBreak = true;
						switch (mode) {
							case MeasureMode.Default: {
								_state = MeasureState.CheckOffset;
								break;
							}

							case MeasureMode.Master:
							case MeasureMode.MasterBreak: {
								if (composition.ResidualHeight > 0) {
									_state = MeasureState.Create;
								}
								else {
									_state = MeasureState.End;
								}
								break;
							}

							case MeasureMode.MasterFlush: {
								_state = MeasureState.Create;
								break;
							}
						}
						break;
					}

					case MeasureState.CheckOffset: {
						// we calculate the area height, including margins
						float areaHeight = height;
						if (_margins != null) {
							areaHeight += _margins.Top + _margins.Bottom;
						}

						if (composition.ResidualHeight < areaHeight) {
							_state = MeasureState.FreshBreak;
							return MeasureResult.BreakBefore;
						}
						else {
							_state = MeasureState.Create;

							// in this case break should go further and create the area
							// without returning anything.
						}
						break;
					}

					case MeasureState.Create: {
						// The fragment starts at the scene's top-left corner. It takes the fields
						// directly, so unset styling passes null rather than the lazily created
						// defaults.
						fragment = new Composition();
                        fragment.Parent = composition;
						fragment.Left = composition.Scene.Left;
						fragment.Top = composition.Scene.Top;
						fragment.Width = width;
						fragment.Height = height;
						fragment.Borders = _borders;
						fragment.Margins = _margins;
						fragment.Paddings = _paddings;
						fragment.Background = _background;

						// Without a panel the fragment goes below the content already laid out
						// (ActiveHeight), shifted by the margins. Inside a panel its position and
						// rotation come from the attached Left, Top and Angle values, each
						// defaulting to 0, and the margins are not applied.
						if (_panel == null) {
							if (_margins != null) {
								fragment.Left += _margins.Left;
								fragment.Top += composition.ActiveHeight + _margins.Top;
							}
							else {
								fragment.Top += composition.ActiveHeight;
							}
						}
						else {
							PropertyCollection attr = _panel.AttachedProperties[this];
							fragment.Left += attr.GetValue("Left", 0f);
							fragment.Top += attr.GetValue("Top", 0f);
							fragment.RotationAngle = attr.GetValue("Angle", 0f);
						}

						fragment.ResetScene();
						_state = MeasureState.Layout;
						break;
					}

					case MeasureState.Layout: {
						// Each child is measured once into the fragment in MasterFlush mode. Their
						// results are not checked, so a child asking for a break does not stop the
						// site.
						foreach (Element element in _content)
						{
							// step 0: layout on the fragment rectangle
							element.Measure(fragment, graphics,
								MeasureMode.MasterFlush);
						}

						// step 5: flush
						composition.Content.Add(fragment);
						// Only flow-placed sites push later content down, by height plus vertical
						// margins, e.g. 100 plus 5 and 5 adds 110. Panel-placed sites leave
						// ActiveHeight unchanged.
						if (_panel == null) {
							composition.ActiveHeight += height;
							if (_margins != null) {
								composition.ActiveHeight += _margins.Top + _margins.Bottom;
							}
						}
						_state = MeasureState.End;
						break;
					}

					case MeasureState.Flush: {
						// this state can be used as no fragment margins are used neither during
						// Measure procedure - therefore this should've been obsolete already
						break;
					}

					// While _state stays End, further calls add nothing and return Ok.
					case MeasureState.End: {
						return MeasureResult.Ok;
					}
				}
			}
		}

		#endregion Measurement

		#region Visitation

		public override void Process(Visitor visitor)
		{
			// The visitor sees Process for the site, then each child in order, then Exit.
			visitor.Process(this);

			foreach (Element element in _content) {
				element.Process(visitor);
			}

			visitor.Exit(this);
		}

		#endregion Visitation

		#region Properties

		public override ElementType Type
		{
			get {
				return ElementType.Site;
			}
		}
        #endregion Properties

        #region Implementation
        private Width _width;
        private Height _height;
        private Borders _borders;
        private Margins _margins;
        private Paddings _paddings;
        private Background _background;
        private object parent;

        /// <summary>
        /// These shared instances back MarginsResolved and BordersResolved for every site that has
        /// no value of its own.
        /// </summary>
        private static Margins DefaultMargins = new Margins();
		private static Borders DefaultBorders = new Borders();
		#endregion Implementation
	}
}
