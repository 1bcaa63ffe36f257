/*
 * Holds non-negative top and bottom margins. Every constructor and setter rejects values below
 * zero, so both fields stay in the range [0, ∞); the parameterless constructor leaves both at 0.
 */
namespace Infragistics.Documents.Reports.Report {
	
	using System;
	
	
	
	public class VerticalMargins {
		private float _top;
		private float _bottom;

		public VerticalMargins() {}

		public VerticalMargins(float value) {
			if (value < 0.0f) {
				throw new ArgumentOutOfRangeException("value", "[0.0, ...]");
			}
			_top = value;
			_bottom = value;
		}

		public VerticalMargins(float top, float bottom) {
			if (top < 0.0f) {
				throw new ArgumentOutOfRangeException("top", "[0.0, ...]");
			}
			if (bottom < 0.0f) {
				throw new ArgumentOutOfRangeException("bottom", "[0.0, ...]");
			}
			_top = top;
			_bottom = bottom;
		}
	
		/// <summary>
		/// All is write-only and sets both sides at once, e.g. All = 5 gives Top = Bottom = 5.
		/// </summary>
		public float All {
			set {
				if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_top = value;
				_bottom = value;
			}
		}
		
		public float Bottom {
			get {
				return _bottom;
			}
			set {
                if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_bottom = value;
			}
		}
		
		public float Top {
			get {
				return _top;
			}
			set {
				if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_top = value;
			}
		}
	}
}
