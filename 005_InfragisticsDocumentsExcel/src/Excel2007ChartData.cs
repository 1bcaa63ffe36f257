/*
 * Groups the data kept for one chart part: a binary payload, color-style, style and user-shape
 * entries that each pair a string with binary data, and a list that pairs package relationships
 * with image data.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Core;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Core.Packaging;

namespace Infragistics.Documents.Excel
{
    internal class Excel2007ChartData
    {
        internal Core.BinaryData Data;
        internal Tuple<string,BinaryData> ColorStyle;
        internal Tuple<string, BinaryData> Style;
        internal Tuple<string, BinaryData> UserShape;
        internal List<Tuple<IPackageRelationship,ImageData>> ImageRels;

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public Excel2007ChartData()
        {
        }
        #endregion //Constructor
    }
}
