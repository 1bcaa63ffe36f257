namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
	using Infragistics.Documents.Core;

	/// <summary>
	/// 60,000th of a degree.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "The type does not represent a measurable entity.")]
[SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals", Justification = "The type does not represent a measurable entity.")]
	internal struct ST_Angle
	{
        /// <summary>
        /// One degree = 60 000 units of angle.
        /// </summary>
        public const float UnitsPerDegree = 60000; 

        /// <summary>
        /// Value of type Int.
        /// </summary>
        private readonly int _value;

        /// <summary>
        /// Constructs the type from a broader type Int.
        /// </summary>
        /// <param name="value">Value of type Int.</param>
        private ST_Angle(int value)
        {
            // Stores raw units with no range check; every integer the parser accepts is kept as
            // is.
            _value = value;
        }

		/// <summary>
		/// Overrides Object.Equals.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ST_Angle?;

			if (!other.HasValue)
				return false;
			else
				return this == other.GetValueOrDefault();
		}

        /// <summary>
        /// Overrides Object.GetHashCode.
        /// </summary>
        /// <returns>The hash code of the value.</returns>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        /// <summary>
        /// Overrides Object.ToString.
        /// </summary>
        /// <returns>The value as an invariant string.</returns>
        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts to an ST_Angle from an angle given in degrees.
        /// </summary>
        public static ST_Angle FromDegrees(float degrees)
        {
            // Zero short-circuits to 0 units. Other values are rounded half away from zero, e.g.
            // 1.5 degrees gives 90000 units, and 0.0000125 degrees gives 0.75 units, which rounds
            // to 1.
            return new ST_Angle((degrees == 0) ? 0 : (int)Infragistics.Documents.Core.Utilities.MidpointRoundingAwayFromZero(degrees * UnitsPerDegree));
        }

        /// <summary>
        /// Converts angle from degrees to DrawingML angle units.
        /// </summary>
        /// <param name="degrees">Angle in degrees.</param>
        /// <returns>Angle converted into DrawingML angle units.</returns>
        public static int DegreesToUnits(double degrees)
        {
            // Same conversion as FromDegrees but takes a double, e.g. 45 degrees gives 2700000
            // units.
            if (degrees == 0)
                return 0;

            return (int)Infragistics.Documents.Core.Utilities.MidpointRoundingAwayFromZero(degrees * UnitsPerDegree);
        }

        /// <summary>
        /// Converts from string to ST_Angle.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The parsed angle.</returns>
        public static ST_Angle Parse(string value)
        {
            ST_Angle? result = TryParse(value);

            if (result != null)
            {
                return result.GetValueOrDefault();
            }
            throw Infragistics.Documents.Core.Utilities.CreateFormatException<ST_Angle>(value);
        }

        /// <summary>
        /// Converts DrawingML angle units to angle in degrees.
        /// </summary>
        /// <param name="units">Angle in DrawingML units.</param>
        /// <returns>Angle angle converted to degrees.</returns>
        public static double ToDegrees(int units)
        {
            // Divides by the float constant, so the result is fractional degrees, e.g. 5400000
            // units gives 90 degrees.
            return units / UnitsPerDegree;
        }

        /// <summary>
        /// Converts to angle in degrees.
        /// </summary>
        public float ToDegrees()
        {
            // Narrowing to float can lose precision for large unit counts.
            return (float)ToDegrees(this._value);
        }

        /// <summary>
        /// Converts from string to Int.
        /// </summary>
        /// <param name="value">The string to convert.</param>
        /// <returns>The parsed angle, or null if the string is not an integer.</returns>
        public static ST_Angle? TryParse(string value)
        {
            Int32 result;
            // Only plain invariant integers are accepted; a decimal such as "1.5" or anything
            // outside the Int32 range returns null.
            if (!Int32.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
            {
                return null;
            }
            return new ST_Angle(result);
        }

        /// <summary>
		/// Equals method.
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Second value.</param>
        /// <returns>True if values are equal, false otherwise.</returns>
        public static bool AreEqual(ST_Angle a, ST_Angle b)
        {
            return a._value == b._value;
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Second value.</param>
        /// <returns>True if values are equal, false if values are not equal.</returns>
        public static bool operator ==(ST_Angle a, ST_Angle b)
        {
            return a._value == b._value;
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Second value.</param>
        /// <returns>True if values are not equal, false if values are equal.</returns>
        public static bool operator !=(ST_Angle a, ST_Angle b)
        {
            return !(a == b);
        }
	}
}
