/*
 * Wraps a single ST_PositiveFixedPercentage in a settable Value property.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_PositiveFixedPercentage
	{
		#region Public Properties

		public ST_PositiveFixedPercentage Value { get; set; }

		#endregion //Public Properties
	}
}
