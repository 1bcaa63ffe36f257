/*
 * Looks up localized strings and objects in four embedded resource tables of this assembly. One
 * lazily built instance holds a ResourceManager per table and tries them in order, returning the
 * first non-null hit. String lookups first ask the shared customizer, unless the Uncustomized
 * variants are called, and yield an empty string when nothing is found.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;

namespace Infragistics.Documents.Excel
{
	internal sealed class SR
	{

		static SR loader;
		ResourceManager[] resources;

		SR()
		{
			var strResourceName = $"Infragistics.Documents.Excel.strings" +
			$";" +
			$"Infragistics.Documents.Excel.strings.CalcEngine" +
			$";" +
			$"Infragistics.Documents.Excel.strings.CalcManager" +
			$";" +
			$"Infragistics.Documents.Excel.strings.CalcManager_Functions";

			// The string holds no empty segments, so this Split gives four names; the count pass
			// lets the array be sized exactly.
			var baseNameList = strResourceName.Split(';');
			int count = 0;
			foreach (string name in baseNameList)
			{
				if (name != null && name.Length > 0)
				{
					count++;
				}
			}
			resources = new ResourceManager[count];

			Assembly assem = this.GetType().Assembly;
			int resourceId = 0;
			foreach (string resourceName in baseNameList)
			{
				if (resourceName != null && resourceName.Length > 0)
				{
					// Managers keep the order of the base names, so when a key exists in several
					// tables, the earliest table wins.
					resources[resourceId++] = new ResourceManager(resourceName, assem);
				}
			}
	    }

	    private static SR GetLoader()
		{
			if (loader == null)
			{
				Monitor.Enter(typeof(SR));
				try
				{
					// This second check inside the lock stops two threads that both saw null from
					// each building an instance.
					if (loader == null)
					{
						loader = new SR();
					}
				}
				finally
				{
					Monitor.Exit(typeof(SR));
				}
			}
			return loader;
		}

		public static string GetString(string name)
		{
			return GetString(null, name, null);
		}

		public static string GetString(string name, params object[] args)
		{
			return GetString(null, name, args);
		}

		public static string GetString(CultureInfo culture, string name)
		{
			return GetString(culture, name, null);
		}

		public static string GetString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(true, culture, name, args);
		}

		private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
		{
			string resourceValue = null;

			// GetUncustomizedString passes false, so it skips this step and reads straight from
			// the resource tables.
			if (allowCustomizedStrings)
				resourceValue = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

			if (resourceValue == null)
			{
				SR loader = GetLoader();
				if (loader == null)
					return string.Empty;
				// A null culture makes ResourceManager use the current UI culture.
				resourceValue = loader.GetString(name, culture);
				if (resourceValue == null)
					resourceValue = string.Empty;
			}

			// Text of two characters or fewer cannot contain a placeholder, since the shortest,
			// "{0}", has three.
			if (args != null && args.Length > 0 && resourceValue.Length > 2)
			{
				try
				{
					// If formatting throws, for example "{3}" with one argument, the catch keeps
					// the unformatted text.
					resourceValue = string.Format(null, resourceValue, args);
				}
				catch
				{
				}
			}

			return resourceValue;
		}

		private string GetString(string name, CultureInfo culture)
		{
			foreach (ResourceManager rm in resources)
			{
				string s = rm.GetString(name, culture);

				if (s != null)
					return s;
			}

			return null;
		}

		public static string GetUncustomizedString(string name)
		{
			return GetUncustomizedString(null, name, null);
		}

		public static string GetUncustomizedString(string name, params object[] args)
		{
			return GetUncustomizedString(null, name, args);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name)
		{
			return GetUncustomizedString(culture, name, null);
		}

		public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
		{
			return GetStringHelper(false, culture, name, args);
		}

		public static object GetObject(string name)
		{
			return GetObject(null, name);
		}

		public static object GetObject(CultureInfo culture, string name)
		{
			SR sys = GetLoader();
			if (sys == null)
				return null;
			return sys.GetObject(name, culture);
		}

		/// <summary>
		/// Returns null when no table holds the name, and the static GetObject passes that null on
		/// to its caller.
		/// </summary>
		private object GetObject(string name, CultureInfo culture)
		{
			foreach (ResourceManager rm in resources)
			{
				object o = rm.GetObject(name, culture);
				if (o != null) return o;
			}

			return null;
		}
	}
}
