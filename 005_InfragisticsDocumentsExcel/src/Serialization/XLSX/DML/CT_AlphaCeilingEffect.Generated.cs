namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Alpha Ceiling Effect
	/// </summary>
	internal class CT_AlphaCeilingEffect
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
