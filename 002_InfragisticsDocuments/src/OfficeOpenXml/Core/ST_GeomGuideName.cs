namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Defines the name of a geometry guide.
	/// </summary>
	internal struct ST_GeomGuideName
	{
		#region Constructors

		/// <summary>
		/// The name is stored as given, with no check; null and empty strings are kept.
		/// </summary>
		public ST_GeomGuideName( string value )
		{
			Value = value;
		}

		#endregion //Constructors

		#region Fields

		public readonly string Value;

		#endregion //Fields
	}
}
