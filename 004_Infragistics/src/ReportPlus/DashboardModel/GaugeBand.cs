/*
 * Turns the band data held in BandBase (kind, color, value and shape) into a concrete gauge band
 * that can be cloned. Every constructor just hands its argument to BandBase, and ToJson writes
 * those fields back out.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;

namespace Infragistics.ReportPlus.DashboardModel
{
	/// <summary>
	/// A value band of a gauge.
	/// </summary>
	public class GaugeBand : BandBase, IDashboardModelObject, IJSONSerializable
	{
		public GaugeBand()
			: base()
		{
		}

		public GaugeBand(GaugeBand other)
			: base(other)
		{
		}

		public GaugeBand(IReadOnlyDictionary<string, object> json)
			: base(json)
		{
		}

		public virtual Object Clone()
		{
			return new GaugeBand(this);
		}

		public override Dictionary<string, object> ToJson()
		{
			var json = new Dictionary<string, object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			// The three enums are stored as text through DashboardEnumSerialization, while Value
			// goes through the optional-double helper instead.
			JsonUtility.SaveObject(json, "Type", DashboardEnumSerialization.WriteBandType(Type));
			JsonUtility.SaveObject(json, "Color", DashboardEnumSerialization.WriteBandColorType(Color));
			JsonUtility.SaveOptionalDouble(json, "Value", Value);
			JsonUtility.SaveObject(json, "Shape", DashboardEnumSerialization.WriteShapeType(Shape));
			return json;
		}
	}
}
