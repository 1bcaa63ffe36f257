/*
 * Stores element properties by string key, with typed wrappers that box values on the way in and
 * cast them on the way out. GetValue returns the default only when the key is absent. A key that
 * is present returns its stored value, even if that value is null. A null key throws in both
 * GetValue and SetValue.
 */
namespace Infragistics.Documents.Reports.Report {
	
	using System;
	using System.Collections.Generic;
	using Infragistics.Documents.Reports.Graphics;
	
	
	
	internal class PropertyCollection : Dictionary<string, object> {
		public object GetValue(string key, object defaultValue) {
			if (key == null) {
				throw new ArgumentNullException("key");
			}
			if (ContainsKey(key)) {
				return base[key];
			}
			return defaultValue;
		}

		/// <summary>
		/// The raised priority makes the compiler pick this string overload over the others
		/// whenever several overloads apply to a call.
		/// </summary>
		[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
		public string GetValue(string key, string defaultValue) {
			return (string)GetValue(key, (object)defaultValue);
		}

		public int GetValue(string key, int defaultValue) {
			// Unboxing requires the stored value to be exactly an int, so a stored value of
			// another type throws InvalidCastException.
			return (int)GetValue(key, (object)defaultValue);
		}

		public float GetValue(string key, float defaultValue) {
			return (float)GetValue(key, (object)defaultValue);
		}

		public bool GetValue(string key, bool defaultValue) {
			// Unlike the cast overloads, Convert.ToBoolean accepts other convertible values, such
			// as the string "true" or a nonzero number, and turns a stored null into false.
			return Convert.ToBoolean(GetValue(key, (object)defaultValue));
		}

		public Color GetValue(string key, Color defaultValue) {
			return (Color)GetValue(key, (object)defaultValue);
		}

		/// <summary>
		/// This adds a missing key or replaces the value of an existing one, so repeated sets never
		/// throw for a duplicate key.
		/// </summary>
		public void SetValue(string key, object value) {
			if (key == null) {
				throw new ArgumentNullException("key");
			}
			if (ContainsKey(key)) {
				base[key] = value;
			}
			else {
				Add(key, value);
			}
		}

		public void SetValue(string key, string value) {
			SetValue(key, (object)value);
		}

		public void SetValue(string key, int value) {
			SetValue(key, (object)value);
		}

		public void SetValue(string key, float value) {
			SetValue(key, (object)value);
		}

		public void SetValue(string key, bool value) {
			SetValue(key, (object)value);
		}

		public void SetValue(string key, Color value) {
			SetValue(key, (object)value);
		}

	}
}
