/*
 * Value kinds of a native typed dictionary: boolean, int, double and object.
 */
using System;

namespace Infragistics.ReportPlus.DashboardModel
{
	public enum NativeTypedDictionaryType
	{
		Boolean = 0,
		Int,
		Double,
		Object
	}
}
