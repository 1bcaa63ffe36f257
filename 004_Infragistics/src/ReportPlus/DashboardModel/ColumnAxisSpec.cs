/*
 * Holds a column axis title and moves it between this object, a copy and a JSON dictionary. The
 * copy constructor backs Clone, and FromJson wraps the JSON constructor.
 */
using Infragistics.ReportPlus.DataLayer;
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DashboardModel{public class ColumnAxisSpec:IDashboardModelObject,IJSONSerializable{public string Title{ get; set;}
public ColumnAxisSpec(){}
public ColumnAxisSpec(IReadOnlyDictionary<string,object>json){Title=JsonUtility.LoadString(json,"Title");}
public ColumnAxisSpec(ColumnAxisSpec other){this.Title=other.Title;}
public object Clone(){return new ColumnAxisSpec(this);}
/// <summary>
/// A null Title is left out of the output.
/// </summary>
public Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=new Dictionary<string,object>();if(this.Title!=null){JsonUtility.SaveObject(dictionary,"Title",this.Title);}return dictionary;}
public static ColumnAxisSpec FromJson(IReadOnlyDictionary<string,object>json){return new ColumnAxisSpec(json);}}}
