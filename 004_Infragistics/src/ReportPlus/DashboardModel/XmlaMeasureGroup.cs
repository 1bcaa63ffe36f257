/*
 * Identifies an XMLA measure group by catalog, cube, name and caption, with a field-by-field copy
 * for Clone and a writer that turns it into a JSON dictionary.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DashboardModel{public class XmlaMeasureGroup:IDashboardModelObject,IJSONSerializable{public string CatalogName{ get; set;}
public string CubeName{ get; set;}
public string Name{ get; set;}
public string Caption{ get; set;}
public XmlaMeasureGroup(){}
public XmlaMeasureGroup(XmlaMeasureGroup other){this.CatalogName=other.CatalogName;this.CubeName=other.CubeName;this.Name=other.Name;this.Caption=other.Caption;}
public object Clone(){return new XmlaMeasureGroup(this);}
/// <summary>
/// Writes all four keys without null checks, leaving the handling of null values to SaveObject.
/// </summary>
public Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=new Dictionary<string,object>();JsonUtility.SaveObject(dictionary,"CatalogName",this.CatalogName);JsonUtility.SaveObject(dictionary,"CubeName",this.CubeName);JsonUtility.SaveObject(dictionary,"Name",this.Name);JsonUtility.SaveObject(dictionary,"Caption",this.Caption);return dictionary;}}}
