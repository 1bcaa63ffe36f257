/*
 * A width given as an absolute value, fixed at construction; zero is allowed, a negative value
 * throws, and Type reports WidthType.Fixed to the layout code.
 */
using System;
namespace Infragistics.Documents.Reports.Report {

	public class FixedWidth : Width {

		#region Constructor

		public

		FixedWidth (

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

		#region WidthType

		internal override WidthType Type

		{
			get	{

				return WidthType.Fixed;
			}
		}

		#endregion // WidthType
	}
}
