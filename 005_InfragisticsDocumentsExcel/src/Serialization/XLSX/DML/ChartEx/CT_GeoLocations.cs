/*
 * Wraps a single CT_GeoLocation child that is set through SetProperty; the class reads and writes
 * no attributes.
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
#region CT_GeoLocations

internal class CT_GeoLocations : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    public CT_GeoLocations()
    {
    }

    #region Child Properties
    /// <summary>
    /// Holds only one location, so if several GeoLocation children are set, the last one is kept.
    /// </summary>
    public CT_GeoLocation GeoLocation { get; set; }    
    #endregion // Child Properties

	#region Internal Methods

    /// <summary>
    /// Every ID except GeoLocation is ignored.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {
            
            case ElementPropertyIds.GeoLocation:
                this.GeoLocation = value as CT_GeoLocation;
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

	#endregion // Internal Methods

	#endregion // Methods

}

#endregion CT_GeoLocations
}
