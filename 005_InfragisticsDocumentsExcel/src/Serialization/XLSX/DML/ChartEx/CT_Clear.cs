/*
 * Collects four kinds of cached query results, each in its own list, as child elements are handed
 * to it one at a time. The constructor creates all four lists, so they are never null. The private
 * setters mean outside code can only add to the existing lists, not swap them. SetProperty chooses
 * the list by element property ID and appends the value.
 */
#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Collections.Generic;
using System;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_Clear

internal class CT_Clear : ISupportSetProperty
{
    #region Members

    
	#endregion //Members

	#region Methods

    /// <summary>
    /// Creating the lists here lets SetProperty append without null checks, and a reader gets an
    /// empty list for any kind of result that never appeared.
    /// </summary>
    public CT_Clear()
    {
        this.GeoLocationQueryResults = new List<CT_GeoLocationQueryResult>();
        this.GeoDataEntityQueryResults = new List<CT_GeoDataEntityQueryResult>();
        this.GeoDataPointToEntityQueryResults = new List<CT_GeoDataPointToEntityQueryResult>();
        this.GeoChildEntitiesQueryResults = new List<CT_GeoChildEntitiesQueryResult>();
    }

    #region Child Properties
    public List<CT_GeoLocationQueryResult> GeoLocationQueryResults { get; private set; }
    #endregion // Child Properties

    #region Child Properties
    public List<CT_GeoDataEntityQueryResult> GeoDataEntityQueryResults { get; private set; }
    #endregion // Child Properties

    #region Child Properties
    public List<CT_GeoDataPointToEntityQueryResult> GeoDataPointToEntityQueryResults { get; private set; }
    #endregion // Child Properties

    #region Child Properties
    public List<CT_GeoChildEntitiesQueryResult> GeoChildEntitiesQueryResults { get; private set; }
    #endregion // Child Properties


    /// <summary>
    /// Appends rather than replaces, so three GeoLocationQueryResult children yield three entries
    /// in arrival order. The value is cast with as, so an object of another type adds a null entry.
    /// IDs not listed are ignored.
    /// </summary>
    public void SetProperty(ElementPropertyIds propId, object value)
    {

        switch (propId)
        {

            case ElementPropertyIds.GeoLocationQueryResult:
                this.GeoLocationQueryResults.Add(value as CT_GeoLocationQueryResult);
                break;
            
                
            case ElementPropertyIds.GeoDataEntityQueryResult:
                this.GeoDataEntityQueryResults.Add(value as CT_GeoDataEntityQueryResult);
                break;
            
                
            case ElementPropertyIds.GeoDataPointToEntityQueryResult:
                this.GeoDataPointToEntityQueryResults.Add(value as CT_GeoDataPointToEntityQueryResult);
                break;
            
                
            case ElementPropertyIds.GeoChildEntitiesQueryResult:
                this.GeoChildEntitiesQueryResults.Add(value as CT_GeoChildEntitiesQueryResult);
                break;
        }
    }
   

	#region Misc

	/// <summary>
	/// Returns the runtime type name, e.g. "CT_Clear".
	/// </summary>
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

#endregion CT_Clear
}
