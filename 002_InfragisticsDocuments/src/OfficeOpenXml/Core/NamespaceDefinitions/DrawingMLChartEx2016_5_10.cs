namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	#region Using directives


	#endregion // Using directives

	/// <summary>
	/// Implements the 2016 (2016_5_10) Chartex Drawing MarkupLanguage namespace declaration
	/// </summary>
	internal sealed class DrawingMLChartEx2016_5_10 : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Used for transitional conformance and also as the default for any conformance value the
		/// switch does not name.
		/// </summary>
		private const string
		NamespaceTransitional	= "http://schemas.microsoft.com/office/drawing/2016/5/10/chartex";

		/// <summary>
		/// Returned only for strict conformance; the prefix "cx4" is the same for both levels.
		/// </summary>
		private const string
		NamespaceStrict			= "http://purl.oclc.org/ooxml/drawing/2016/5/10/chartex";

		/// <summary>
		/// The associated namespace prefix for the Transitional conformance class
		/// </summary>
		internal const string
		_NamespacePrefix		= "cx4";

		/// <summary>
		/// The associated namespace declaration based on Transitional conformance class
		/// </summary>
		internal const string
		Namespace				=  NamespaceTransitional;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Private so the shared Instance field is the only object of this class that exists.
		/// </summary>
		private DrawingMLChartEx2016_5_10( ) { }

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Gets the Chartex 2016 XmlNamespace instance declaration based on the corresponding <see cref="ST_ConformanceClass"/> value.
		/// </summary>
		public override string GetNamespaceUri(ST_ConformanceClass conformance)
		{
			switch (conformance)
			{
				case ST_ConformanceClass.transitional:
					return NamespaceTransitional;

				case ST_ConformanceClass.strict:
					return NamespaceStrict;

				// Unlisted conformance values fall back to the transitional address instead of
				// raising an error.
				default:
					return NamespaceTransitional;
			}
		}

		/// <summary>
		/// Gets the namespace identifying prefix.
		/// </summary>
		public override string NamespacePrefix
		{
			get
			{ return _NamespacePrefix; }
		}

		#endregion // Base Class Overrides

		#region Statics

		/// <summary>
		/// Gives access to an instance of this class
		/// </summary>
		public static readonly DrawingMLChartEx2016_5_10 Instance = new DrawingMLChartEx2016_5_10();

		#endregion // Statics
	}
}
