/*
 * Stores a rectangular sheet range as a location and a length on each of two axes. It supports
 * copying, JSON round-tripping and axis swapping.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class ExcelRange : IDashboardModelObject, IJSONSerializable
	{

		#region Constructors

		public ExcelRange()
		{ }

		public ExcelRange(ExcelRange other)
		{
			this.LocationX = other.LocationX;
			this.LengthX = other.LengthX;
			this.LocationY = other.LocationY;
			this.LengthY = other.LengthY;
		}

		public ExcelRange(IReadOnlyDictionary<string, object> json)
		{
			// These literal keys must stay equal to the ones written by ToJson, or reloaded ranges
			// lose their values.
			this.LocationX = JsonUtility.LoadInt(json, "LocationX");
			this.LengthX = JsonUtility.LoadInt(json, "LengthX");
			this.LocationY = JsonUtility.LoadInt(json, "LocationY");
			this.LengthY = JsonUtility.LoadInt(json, "LengthY");
		}

		public virtual object Clone()
		{
			return new ExcelRange(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveInt(result,"LocationX", LocationX);
			JsonUtility.SaveInt(result,"LengthX", LengthX);
			JsonUtility.SaveInt(result,"LocationY", LocationY);
			JsonUtility.SaveInt(result,"LengthY", LengthY);
			return result;
		}

		public static ExcelRange FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new ExcelRange(json);
		}

		/// <summary>
		/// Returns a new range with the two axes exchanged and leaves this one unchanged. For
		/// example, LocationX 2, LengthX 5, LocationY 10, LengthY 1 becomes LocationX 10, LengthX
		/// 1, LocationY 2, LengthY 5.
		/// </summary>
		public ExcelRange Swap()
		{
			return new ExcelRange
			{
				LocationX = this.LocationY,
				LocationY = this.LocationX,
				LengthX = this.LengthY,
				LengthY = this.LengthX
			};
		}
		#endregion
		#region Properties

		public int LocationX { get; set; }

		public int LengthX { get; set; }

		public int LocationY { get; set; }

		public int LengthY { get; set; }
        #endregion
    }
}
