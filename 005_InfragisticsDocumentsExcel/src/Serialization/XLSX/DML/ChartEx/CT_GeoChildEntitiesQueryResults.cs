/*
 * Accumulates query-result children into GeoChildEntitiesQueryResult, with each child handed to
 * SetProperty under its property id and appended in arrival order. The list is not created by the
 * field initialiser or the constructor, so the owner must assign one through the setter before
 * SetProperty runs, or the Add call has no list to work on.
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
    internal class CT_GeoChildEntitiesQueryResults : ISupportSetProperty
    {
        #region Fields

        /// <summary>
        /// Backing store for GeoChildEntitiesQueryResult; it stays null until assigned.
        /// </summary>
        private System.Collections.Generic.List<CT_GeoChildEntitiesQueryResult> _GeoChildEntitiesQueryResult;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates and initializes instance of <see cref="CT_GeoChildEntitiesQueryResults"/>
        /// </summary>
        public CT_GeoChildEntitiesQueryResults()
            : base()
        {
        }

        #endregion Constructors

        #region Properties

        public System.Collections.Generic.List<CT_GeoChildEntitiesQueryResult> GeoChildEntitiesQueryResult
        {
            get
            {
                return this._GeoChildEntitiesQueryResult;
            }
            set
            {
                this._GeoChildEntitiesQueryResult = value;
            }
        }

        #endregion Properties

        #region Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoChildEntitiesQueryResult:
                    // Entries keep the order in which SetProperty receives them. A value of the
                    // wrong type becomes null through the as cast and is still appended.
                    this.GeoChildEntitiesQueryResult.Add(value as CT_GeoChildEntitiesQueryResult);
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
            // Returns the runtime type name, so a subclass would be reported under its own name.
            return cType == null ? base.ToString() : cType.Name;
        }

        #endregion Methods
    }
}
