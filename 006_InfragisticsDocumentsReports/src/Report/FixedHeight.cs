/*
 * A height given as an absolute value, fixed at construction; zero is allowed, a negative value
 * throws, and Type reports HeightType.Fixed to the layout code.
 */
using System;
namespace Infragistics.Documents.Reports.Report {

	public class FixedHeight : Height {

		#region Constructor

		public

		FixedHeight (

			float			value
		)

		{
			if (value < 0f)
			{
				throw new ArgumentOutOfRangeException ("value", "[0.0, ...]");
			}

			_value = value;
		}

		#endregion // Constructor

		#region Value

		private float _value;

		public float Value

		{
			get	{

				return _value;
			}
		}

		#endregion // Value

		#region HeightType

		internal override HeightType Type
		{
			get	{

				return HeightType.Fixed;
			}
		}

		#endregion // HeightType
	}
}
