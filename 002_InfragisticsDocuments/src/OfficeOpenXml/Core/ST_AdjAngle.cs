/*
 * Holds an adjustable angle as either a parsed ST_Angle or a geometry guide name, with at most one
 * of them set. Parse tries the angle form first, and ToString writes whichever value is present.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal struct ST_AdjAngle
	{
		private readonly ST_Angle? _value1;
		private readonly ST_GeomGuideName? _value2;

		internal ST_AdjAngle( string guideName )
		{
			_value1 = null;
			_value2 = new ST_GeomGuideName( guideName );
		}

		internal ST_AdjAngle( ST_Angle angle )
		{
			_value1 = angle;
			_value2 = null;
		}

		internal ST_GeomGuideName? GuideName
		{
			get { return _value2; }
		}

		internal ST_Angle? Angle
		{
			get { return _value1; }
		}

		internal static ST_AdjAngle Parse( string value )
		{
			// Any text that ST_Angle.TryParse rejects is kept as a guide name rather than reported
			// as an error.
			var result = ST_Angle.TryParse( value );
			return result.HasValue
				? new ST_AdjAngle( result.Value )
				: new ST_AdjAngle( value );
		}

		internal static string ToString( ST_AdjAngle instance )
		{
			if ( instance.Angle.HasValue )
				return instance.Angle.Value.ToString();

			if ( instance.GuideName.HasValue )
				return instance.GuideName.Value.ToString();

			// A default-constructed instance has neither value set, so it writes as an empty
			// string.
			return string.Empty;
		}
	}
}
