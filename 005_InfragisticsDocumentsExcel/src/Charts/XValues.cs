/*
 * Holds the per-item x values built by XValues.GetXValues along with the data type it settled on,
 * and turns them into axis positions. Numbers plot at their own value, while string and
 * string-array entries plot at their index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Infragistics.Documents.Excel.Charts
{
    internal class GetXValuesResult
    {
        public GetXValuesResult(List<XValue> values, XValuesDataType dataType)
        {
            DataType = dataType;
            Values = values;
        }

        public XValuesDataType DataType { get; private set; }
        public List<XValue> Values { get; private set; }

        public List<double> GetXAxisValues(out double min, out double max)
        {
            List<double> retval = new List<double>(Values.Count);
            // Starting at the extremes lets the first value replace both; on an empty list they
            // are returned unchanged.
            min = Double.MaxValue;
            max = Double.MinValue;
            foreach (XValue xVal in Values)
            {
                var val = xVal.XAxisValue;

                min = Math.Min(min, val);
                max = Math.Max(max, val);

                retval.Add(val);
            }
            return retval;
        }
    }

    internal class XValue
    {
        public int Index { get; set; }
        public double Number { get; set; }
        public string StringValue { get; set; }
        public string[] StringArrayValue { get; set; }

        public double XAxisValue
        {
            get
            {
                // The string and string-array paths store NaN, so those items fall back to their
                // position. For example, the third label gives 2.
                if (Double.IsNaN(Number))
                    return this.Index;

                return this.Number;
            }
        }

        public override string ToString()
        {
            if (!Double.IsNaN(Number))
                return string.Format("Number: {0}", Number);

            if (!String.IsNullOrEmpty(StringValue))
                return string.Format("String: {0}", StringValue);

            // Reached when Number is NaN and StringValue is empty, which is how string-array
            // entries are built.
            string explodedStringArray = this.ExplodeStringArray();
            return string.Format("StringArray: {0}", explodedStringArray);
        }

        public string ExplodeStringArray(string delimiter = ", ")
        {
            if (StringArrayValue == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < StringArrayValue.Length; i++)
            {
                if (i > 0)
                    sb.Append(delimiter);

                sb.Append(StringArrayValue[i]);
            }

            return sb.ToString();
        }
    }
}
