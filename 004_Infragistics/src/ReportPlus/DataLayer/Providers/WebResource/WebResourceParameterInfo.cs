/*
 * Parses a parameter description of the form "name|type|format". For example, "start | Date |
 * yyyy-MM-dd" gives name "start", type Date and format "yyyy-MM-dd". Text without "|" is the whole
 * name with type String. The exception is the two date filter parameter names, which become
 * DateTime with the RFC 3339 format.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.WebResource;

public class WebResourceParameterInfo
{
	public string Name { get; set; }

	public PropertyDescriptorType DataType { get; set; }

	public string DateFormat { get; set; }

	private WebResourceParameterInfo(string parameterName, PropertyDescriptorType parameterType, string format)
	{
		Name = parameterName;
		DataType = parameterType;
		DateFormat = format;
	}

	public static WebResourceParameterInfo ParseParameterInfo(string str)
	{
		string name = str;
		PropertyDescriptorType type = PropertyDescriptorType.String;
		string dateFormat = null;
		if (str.Contains("|"))
		{
			string[] parts = str.Split("|");
			if (parts.Length >= 2)
			{
				name = parts[0].Trim();
				type = ReadPropertyDescriptorType(parts[1].Trim().ToLowerInvariant());
			}
			// A format is kept only when there are exactly three parts, so "a|int|x|y" has none.
			dateFormat = ((parts.Length == 3) ? parts[2].Trim() : null);
		}
		else if (name == EngineConstants.ParamDateFilterFrom || name == EngineConstants.ParamDateFilterTo)
		{
			type = PropertyDescriptorType.DateTime;
			dateFormat = DateUtility.GetRFC3339FormatString();
		}
		return new WebResourceParameterInfo(name, type, dateFormat);
	}

	/// <summary>
	/// Callers pass the type lowercased; any unknown or empty type, such as "decimal" or "", falls
	/// back to String.
	/// </summary>
	private static PropertyDescriptorType ReadPropertyDescriptorType(string value)
	{
		if ((object)value == null)
		{
			return PropertyDescriptorType.String;
		}
		switch (value)
		{
		case "string":
			return PropertyDescriptorType.String;
		case "bool":
			return PropertyDescriptorType.Bool;
		case "int":
			return PropertyDescriptorType.Int;
		case "double":
			return PropertyDescriptorType.Double;
		case "date":
			return PropertyDescriptorType.Date;
		case "datetime":
			return PropertyDescriptorType.DateTime;
		case "time":
			return PropertyDescriptorType.Time;
		case "object":
			return PropertyDescriptorType.Object;
		default:
			return PropertyDescriptorType.String;
		}
	}
}
