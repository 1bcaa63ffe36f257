using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// Represents a post-transformation of data based on linear regression algorithm.
	/// </summary>
	public class LinearRegressionTransformation : PostTransformation, IDashboardModelObject, IJSONSerializable
	{
		/// <summary>
		/// The default is 0 both for new instances and when the JSON key is missing. No range check
		/// is made, so negative values pass through unchanged.
		/// </summary>
		public int PeriodsToForecast { get; set; }

		public bool IncludeBounds { get; set; }

		public bool DisplayR2 { get; set; }

		/// <summary>
		/// Initializes a new instance of the LinearRegressionTransformation class.
		/// </summary>
		public LinearRegressionTransformation()
		{
			this.PeriodsToForecast = 0;
		}

		/// <summary>
		/// Initializes a new instance of the LinearRegressionTransformation class, based on another one.
		/// </summary>
		/// <param name="other">Another LinearRegressionTransformation.</param>
		public LinearRegressionTransformation(LinearRegressionTransformation other)
			: base(other)
		{
			this.PeriodsToForecast = other.PeriodsToForecast;
			this.IncludeBounds = other.IncludeBounds;
			this.DisplayR2 = other.DisplayR2;
		}

		public LinearRegressionTransformation(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
			this.PeriodsToForecast = JsonUtility.LoadInt(json, "PeriodsToForecast", 0);
			this.IncludeBounds = JsonUtility.LoadBool(json, "IncludeBounds");
			this.DisplayR2 = JsonUtility.LoadBool(json, "DisplayR2");
		}

		/// <summary>
		/// Creates a copy of the transformation.
		/// </summary>
		/// <returns>Copy of the transformation.</returns>
		public virtual object Clone()
		{
			return new LinearRegressionTransformation(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			// Always written, even when 0, so a reload reproduces the exact value rather than
			// depending on the default.
			JsonUtility.SaveInt(json, "PeriodsToForecast", this.PeriodsToForecast);
			JsonUtility.SaveBool(json, "IncludeBounds", this.IncludeBounds);
			JsonUtility.SaveBool(json, "DisplayR2", this.DisplayR2);
			return json;
		}
	}
}
