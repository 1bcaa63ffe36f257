/*
 * Holds the format-override children of a chart element in FmtOvr, and
 * ISupportSetProperty.SetProperty appends each one to that list as it arrives. Neither the field
 * nor the constructor creates the list, so a list must be assigned through the FmtOvr setter
 * before the first SetProperty call.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using System;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// GENERATED -- DO NOT IMPLEMENT -- The generator will reapply this class
    /// </summary>
    internal class CT_FormatOverrides : ISupportSetProperty
    {
        #region Fields

        /// <summary>
        /// Backing store for FmtOvr; it stays null until something assigns a list.
        /// </summary>
        private System.Collections.Generic.List<CT_FormatOverride> _FmtOvr;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates and initializes instance of <see cref="CT_FormatOverrides"/>
        /// </summary>
        public CT_FormatOverrides()
            : base()
        {
        }

        #endregion Constructors

        #region Properties

        public System.Collections.Generic.List<CT_FormatOverride> FmtOvr
        {
            get
            {
                return this._FmtOvr;
            }
            set
            {
                this._FmtOvr = value;
            }
        }

        #endregion Properties

        #region Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.FmtOvr:
                    // The as cast turns a value of any other type into null, and that null is
                    // appended instead of being rejected. Property ids other than FmtOvr fall
                    // through the switch and are ignored.
                    this.FmtOvr.Add(value as CT_FormatOverride);
                    break;
            }
        }

        #endregion ISupportSetProperty Members

        /// <summary>
        /// Return the name of the class.
        /// </summary>
        public override string ToString()
        {
            Type cType = this.GetType();
            // Reports the runtime type name, so a derived class would show its own name instead of
            // CT_FormatOverrides.
            return cType == null ? base.ToString() : cType.Name;
        }

        #endregion Methods
    }
}
