/*
 * A ToJson contract that returns a string-keyed dictionary of objects.
 */
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DashboardModel
{
	public interface IJSONSerializable
	{
		Dictionary<string, object> ToJson();		
	}
}
