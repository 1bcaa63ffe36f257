namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	#region Using directives


	#endregion // Using directives

	/// <summary>
	/// Implements the 2015 (2015_10_21) chartEx Drawing MarkupLanguage namespace declaration
	/// </summary>
	internal sealed class DrawingMLChartEx2015_10_21 : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Used for transitional conformance and also for any conformance value the switch does not
		/// name, so callers always get a non-null address.
		/// </summary>
		private const string
		NamespaceTransitional	= "http://schemas.microsoft.com/office/drawing/2015/10/21/chartex";

		/// <summary>
		/// Returned only for strict conformance; the prefix "cx2" is the same for both levels.
		/// </summary>
		private const string
		NamespaceStrict			= "http://purl.oclc.org/ooxml/drawing/2015/10/21/chartex";

		/// <summary>
		/// The associated namespace prefix for the Transitional conformance class
		/// </summary>
		internal const string
		_NamespacePrefix		= "cx2";

		/// <summary>
		/// The associated namespace declaration based on Transitional conformance class
		/// </summary>
		internal const string
		Namespace				=  NamespaceTransitional;

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Private so callers go through the shared Instance field instead of creating their own.
		/// </summary>
		private DrawingMLChartEx2015_10_21( ) { }

		#endregion // Constructor

		#region Base Class Overrides

		/// <summary>
		/// Gets the Chartex 2015 XmlNamespace instance declaration based on the corresponding <see cref="ST_ConformanceClass"/> value.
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
		public static readonly DrawingMLChartEx2015_10_21 Instance = new DrawingMLChartEx2015_10_21();

		#endregion // Statics
	}
}
