namespace Infragistics.ReportPlus.DataLayer;

using Api;
using DashboardModel;
using System;

/// <summary>
/// Helper methods shared by data loaders.
/// </summary>
public class DataLoaderUtils
{
	/// <summary>
	/// Writes a value into the given row, converting it according to the field type. Values that don't match the type are written as null.
	/// </summary>
	/// <param name="dataRow">Row that receives the value</param>
	/// <param name="index">Index of the column in the row</param>
	/// <param name="fieldType">Data type of the field</param>
	/// <param name="value">Value to write</param>
	public static void SetValue(IDataRow dataRow, int index, DashboardDataType fieldType, object value)
	{
		// Each type branch writes either a converted value or null, so the cell is always set.
		switch (fieldType)
		{
			case DashboardDataType.Date:
			case DashboardDataType.DateTime:
				if (value is DateTime dateValue)
				{
					dataRow.SetDateValue(index, dateValue);
				}
				else
				{
					dataRow.SetNullValue(index);
				}
				break;

			case DashboardDataType.Time:
				if (value is TimeValue timeValue)
				{
					// Time values are stored as date values, whether given as a TimeValue or a
					// DateTime.
					dataRow.SetDateValue(index, NativeDataLayerUtility.DateTimeFromTime(timeValue));
				}
				else if (value is DateTime timeAsDate)
				{
					dataRow.SetDateValue(index, timeAsDate);
				}
				else
				{
					dataRow.SetNullValue(index);
				}
				break;

			case DashboardDataType.Number:
				if (value != null && (NativeDataLayerUtility.IsNumber(value) || NativeDataLayerUtility.IsBool(value)))
				{
					dataRow.SetNumericValue(index, NativeDataLayerUtility.ToDouble(value));
				}
				else
				{
					dataRow.SetNullValue(index);
				}
				break;

			default:
				if (value == null)
				{
					dataRow.SetNullValue(index);
				}
				else
				{
					// Any non-null value is stored as text, using ToString when it isn't already a
					// string.
					dataRow.SetStringValue(index, value as string ?? value.ToString());
				}
				break;
		}
	}
}
