/*
 * Carries per-field metadata: a label, a description, three flags (hidden, partially hidden and
 * IncludeInAI) and optional formatting. Instances can be copied or round-tripped through JSON
 * under the property names as keys.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
namespace Infragistics.ReportPlus.DashboardModel {
	public class FieldMetadata : IDashboardModelObject, IJSONSerializable
	{

		#region Constructors

		public FieldMetadata()
		{ }

		public FieldMetadata(FieldMetadata other)
		{
			this.Label = other.Label;
			this.Description = other.Description;
			this.IsHidden = other.IsHidden;
			this.IsPartiallyHidden = other.IsPartiallyHidden;
			this.IncludeInAI = other.IncludeInAI;
			// The flags and strings are copied by value, while Formatting is deep-copied through
			// CloneUtils, so editing the copy's formatting leaves the source's formatting
			// unchanged.
			this.Formatting = (FormattingSpec)CloneUtils.CloneObject(other.Formatting);
		}

		public FieldMetadata(IReadOnlyDictionary<string, object> json)
		{
			this.Label = JsonUtility.LoadString(json, nameof(Label));
			this.Description = JsonUtility.LoadString(json, nameof(Description));
			this.IsHidden = JsonUtility.LoadBool(json, nameof(IsHidden));
			this.IsPartiallyHidden = JsonUtility.LoadBool(json, nameof(IsPartiallyHidden));
			this.IncludeInAI = JsonUtility.LoadBool(json, nameof(IncludeInAI));
			// Formatting is optional in JSON. When the key is absent it stays null, while the
			// three flags come from LoadBool.
			if (JsonUtility.ContainsKey(json, nameof(Formatting)))
			{
				this.Formatting = FormattingSpec.FromJson(json[nameof(Formatting)].GetJsonObject());
			}
		}

		public virtual object Clone()
		{
			return new FieldMetadata(this);
		}

		public virtual Dictionary<string, object> ToJson()
		{
			var result = new Dictionary<string, object>();
			JsonUtility.SaveObject(result,nameof(Label), Label);
			JsonUtility.SaveObject(result,nameof(Description), Description);
			JsonUtility.SaveBool(result,nameof(IsHidden), IsHidden);
			JsonUtility.SaveBool(result,nameof(IsPartiallyHidden), IsPartiallyHidden);
			JsonUtility.SaveBool(result,nameof(IncludeInAI), IncludeInAI);
			// SaveJsonObject is given Formatting even when it is null, paired with the optional
			// load above.
			JsonUtility.SaveJsonObject(result,nameof(Formatting), Formatting);
			return result;
		}

		public static FieldMetadata FromJson(IReadOnlyDictionary<string, object> json)
		{
			return new FieldMetadata(json);
		}

		public string Label { get; set; }

		public string Description { get; set; }

		public bool IsHidden { get; set; }

		public bool IsPartiallyHidden { get; set; }

		public bool IncludeInAI { get; set; }

        public FormattingSpec Formatting { get; set; }
        #endregion
    }
}
