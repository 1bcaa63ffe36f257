/*
 * Collects the index numbers of a subtotals element. Each index reaches the Idx list as a boxed
 * uint passed to SetProperty. The static ReadIdx pulls one such number from the val attribute of
 * the element the reader is currently positioned on. Idx is created in the constructor, and only
 * this class can replace it, so outside callers always add to the same list.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// GENERATOR -- DO NOT IMPLEMENT METHODS OR PROPERTIES, THE GENERATOR WILL REAPPLY THIS CLASS
    /// Indicates which rollup (non-leaf) regions are shown aggregated.
    /// </summary>
    internal class CT_Subtotals : ISupportSetProperty
    {
        #region Constructors

        /// <summary>
        /// Creates and initializess instance of <see cref="CT_Subtotals"/>.
        /// </summary>
        public CT_Subtotals()
            : base()
        {
            // Creating the list here lets SetProperty add to it without a null check.
            this.Idx = new List<uint>();
        }

        #endregion Constructors

        #region Properties

        public List<uint> Idx { get; private set; }

        #endregion Properties

        #region Methods

        internal static uint? ReadIdx(XmlPartManagerBase partManager)
        {
            uint? retValue = null;
            // Scans every attribute of the current element. If val appears more than once the last
            // one wins, and if it is absent the method returns null.
            foreach (AttributeValue attr in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attrId = attr.AttributeName.GetStrictQualifiedName(partManager.DocumentManager);
                switch (attrId)
                {
                    case "val":
                        // With the invariant culture, text such as "1.5" throws FormatException,
                        // and "-1" or any number above 4294967295 throws OverflowException.
                        retValue = uint.Parse(attr.Value, CultureInfo.InvariantCulture);
                        break;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns name of the class.
        /// </summary>
        public override string ToString()
        {
            Type cType = this.GetType();
            return cType == null ? base.ToString() : cType.Name;
        }

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                    // This unboxing cast needs a boxed uint: a boxed int or long throws
                    // InvalidCastException, and null throws NullReferenceException. Other ids are
                    // ignored.
                    this.Idx.Add((uint)value);
                    break;
            }
        }

        #endregion ISupportSetProperty Members

        #endregion Methods
    }
}
