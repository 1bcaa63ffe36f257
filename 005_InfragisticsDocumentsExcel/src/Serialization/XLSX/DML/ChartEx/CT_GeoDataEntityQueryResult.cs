/*
 * Pairs an entity query with the geographic data returned for it; both are filled in as their
 * child elements arrive through SetProperty. There is no Read or Write here, and each property
 * stays null until its child is set.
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
#region CT_GeoDataEntityQueryResult

internal class CT_GeoDataEntityQueryResult : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    public CT_GeoDataEntityQueryResult()
    {
    }

    #region Child Properties
    #endregion // Child Properties

	#region Properties

    public CT_GeoDataEntityQuery GeoDataEntityQuery { get; set; }    

    public CT_GeoData GeoData { get; set; }
    
    #endregion // Properties


    /// <summary>
    /// Assigns rather than appends, so a second GeoData child replaces the first. A value of
    /// another type is stored as null, and other IDs are ignored.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {

            case ElementPropertyIds.GeoData:
                this.GeoData = value as CT_GeoData;
                break;
            
                
            case ElementPropertyIds.GeoDataEntityQuery:
                this.GeoDataEntityQuery = value as CT_GeoDataEntityQuery;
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

#endregion CT_GeoDataEntityQueryResult
}
