/*
 * Describes one expression function for display and checking: its category, name, parameter names,
 * minimum argument count, and whether extra arguments are allowed. It can be built from plain
 * values or from a JSON dictionary. ToJson writes it back, adding the localized category,
 * description and parameter names and the maximum count. Localized texts come from keys built from
 * the names. IsParameterCountValid decides whether a call's argument count fits.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Expressions
{
	public class ExprFunctionDescriptor : IDashboardModelObject, IJSONSerializable
	{
		private String category;
		private String functionName;
		private List<String> parameterNames;
		private int minParameters;
		private List<String> localizedParameterNames;
		private bool allowUnlimitedParameters;

		/// <summary>
		/// Chains to the four-argument constructor, then sets the unlimited flag, which otherwise
		/// stays false.
		/// </summary>
		public ExprFunctionDescriptor(String category, String functionName, List<string> parameterNames, int minParameters, bool allowUnlimitedParameters) : this(category, functionName, parameterNames, minParameters) {
			this.allowUnlimitedParameters = allowUnlimitedParameters;
		}

		public ExprFunctionDescriptor(String category, String functionName, List<String> parameterNames, int minParameters) {
			this.category = category;
			this.functionName = functionName;
			this.parameterNames = parameterNames;
			this.minParameters = minParameters;
			// Each parameter name is lower-cased before it is localized; a null name list leaves
			// this list empty.
			this.localizedParameterNames = new List<String>();
			if (parameterNames != null) {
				for (int i = 0; i < parameterNames.Count; i++) {
					String paramName = parameterNames[i];
					this.localizedParameterNames.Add(NativeDataLayerLocalizeUtil.Localize(paramName.ToLowerInvariant()));
				}
			}
			this.IsEnabled = true;
		}

		/// <summary>
		/// Reads the keys that ToJson writes for category, name, parameter names, minimum count and
		/// the unlimited flag. The localized names and the maximum count are recomputed, not read.
		/// </summary>
		public ExprFunctionDescriptor(Dictionary<String, Object> json) {
			this.category = JsonUtility.LoadString(json, "categoryName");
			this.functionName = JsonUtility.LoadString(json, "name");
			this.parameterNames = JsonUtility.LoadStringList(json, "parameterNames");
			this.minParameters = JsonUtility.LoadInt(json, "minParameterCount");
			this.allowUnlimitedParameters = JsonUtility.LoadBool(json, "allowUnlimitedParameters");
			this.localizedParameterNames = new List<String>();
			if (parameterNames != null) {
				for (int i = 0; i < parameterNames.Count; i++) {
					String paramName = parameterNames[i];
					this.localizedParameterNames.Add(NativeDataLayerLocalizeUtil.Localize(paramName.ToLowerInvariant()));
				}
			}
			this.IsEnabled = true;
		}

		public String Name {
			get {
				return this.functionName;
			}
		}

		private int MinParameterCount {
			get {
				return this.minParameters;
			}
		}

		/// <summary>
		/// The maximum equals the number of named parameters, or 0 with a null list; the unlimited
		/// flag lifts it in IsParameterCountValid.
		/// </summary>
		private int MaxParameterCount {
			get {
				if (this.parameterNames != null) {
					return this.parameterNames.Count;
				}
				return 0;
			}
		}

		public String FunctionDescription {
			get {
				// The lookup key is ExpHelp followed by the function name passed through
				// ToUpperFirst; LocalizedCategoryName builds its key the same way from
				// ExpCategory.
				return NativeDataLayerLocalizeUtil.Localize("ExpHelp" + NativeExprUtility.ToUpperFirst(this.functionName));
			}
		}

		public List<String> LocalizedParameterNames {
			get {
				return this.localizedParameterNames;
			}
		}

		public String CategoryName {
			get {
				return this.category;
			}
		}

		public String LocalizedCategoryName {
			get {
				return NativeDataLayerLocalizeUtil.Localize("ExpCategory" + NativeExprUtility.ToUpperFirst(this.category));
			}
		}

		public Boolean IsEnabled { get; set; }

		/// <summary>
		/// Valid when the count is at least the minimum and, unless unlimited, at most the number
		/// of named parameters. Example: with minimum 1 and two names, 0 fails, 1 and 2 pass, and 3
		/// passes only with the unlimited flag set.
		/// </summary>
		public Boolean IsParameterCountValid(int parameterCount) {
			if (parameterCount < this.MinParameterCount || (parameterCount > this.MaxParameterCount && this.allowUnlimitedParameters == false)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// The copy shares the same parameterNames list with the original, recomputes the localized
		/// names, and has IsEnabled reset to true rather than copied.
		/// </summary>
		public Object Clone() {
			return new ExprFunctionDescriptor(this.category, this.functionName, this.parameterNames, this.minParameters, this.allowUnlimitedParameters);
		}

		public Dictionary<String, Object> ToJson() {
			Dictionary<String, Object> json = new Dictionary<String, Object>();
			JsonUtility.SaveObject(json, "_type", JsonUtility.GetClassTypeName(this));
			JsonUtility.SaveObject(json, "categoryName", this.CategoryName);
			JsonUtility.SaveObject(json, "localizedCategoryName", this.LocalizedCategoryName);
			JsonUtility.SaveObject(json, "name", this.Name);
			JsonUtility.SaveObject(json, "functionDescription", this.FunctionDescription);
			JsonUtility.SaveStringList(json, "parameterNames", this.parameterNames);
			JsonUtility.SaveInt(json, "minParameterCount", this.MinParameterCount);
			JsonUtility.SaveInt(json, "maxParameterCount", this.MaxParameterCount);
			JsonUtility.SaveStringList(json, "localizedParameterNames", this.LocalizedParameterNames);
			JsonUtility.SaveBool(json, "allowUnlimitedParameters", this.allowUnlimitedParameters);
			return json;
		}
	}
}
