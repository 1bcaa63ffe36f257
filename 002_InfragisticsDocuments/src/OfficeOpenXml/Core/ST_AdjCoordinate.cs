/*
 * Holds an adjustable drawing coordinate that is either a parsed ST_Coordinate or, failing that,
 * the raw text kept as a geometry guide name. Each constructor sets exactly one of the two
 * nullable fields, and the static ToString reads them back with the coordinate checked first.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// ST_AdjCoordinate
	/// </summary>
	internal struct ST_AdjCoordinate
	{
		#region Constructors

		internal ST_AdjCoordinate( string guideName )
		{
			_value1 = null;
			_value2 = new ST_GeomGuideName( guideName );
		}

		internal ST_AdjCoordinate( ST_Coordinate coordinate )
		{
			_value1 = coordinate;
			_value2 = null;
		}

		#endregion Constructors

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Never rejects input: any text that ST_Coordinate.TryParse refuses, including an empty
		/// string, is stored as a guide name.
		/// </summary>
		internal static ST_AdjCoordinate Parse( string value )
		{
			ST_Coordinate? coordinate = ST_Coordinate.TryParse( value );
			if ( coordinate != null )
				return new ST_AdjCoordinate( coordinate.Value );
			return new ST_AdjCoordinate( value );
		}

		/// <summary>
		/// Returns the <see cref="ST_AdjCoordinate"/> instance's value formatted as a string.
		/// </summary>
		/// <returns>The instance's value formatted as a string.</returns>
		internal static string ToString(ST_AdjCoordinate instance)
		{
			if( instance.Coordinate != null)
				return instance.Coordinate.Value.ToString();
			if( instance.GuideName != null )
				return instance.GuideName.Value.ToString();
			// Reached only for a default instance, where neither constructor ran.
			return string.Empty;
		}		
		#endregion //Internal Methods

		#endregion //Methods

		#region Properties

		#region Internal Properties

		internal ST_GeomGuideName? GuideName { get { return _value2; } }
		internal ST_Coordinate? Coordinate { get { return _value1; } }

		#endregion //Internal Properties

		#endregion //Properties

		#region Fields

		private readonly ST_Coordinate? _value1;
		private readonly ST_GeomGuideName? _value2;

		#endregion //Fields
	}
}
