/*
 * Two clamping helpers that follow the same rule: Fit and Apply cap a value at Max and then raise
 * it to Min. Both default to a 0 to 0 range when built without arguments.
 */
using Infragistics.Documents.Reports.Report.Projection;

namespace Infragistics.Documents.Reports.Report
{
	internal class Bounds
	{
		private float _min;
		private float _max;

		public Bounds()
		{ }

		public Bounds(float min, float max)
		{
			_min = min;
			_max = max;
		}

		public float Max
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
			}
		}

		public float Min
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
			}
		}

		/// <summary>
		/// Example: with Min 10 and Max 50, 60 gives 50 and 5 gives 10. If Min 20 exceeds Max 10,
		/// 15 becomes 10 and then 20, so Min wins.
		/// </summary>
		public float Fit(float value)
		{
			if (value > _max)
				value = _max;

			if (value < _min)
				value = _min;

			return value;
		}
	}

	public class Constraint
	{
		private float _min;
		private float _max;

		public Constraint()
		{ }

		public Constraint(float min, float max)
		{
			_min = min;
			_max = max;
		}

		public float Max
		{
			get
			{
				return _max;
			}
			set
			{
				_max = value;
			}
		}

		public float Min
		{
			get
			{
				return _min;
			}
			set
			{
				_min = value;
			}
		}

		public float Apply(float value)
		{
			if (value > _max)
				value = _max;

			if (value < _min)
				value = _min;

			return value;
		}
	}
}
