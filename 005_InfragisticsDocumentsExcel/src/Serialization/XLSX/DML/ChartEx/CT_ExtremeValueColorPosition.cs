using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_ExtremeValueColorPosition class defined by the ChartEx schema
	/// </summary>
	/// <remarks>
	/// <p class="body">An notion of extreme value as color position.</p>
	/// </remarks>
	internal class CT_ExtremeValueColorPosition
	{
		#region Methods
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			// The class holds no data, so any instance means only that the extreme-value option
			// was chosen.
			Type type = this.GetType();
			return (type != null)
				? type.Name
				: base.ToString();
		}
		#endregion Methods
	}
}
