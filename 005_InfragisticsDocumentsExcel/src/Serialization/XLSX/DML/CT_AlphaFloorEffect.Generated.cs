namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Alpha Floor Effect
	/// </summary>
	internal class CT_AlphaFloorEffect
	{
		#region Public Methods and Properties

		/// <summary>
		/// Returns the string representation of object.
		/// </summary>
		/// <returns>The class name.</returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type == null ? base.ToString() : type.Name;
		}
		#endregion // Public Methods and Properties
	}
}
