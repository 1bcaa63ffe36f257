using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// Specifies a set of modifications to a connector. This set consists of the properties which can be used to modify a connection.
	/// </summary>
	/// <remarks>
	/// Documentation from ECMA02-4ed-1\DrawingML\Shapes
	/// </remarks>
	internal class CT_NonVisualConnectorProperties
	{
		#region Public Properties
		/// <summary>
		/// Connector Shape Locking
		/// </summary>
		public CT_ConnectorLocking CxnSpLocks { get; set; }

		/// <summary>
		/// Connection Ending Location
		/// </summary>
		public CT_Connection EndCxn { get; set; }

		/// <summary>
		/// Starting Connection Location
		/// </summary>
		public CT_Connection StCxn { get; set; }
		#endregion // Public Properties
	}
}
