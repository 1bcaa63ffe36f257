/*
 * Wraps a single ST_PositiveFixedAngle in a settable Value property.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PositiveFixedAngle
	{
		#region Public Properties

		public ST_PositiveFixedAngle Value { get; set; }

		#endregion //Public Properties
	}
}
