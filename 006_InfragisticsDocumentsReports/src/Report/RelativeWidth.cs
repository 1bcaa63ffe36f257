/*
 * A width given as a percentage of the scene width less the margins, with an optional Constraint
 * built from min and max. Image divides Value by 100, so 25 means a quarter; values above 100 are
 * accepted.
 */
using System;
namespace Infragistics.Documents.Reports.Report {

	public class RelativeWidth : Width {

		private float _value;
		private Constraint _constraint;

		#region Constructor

		public

		RelativeWidth (

			float			value
		)

		{
			if (value < 0f)
			{
				throw new ArgumentOutOfRangeException ("value", "[0.0, ...]");
			}

			_value = value;
		}

		public

		RelativeWidth (

			float			value,
			float			min,
			float			max
		)

		{
			if (value < 0f)
			{
				throw new ArgumentOutOfRangeException ("value", "[0.0, ...]");
			}

			_value = value;
			// The Constraint exists only when bounds are given; the one-argument form leaves it
			// null, and Image then skips clamping.
			_constraint = new Constraint (min, max);
		}

		#endregion // Constructor

		#region WidthType

		internal override WidthType Type
		{
			get	{

				return WidthType.Relative;
			}
		}

		#endregion // WidthType

		#region Constraint

		public Constraint Constraint

		{
			get	{
		
				return _constraint;
			}
			set	{
		
				// Setting null removes the clamp.
				_constraint = value;
			}
		}

		#endregion // Constraint

		#region Value

		public float Value

		{
			get	{
		
				return _value;
			}
			set	{

				if (value < 0f)
				{
					throw new ArgumentOutOfRangeException (null, "[0.0, ...]");
				}

				_value = value;
			}
		}

		#endregion // Value
	}
}
