/*
 * Collects the geo entity type values of one element. SetProperty casts each incoming value to
 * ST_EntityType and appends it to EntityType, ignoring other property ids.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    /// <summary>
    /// 21.4.2.33 CT_GeoChildTypes
    /// This complex type represents an array of geo data entity types.
    /// </summary>
    internal class CT_GeoChildTypes : ISupportSetProperty
    {
        public System.Collections.Generic.List<ST_EntityType> EntityType { get; set; }

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.EntityType:
                    // A direct cast rather than "as", so a value of any other type, or null,
                    // throws instead of being stored.
                    this.EntityType.Add((ST_EntityType)value);
                    break;
            }
        }

        public override string ToString()
        {
            var type = this.GetType();
            if (type != null)
            {
                return type.Name;
            }
            return base.ToString();
        }
    }
}
