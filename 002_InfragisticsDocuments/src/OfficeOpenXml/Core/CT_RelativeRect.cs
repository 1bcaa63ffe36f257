/*
 * Four ST_Percentage edge values, B, L, R and T, plus an emptiness check.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_RelativeRect
	{
		#region Public Properties

		public ST_Percentage B { get; set; }

		public ST_Percentage L { get; set; }

		public ST_Percentage R { get; set; }

		public ST_Percentage T { get; set; }

		/// <summary>
		/// True only when all four compare equal to 0.0; any one nonzero value makes it false.
		/// </summary>
		public bool IsEmpty
		{
			get { return this.B == 0.0 && this.L == 0.0 && this.R == 0.0 && this.T == 0.0; }
		}
		#endregion // Public Properties
	}
}
