/*
 * Stores a dashboard rectangle as four doubles (X, Y, Width, Height), which can be copied, cloned,
 * or written to and read from JSON under the same four keys.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;









namespace Infragistics.ReportPlus.DashboardModel
{
	public class DashboardRectangle : IDashboardModelObject, IJSONSerializable
	{
		public double X { get; set; }

		public double Y { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		/// <summary>
		/// A new rectangle is zero-sized at the origin.
		/// </summary>
		public DashboardRectangle()
		{
			this.X = this.Y = this.Width = this.Height = 0.0;
		}

		public DashboardRectangle(DashboardRectangle other)
		{
			this.X = other.X;
			this.Y = other.Y;
			this.Width = other.Width;
			this.Height = other.Height;
		}

		/// <summary>
		/// Each coordinate falls back to 0.0 when its key is missing, so a partial or empty object
		/// still gives a usable rectangle.
		/// </summary>
		public DashboardRectangle(IReadOnlyDictionary<string, object> json)
		{
			this.X = JsonUtility.LoadDouble(json, "X", 0.0);
			this.Y = JsonUtility.LoadDouble(json, "Y", 0.0);
			this.Width = JsonUtility.LoadDouble(json, "Width", 0.0);
			this.Height = JsonUtility.LoadDouble(json, "Height", 0.0);
		}

		public virtual object Clone()
		{
			return new DashboardRectangle(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonUtility.SaveDouble(json, "X", this.X);
			JsonUtility.SaveDouble(json, "Y", this.Y);
			JsonUtility.SaveDouble(json, "Width", this.Width);
			JsonUtility.SaveDouble(json, "Height", this.Height);

			return json;
		}

		public static DashboardRectangle FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new DashboardRectangle(json);
		}
	}
}
