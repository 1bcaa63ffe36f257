/*
 * Holds one row of values for pivot loading, keeping numeric fields in a double array and all
 * other fields in an object array, with a null flag per field. The constructor maps each field
 * index to its slot in the array for its type, and the setters and getters go through that
 * mapping.
 */
using Infragistics.ReportPlus.DashboardModel;
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Pivot
{
	public class PivotDataRow : IDataRow
	{
		private readonly List<TableSchemaColumn> schema;
		private readonly int fieldCount;
		private readonly int[] mapping;
		private readonly double[] numericValues;
		private readonly object[] objectValues;
		private readonly bool[] nullValues;
		private bool[] numericField;

		/// <summary>
		/// Example: a schema of Text, Number, Date, Number gives mapping 0, 0, 1, 1 with two
		/// numeric and two object slots; a type with no fields keeps its array null.
		/// </summary>
		public PivotDataRow(List<TableSchemaColumn> schema)
		{
			this.schema = schema;
			this.fieldCount = schema.Count;
			this.mapping = new int[fieldCount];
			int type1 = 0; int type2 = 0;
			this.numericField = new bool[fieldCount];
			for (int i = 0; i < this.fieldCount; i++)
			{
				if (schema[i].Type == DashboardDataType.Number)
				{
					this.mapping[i] = type1;
					type1++;
					this.numericField[i] = true;
				}
				else
				{
					this.numericField[i] = false;
					this.mapping[i] = type2;
					type2++;
				}
			}

			if (type1 > 0)
			{
				this.numericValues = new double[type1];
			}

			if (type2 > 0)
			{
				this.objectValues = new Object[type2];
			}


			this.nullValues = new bool[this.fieldCount];
		}

		public int FieldCount
		{
			get
			{
				return this.fieldCount;
			}
		}

		public List<TableSchemaColumn> Schema
		{
			get
			{
				return this.schema;
			}
		}

		/// <summary>
		/// Only the null flags are reset; stored values stay until overwritten.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < this.fieldCount; i++)
			{
				this.nullValues[i] = true;
			}
		}

		public void SetDateValue(int field, DateTime value)
		{
			this.nullValues[field] = false;
			this.objectValues[this.mapping[field]] = value;
		}

		public void SetNullValue(int field)
		{
			this.nullValues[field] = true;
		}

		public void SetNumericValue(int field, double value)
		{
			this.nullValues[field] = false;
			this.numericValues[this.mapping[field]] = value;
		}

		/// <summary>
		/// A null string only sets the null flag and keeps the previous object in the slot.
		/// </summary>
		public void SetStringValue(int field, string value)
		{
			this.nullValues[field] = value == null;
			if (value != null)
			{
				this.objectValues[this.mapping[field]] = value;
			}
		}
		
		public void SetStringValue(int field, char[] buffer, int from, int length)
		{
			
		}

		public bool IsNull(int field)
		{
			return nullValues[field];
		}

		/// <summary>
		/// These typed getters ignore the null flag and read the slot directly, so a null field
		/// returns whatever was last stored there.
		/// </summary>
		public DateTime GetDateTime(int field)
		{
			return (DateTime)this.objectValues[mapping[field]];
		}

		public string GetString(int field)
		{
			return (string)this.objectValues[mapping[field]];
		}

		public double GetNumeric(int field)
		{
			return this.numericValues[this.mapping[field]];
		}

		public object GetObject(int field)
		{
			return this.objectValues[this.mapping[field]];
		}

		/// <summary>
		/// Unlike the getters above, returns null for a null field and boxes numeric values.
		/// </summary>
		public object GetObjectValue(int field)
		{
			if (this.nullValues[field])
			{
				return null;
			}

			if (this.numericField[field])
			{
				return NativeDataLayerUtility.ToObject(this.numericValues[mapping[field]]);
			}

			return this.objectValues[mapping[field]];
		}

		/// <summary>
		/// Non-numeric fields give NaN; the null flag is not checked.
		/// </summary>
		public double GetNumericValue(int field)
		{
			if (this.numericField[field])
			{
				return numericValues[mapping[field]];
			}

			return double.NaN;
		}
	}
}
