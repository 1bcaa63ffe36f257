/*
 * Holds a polygon's ID, point count and ring data string, and moves them between element
 * attributes and this object. Read fills out values from the current element, and its one-argument
 * overload wraps them in a new instance. Write always emits numPoints and emits the two strings
 * only when they are non-null.
 */
#region Using directives

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System;
using System.Globalization;

// BTW also look at https://msdn.microsoft.com/en-us/library/mt490432(v=office.15).aspx#Anchor_2

#endregion Using directives

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
#region CT_GeoPolygon

internal class CT_GeoPolygon
{
    #region Members

    
    #endregion //Members

	#region Methods

	#region Attribute Properties

	public string PolygonId { get; set; }

	public int NumPoints { get; set; }

	/// <summary>
	/// PcaRings is kept as the raw attribute text; nothing here decodes it.
	/// </summary>
	public string PcaRings { get; set; }

	#endregion // Attribute Properties

	#region Internal Methods

    static internal CT_GeoPolygon Read(XmlPartManagerBase partManager)
    {
        string  polygonId; 
        int  numPoints; 
        string  pcaRings; 

        Read( partManager,  out polygonId, out numPoints, out pcaRings );

        return new CT_GeoPolygon( ) { NumPoints = numPoints, PcaRings = pcaRings, PolygonId = polygonId };
    }

    /// <summary>
    /// numPoints defaults to 0, so a polygon without that attribute reads as 0 points and is
    /// written back as numPoints="0". Unknown attributes are skipped.
    /// </summary>
    static internal void Read(XmlPartManagerBase partManager, out string polygonId, out int numPoints, out string pcaRings )
    {   
			polygonId = default( string );
			numPoints = default( int );
			pcaRings = default( string );

			foreach ( var attrValue in partManager.XmlReadManager.CurrentElementAttributes )
			{

				QualifiedNameInfo attributeQualifiedName = attrValue.AttributeName;

				switch ( attributeQualifiedName.GetStrictQualifiedName( partManager.DocumentManager ) )
				{
					case "polygonId":
						polygonId = attrValue.Value;
						break; 
					case "numPoints":
						// int.Parse with the invariant culture accepts "128" but throws
						// FormatException on "12.5" and OverflowException past the Int32 range,
						// e.g. on "3000000000".
						numPoints = int.Parse(attrValue.Value, CultureInfo.InvariantCulture);
						break; 
					case "pcaRings":
						pcaRings = attrValue.Value;
						break; 
				}
			}




	}

    /// <summary>
    /// Attributes go out alphabetically: numPoints first, then pcaRings and polygonId when they are
    /// non-null. The element is left open for the caller to finish.
    /// </summary>
    static internal void Write(XmlPartManagerBase partManager, string elementName,  int numPoints, string pcaRings, string polygonId)
    {        
			partManager.XmlWriteManager.WriteStartElement( elementName, "cx");

			string result = ""; 
			string name = null;

			{ 
               
			   // Required
			   name = @"numPoints";
			   result = numPoints.ToString(CultureInfo.InvariantCulture);
			   partManager.XmlWriteManager.WriteAttribute( name, result); 
			}

       
				if (pcaRings != null)
				{  
					name = @"pcaRings";
				
					result = pcaRings; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
		
				if (polygonId != null)
				{  
					name = @"polygonId";
				
					result = polygonId; 
					partManager.XmlWriteManager.WriteAttribute(name,result);
				}
        }

	#region Misc

	/// <summary>
	/// Returns the runtime type name, e.g. "CT_GeoPolygon".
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

	#endregion // Internal Methods

	#endregion // Methods

}

#endregion CT_GeoPolygon
}
