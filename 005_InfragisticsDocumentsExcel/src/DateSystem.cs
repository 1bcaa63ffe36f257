namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Date System for formula date evaluation
	/// </summary>
	public enum DateSystem
	{
		/// <summary>
		/// 1900 Calendar System
		/// </summary>
		From1900 = 0,

		/// <summary>
		/// 1904 Calendar System
		/// </summary>
		From1904 = 1,

	}
}
