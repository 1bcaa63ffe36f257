namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Embedded Windows WAVE Audio File Data
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_EmbeddedWAVAudioFile
	{
		/// <summary>
		/// Name starts as an empty string rather than null.
		/// </summary>
		public CT_EmbeddedWAVAudioFile()
		{
			Name = "";
		}

		#region Public Properties
		/// <summary>
		/// Built In Sound Type
		/// </summary>
		/// <value>
		/// ST_Boolean
		/// </value>
		public bool? BuiltIn { get; set; }

		/// <summary>
		/// Embedded Sound Data
		/// </summary>
		/// <value>
		/// ST_RelationshipId
		/// </value>
		public string Embed { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		/// <value>
		/// ST_Macroname
		/// </value>
		public string Name { get; set; }
		#endregion // Public Properties

		//There is a bug in the "MS Office v15" version of the ECMA documentation where they omit the default value for this element.  The default element (like other CT_EmbeddedWAVAudioFile properties) should be false.
		public static bool DefaultBuiltIn = false;
	}
}
