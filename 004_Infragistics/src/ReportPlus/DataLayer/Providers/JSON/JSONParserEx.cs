/*
 * Holds JSON path helpers: a matcher that picks an element out of a list by a property value, and
 * a listener that records path components with the last value seen.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class JSONArraySelectorMatcher : IJSONPathComponentMatcher
	{
		public JSONArraySelectorMatcher(string propName, object propValue)
		{
			this.PropertyName = propName;
			this.PropertyValue = propValue;
		}

		public string PropertyName { get; private set; }

		public object PropertyValue { get; private set; }

		public object Match(object container)
		{
			// Returns the first dictionary item whose PropertyName entry equals PropertyValue. A
			// container that is not a list, or a list with no match, yields null.
			if(container is CPList)
			{
				CPList list = (CPList)container;
				for(int i = 0; i < list.Count; i++)
				{
					object item = list[i];
					if(item is CPDictionary)
					{
						object itemValue = ((CPDictionary)item).Get(PropertyName);
						if(PropertyValue.Equals(itemValue))
						{
							return item;
						}
					}
				}
			}

			return null;
		}
	}

	public class JSONPathValueListener
	{
		public object[] PathComponents { get; set; }

		public object LastValue { get; set; }
	}
}
