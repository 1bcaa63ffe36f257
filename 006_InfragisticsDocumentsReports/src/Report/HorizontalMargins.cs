/*
 * Holds non-negative left and right margins. Every constructor and setter rejects values below
 * zero, so both fields stay in the range [0, ∞); the parameterless constructor leaves both at 0.
 */
namespace Infragistics.Documents.Reports.Report {
	
	using System;
	
	
	
	public class HorizontalMargins {
		private float _left;
		private float _right;

		public HorizontalMargins() {}

		public HorizontalMargins(float value) {
			if (value < 0.0f) {
				throw new ArgumentOutOfRangeException("value", "[0.0, ...]");
			}
			_left = value;
			_right = value;
		}

		public HorizontalMargins(float left, float right) {
			if (left < 0.0f) {
				throw new ArgumentOutOfRangeException("left", "[0.0, ...]");
			}
			if (right < 0.0f) {
				throw new ArgumentOutOfRangeException("right", "[0.0, ...]");
			}
			_left = left;
			_right = right;
		}
	
		/// <summary>
		/// All is write-only and sets both sides at once, e.g. All = 10 gives Left = Right = 10.
		/// </summary>
		public float All {
			set {
				if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_left = value;
				_right = value;
			}
		}
		
		public float Left {
			get {
				return _left;
			}
			set {
                if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_left = value;
			}
		}
		
		public float Right {
			get {
				return _right;
			}
			set {
				if (value < 0.0f) {
					throw new ArgumentOutOfRangeException(null, "[0.0, ...]");
				}
				_right = value;
			}
		}
	}
}
