/*
 * Holds a parsed chartex chart-data element: a list of data entries, an optional external data
 * reference and extension entries. A reader fills it one child at a time through SetProperty,
 * keyed by element property id.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	internal class CT_ChartData : ISupportSetProperty
	{
		public CT_ExternalDataEx ExternalData { get; set; }

		public List<CT_Data> Data { get; private set; }

		/// <summary>
		/// SetProperty never fills this map, so other code must assign it.
		/// </summary>
		public Dictionary<Infragistics.Documents.Excel.Charts.Series, CT_Data> DataBySeries { get; set; }

		public List<CT_Extension> ExtLst { get; private set; }

		public CT_ChartData()
		{
			this.ExtLst = new List<CT_Extension>();
			this.Data = new List<CT_Data>();
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
			case ElementPropertyIds.CT_Data:
				// Each call appends, so repeated data children build up in reading order. A value
				// of another type is added as null because of the as cast.
				this.Data.Add(value as CT_Data);
				return;
			case ElementPropertyIds.ExtList:
				this.ExtLst.Add(value as CT_Extension);
				return;
			case ElementPropertyIds.CT_ExternalData:
				this.ExternalData = (value as CT_ExternalDataEx);
				return;
			default:
				return;
			}
		}

		public override string ToString()
		{
			System.Type type = base.GetType();
			if (type != null)
			{
				return type.Name;
			}
			return base.ToString();
		}
	}
}
