namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
	#region Using directives


	#endregion // Using directives

	/// <summary>
	/// Implements the 2015 (2015_9_8) chartEx Drawing MarkupLanguage namespace declaration
	/// </summary>
	internal sealed class DrawingMLChartEx2015_9_8 : XmlNamespaceDefinitionBase
	{
		#region Constants

		/// <summary>
		/// Used when the document declares transitional conformance, and also as the fallback for
		/// any conformance value the switch does not name.
		/// </summary>
		private const string
		NamespaceTransitional	= "http://schemas.microsoft.com/office/drawing/2015/9/8/chartex";

		/// <summary>
		/// Returned only for strict conformance; the prefix stays the same, so only the namespace
		/// address changes between the two levels.
		/// </summary>
		private const string
		NamespaceStrict			= "http://purl.oclc.org/ooxml/drawing/2015/9/8/chartex";

		/// <summary>
		/// The associated namespace prefix for the Transitional conformance class
		/// </summary>
		internal const string
		_NamespacePrefix		= "cx1";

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
		private DrawingMLChartEx2015_9_8( ) { }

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

				// Any conformance value other than strict or transitional is treated as
				// transitional rather than rejected.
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
		public static readonly DrawingMLChartEx2015_9_8 Instance = new DrawingMLChartEx2015_9_8();
		#endregion // Statics
	}
}
