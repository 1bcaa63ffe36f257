/*
 * Describes one JSON column mapping (column index, key path, data type, depth, date settings) and
 * converts raw parsed JSON values into typed cell values. A ValueConverter, when set, overrides
 * everything else. String inputs are parsed according to Type. Non-string inputs are only
 * rewritten when the column is a String column.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
	public class JSONMetadataEntry
	{
		public JSONMetadataEntry()
		{
			// Depth -1 means "use default", so GetEffectiveDepth returns iterationDepth + 1; for
			// example, iterationDepth 2 yields 3.
			this.Depth = JSONMetadataEntry.DEPTH_DEFAULT;
			this.MappingType = JSONMappingType.JSONMappingTypePath;
		}

		public bool DateIsUnixTimestamp { get; set; }
		
		public int ColumnIndex { get; set; }
		
		public int Depth { private get; set; }
		
		public bool UseDefaultDepth { get { return Depth == JSONMetadataEntry.DEPTH_DEFAULT; } }
		
		public int GetEffectiveDepth(int iterationDepth) 
		{
			if (!UseDefaultDepth)
			{
			    return this.Depth;
			}

			return iterationDepth + 1;
		}
		public string Key { get; set; }
		
		public string UniqueName { get; set; }
		
		public DashboardDataType Type { get; set; }
		
		public JSONMappingType MappingType { get; set; }
		
		public CPList KeyComponents { get; set; }
		
		public string DateFormat { get; set; }
		
		public CPDateTimeFormatter DateFormatter { get; set; }
		
		public ValueConverter ValueConverter { get; set; }

		private static readonly int DEPTH_DEFAULT = -1;

		public System.Object GetConvertedAndMappedValueFrom(object value)
		{
			// The converter's output is returned as is, skipping all type-based handling below.
			if(this.ValueConverter != null) {
				return this.ValueConverter.Convert(value);
			}

			if(value is string)
			{
				if (Type == DashboardDataType.DateTime)
				{
					if (DateIsUnixTimestamp)
					{
						// The string is parsed as a number and cast to long before being treated
						// as a Unix timestamp.
						value = NativeDateTimeParser.ParseUnixTimestamp((long) NativeStringUtility.ParseNumber((string)value));
					}
					else
					{
						// DateFormatter must be set for DateTime, Time and Date columns that
						// receive string values.
						value = DateFormatter.TryParse((string) value);
					}
				}
				else if(Type == DashboardDataType.Time)
				{
					value = DateFormatter.TryParse((string)value);
				}
				else if(Type == DashboardDataType.Date)
				{
					DateTime? date = DateFormatter.TryParse((string)value);
					// An unparseable date becomes null rather than keeping the original string.
					if (!NativeNullableUtility.IsNullDateTime(date))
					{
						value = NativeDateFilterUtility.TruncateToDate(NativeNullableUtility.UnwrapDateTime(date));
					}
					else
					{
						value = null;
					}
				}
				else if(Type == DashboardDataType.Number)
				{
					double doubleValue = NativeDataLayerUtility.ToDouble(value);
					// NaN marks a non-numeric string: "true" becomes 1, "false" becomes 0, and
					// anything else becomes null; "12.5" becomes 12.5.
					if(double.IsNaN(doubleValue))
					{
						string stringValue = (string)value;
						if(stringValue == "true")
						{
							value = 1;
						}
						else if(stringValue == "false")
						{
							value = 0;
						}
						else
						{
							value = null;
						}
					}else
					{
						value = doubleValue;
					}
				}
			}
			else if(Type == DashboardDataType.String)
			{
				// use string representation for all undefined columns
				if(value is CPList)
				{
					// create a string representation for objects
					value = "[]";
				}
				else if (value is CPDictionary)
				{
					// Nested lists and dictionaries collapse to "[]" and "{}" placeholders, and
					// their contents are dropped.
					value = "{}";
				}
				else
				{
					// for inner comma separated arrays of values
					value = NativeStringUtility.ToString(value);
				}
			}
			return value;
		}
	}
}
