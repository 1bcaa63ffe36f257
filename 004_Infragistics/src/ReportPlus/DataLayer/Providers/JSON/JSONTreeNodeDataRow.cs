/*
 * Defines the fixed eight-column layout of JSON tree-node rows and the numeric codes for a node's
 * data type. The *Index constants give each column's position, and GetJSONTreeNodeSchema builds
 * the columns in that same order, so the two must change together. Type codes are doubles,
 * matching the Number type of the DataType column, and GetJSONDataType turns them back into the
 * enum.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor;
using Infragistics.ReportPlus.DataLayer.Engine;


namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    public class JSONTreeNodeDataRow
    {
        public static readonly int PathIndex = 0;

        public static readonly int ParentIndex = 1;

        public static readonly int IndexIndex = 2;

        public static readonly int KeyIndex = 3;

        public static readonly int DataTypeIndex = 4;

        public static readonly int ChildCountIndex = 5;

        public static readonly int NumberValueIndex = 6;

        public static readonly int StringValueIndex = 7;

        /// <summary>
        /// These codes are stored in the DataType column and decoded by exact equality.
        /// </summary>
        public static readonly double JSONDataTypeString = 0;

        public static readonly double JSONDataTypeNumber = 1;

        public static readonly double JSONDataTypeBoolean = 2;

        public static readonly double JSONDataTypeNull = 3;

        public static readonly double JSONDataTypeArray = 4;

        public static readonly double JSONDataTypeDictionary = 5;

        /// <summary>
        /// Builds a new list on every call, with column positions matching PathIndex 0 through
        /// StringValueIndex 7.
        /// </summary>
        public static List<TableSchemaColumn> GetJSONTreeNodeSchema()
        {
            List<TableSchemaColumn> cols = new List<TableSchemaColumn>();
            TableSchemaColumn col;

            col = new TableSchemaColumn("Path", "Path", DashboardDataType.String);
            cols.Add(col);

            col = new TableSchemaColumn("Parent", "Parent", DashboardDataType.String);
            cols.Add(col);

            col = new TableSchemaColumn("Index", "Index", DashboardDataType.Number);
            cols.Add(col);

            col = new TableSchemaColumn("Key", "Key", DashboardDataType.String);
            cols.Add(col);

            col = new TableSchemaColumn("DataType", "DataType", DashboardDataType.Number);
            cols.Add(col);

            col = new TableSchemaColumn("ChildCount", "ChildCount", DashboardDataType.Number);
            cols.Add(col);

            col = new TableSchemaColumn("NumberValue", "NumberValue", DashboardDataType.Number);
            cols.Add(col);

            col = new TableSchemaColumn("StringValue", "StringValue", DashboardDataType.String);
            cols.Add(col);

            return cols;
        }

        /// <summary>
        /// Each code is compared exactly against each constant. A value that matches none, such as
        /// 2.5 or 9, decodes as String rather than failing.
        /// </summary>
        public static JSONDataType GetJSONDataType(double type)
        {
            if (type == JSONDataTypeString)
            {
                return JSONDataType.String;
            }
            else if (type == JSONDataTypeNumber)
            {
                return JSONDataType.Number;
            }
            else if (type == JSONDataTypeBoolean)
            {
                return JSONDataType.Boolean;
            }
            else if (type == JSONDataTypeNull)
            {
                return JSONDataType.Null;
            }
            else if (type == JSONDataTypeArray)
            {
                return JSONDataType.Array;
            }
            else if (type == JSONDataTypeDictionary)
            {
                return JSONDataType.Dictionary;
            }
            return JSONDataType.String;
        }
    }

}
