namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// CT_LineProperties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Common\Datatypes
	/// </remarks>
	internal class CT_LineProperties : CT_LinePropertiesBase
	{
		#region Public Properties
		/// <summary>
		/// Fill
		/// </summary>
		public IEG_LineFillProperties Fill { get; set; }
		#endregion // Public Properties
	}
}
