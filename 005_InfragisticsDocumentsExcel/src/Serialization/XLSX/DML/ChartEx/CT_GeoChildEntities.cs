/*
 * Gathers the geographic hierarchy entities found under a child-entities element into
 * GeoHierarchyEntity, with each one passed in through SetProperty. No list is created by the field
 * or the constructor, so a list has to be assigned through the property setter before entities are
 * added.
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
    internal class CT_GeoChildEntities : ISupportSetProperty
    {
        #region Fields

        /// <summary>
        /// Backing store for GeoHierarchyEntity; it stays null until a list is assigned.
        /// </summary>
        private System.Collections.Generic.List<CT_GeoHierarchyEntity> _GeoHierarchyEntity;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates and initializes instance of <see cref="CT_GeoChildEntities"/>
        /// </summary>
        public CT_GeoChildEntities()
            : base()
        {
        }

        #endregion Constructors

        #region Properties

        public System.Collections.Generic.List<CT_GeoHierarchyEntity> GeoHierarchyEntity
        {
            get
            {
                return this._GeoHierarchyEntity;
            }
            set
            {
                this._GeoHierarchyEntity = value;
            }
        }

        #endregion Properties

        #region Methods

        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.GeoHierarchyEntity:
                    // A value that is not a CT_GeoHierarchyEntity becomes null through the as cast
                    // and is still added. Ids other than GeoHierarchyEntity are ignored.
                    this.GeoHierarchyEntity.Add(value as CT_GeoHierarchyEntity);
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
            // Yields the name of the actual runtime type, which for this class is
            // CT_GeoChildEntities.
            return cType == null ? base.ToString() : cType.Name;
        }

        #endregion Methods
    }
}
