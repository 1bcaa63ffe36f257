namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Enumeration values representing the different horizontal alignment values applied to a cell.
	/// </summary>
	public enum HorizontalTextAlignment
	{
		/// <summary>
		/// Centered Alignment. Corresponds to a horizontal alignment value of "Centered"
		/// </summary>
		Center,

		/// <summary>
		/// Distributed Alignment. Corresponds to a horizontal alignment value of "Distributed"
		/// </summary>
		Distributed,

		/// <summary>
		/// Justified Alignment. Corresponds to a horizontal alignment value of "Justified"
		/// </summary>
		Justified,

		/// <summary>
		/// Justified Low Alignment. Corresponds to a horizontal alignment value of "JustifiedLow"
		/// </summary>
		JustifiedLow,

		/// <summary>
		/// Left Alignment. Corresponds to a horizontal alignment value of "Left"
		/// </summary>
		Left,

		/// <summary>
		/// Right Alignment. Corresponds to a horizontal alignment value of "Right"
		/// </summary>
		Right,

		/// <summary>
		/// Thai Distributed Alignment. Corresponds to a horizontal alignment value of "ThaiDistributed"
		/// </summary>
		ThaiDistributed,
	}
}
