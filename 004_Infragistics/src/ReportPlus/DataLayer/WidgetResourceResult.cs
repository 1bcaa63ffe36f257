namespace Infragistics.ReportPlus.DataLayer;

using System.Collections.Generic;

/// <summary>
/// Container for the result of extracting and preparing data for a resource widget.
/// </summary>
public class WidgetResourceResult
{
	/// <summary>
	/// JSON representation of the business layer generated resource.
	/// </summary>
	public Dictionary<string,object> Result { get; set; }

	/// <summary>
	/// Constructor with a <see cref="Dictionary{TKey, TValue}"/> that represents business layer generated resource.
	/// </summary>
	/// <param name="result">JSON representation of business layer generated resource.</param>
	public WidgetResourceResult(Dictionary<string, object> result)
	{
		// The dictionary is held by reference, not copied.
		Result = result;
	}
}
