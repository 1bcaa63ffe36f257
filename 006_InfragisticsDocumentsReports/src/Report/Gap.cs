/*
 * Measures a vertical gap for flowing report layout. It works out a height from the configured
 * Height and the composition's remaining space, then adds an empty placeholder Area of that
 * height. It also advances the composition's ActiveHeight so that later elements start below the
 * gap. The inherited _state field carries the measure step between calls, so once it reaches End,
 * further Measure calls add nothing.
 */
namespace Infragistics.Documents.Reports.Report {
    
    using System;
	using Infragistics.Documents.Reports.Graphics;
	using Infragistics.Documents.Reports.Report.Projection;
	
	
	
    
    internal class Gap : Element, IGap {
		
		private Height _height;
    
        public Gap(Report report) : base(report) { 
            // The default MaxHeight makes a new gap take all of the composition's remaining height
            // when it is measured.
            _height = MaxHeight.Instance;
		}
	
		public Height Height { 
            get {
                return _height;
            }
            set {
                // Measure casts and reads _height on every call, so a null value is refused here
                // rather than failing later during layout.
                if (value == null) {
                    throw new ArgumentNullException();
                }
                _height = value;
            }
        }
 
		public override MeasureResult Measure(Composition composition, IGraphics graphics, MeasureMode mode) {
			Area composite = null;
			// This fallback is kept only when no case assigns a height: an Auto gap measured in
			// MasterFlush mode, or a height type not listed below.
			float height = 65535.0f;
			switch (_height.Type) {
				case HeightType.Fixed:
					height = ((FixedHeight)_height).Value;
					break;
				case HeightType.Relative:
					RelativeHeight relativeHeight = (RelativeHeight)_height;
					// The Value is a percentage of the remaining height, e.g. ResidualHeight 500
					// and Value 20 give 500 * 20 / 100 = 100, which the optional constraint may
					// then adjust.
					height = composition.ResidualHeight * relativeHeight.Value / 100.0f;
					if (relativeHeight.Constraint != null) {
						height = relativeHeight.Constraint.Apply(height);
					}
					break;
				case HeightType.Max:
					height = composition.ResidualHeight;
					break;
				case HeightType.Auto:
					if (mode != MeasureMode.MasterFlush) {
						height = composition.ResidualHeight;
					}
					break;
			}
			// A negative remaining height or constraint result collapses the gap to zero, so it
			// never moves ActiveHeight backwards.
			if (height < 0.0f) {
				height = 0.0f;
			}
			// Steps run Start, Create, Layout, End within one call, and the loop only returns at
			// End.
			while (true) {
				switch (_state) {
					case MeasureState.Start:
						_freshBreak = false;
						switch (mode) {
							case MeasureMode.Normal:
								_state = MeasureState.Create;
								break;
							case MeasureMode.Flush:
								// In Flush mode, a composition with no space left skips creating
								// the area entirely.
								if (composition.ResidualHeight > 0.0f) {
									_state = MeasureState.Create;
								}
								else {
									_state = MeasureState.End;
								}
								break;
							case MeasureMode.MasterFlush:
								_state = MeasureState.Create;
								break;
						}
						break;
					case MeasureState.Create:
						composite = new Area();
						composite.Parent = composition;
						// The placeholder spans the full scene width and is placed at the current
						// fill level, directly below the content already laid out.
						composite.Fake = true;
						composite.Left = composition.Scene.Left;
						composite.Top = composition.Scene.Top + composition.ActiveHeight;
						composite.Width = composition.Scene.Width;
						composite.Height = height;
						composite.ResetScene();
						_state = MeasureState.Layout;
						break;
					case MeasureState.Layout:
						composition.Content.Add(composite);
						composition.ActiveHeight += height;
						_state = MeasureState.End;
						break;
					case MeasureState.End:
						return MeasureResult.Ok;
				}
			}
		}

		/// <summary>
		/// A gap has no children, so the visitor's Process is followed immediately by Exit.
		/// </summary>
		public override void Process(Visitor visitor) {
			visitor.Process(this);
			visitor.Exit(this);
		}

		public override ElementType Type {
			get {
				return ElementType.Gap;
			}
		}
	}
}
