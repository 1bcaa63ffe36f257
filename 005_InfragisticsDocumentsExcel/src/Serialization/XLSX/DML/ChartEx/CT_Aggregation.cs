/*
 * Empty chart-ex element type whose only behavior reports its runtime type name.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_Aggregation
	{
		public override string ToString()
		{
			Type type = this.GetType();        
			return type != null ? type.Name : base.ToString();
		}
	}
}
