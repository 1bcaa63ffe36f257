using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Non-Visual Connection Shape Properties
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_ConnectorNonVisual : CT_NonVisualBase
	{
		#region Public Properties
		/// <summary>
		/// Specifies a set of modifications to a connector. This set consists of the properties which can be used to modify a connection.
		/// </summary>
		public CT_NonVisualConnectorProperties CNvCxnSpPr { get; set; }

		#endregion // Public Properties
	}
}
