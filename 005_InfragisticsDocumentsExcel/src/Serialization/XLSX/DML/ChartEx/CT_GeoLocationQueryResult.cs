/*
 * Pairs a location query with the locations found for it. Both are set as their child elements
 * arrive through SetProperty, and each stays null until its child is seen. The class reads and
 * writes no attributes itself.
 */
#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_GeoLocationQueryResult

internal class CT_GeoLocationQueryResult : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    public CT_GeoLocationQueryResult()
    {
    }

    #region Child Properties
    #endregion // Child Properties

	#region Properties

    public CT_GeoLocationQuery GeoLocationQuery { get; set; }    

    public CT_GeoLocations GeoLocations { get; set; }
    
    #endregion // Properties


    /// <summary>
    /// Each ID assigns its property, so a repeated child replaces the earlier one. A value of
    /// another type is stored as null through as, and other IDs are ignored.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {

            case ElementPropertyIds.GeoLocationQuery:
                this.GeoLocationQuery = value as CT_GeoLocationQuery;
                break;
            
                
            case ElementPropertyIds.GeoLocations:
                this.GeoLocations = value as CT_GeoLocations;
                break;
        }
    }
   

	#region Misc

	public override string ToString()
	{
        
        Type type = this.GetType();

		if (type != null)
			return type.Name;
		else
			return base.ToString();
	}

	#endregion // Misc

	#endregion // Methods

}

#endregion CT_GeoLocationQueryResult
}
