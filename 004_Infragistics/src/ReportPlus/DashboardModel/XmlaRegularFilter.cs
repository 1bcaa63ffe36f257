using System.Collections.Generic;
namespace Infragistics.ReportPlus.DashboardModel{public class XmlaRegularFilter:Filter,IDashboardModelObject,IJSONSerializable{public XmlaFilterRule FilterRule{ get; set;}
public bool SelectedValuesByMemberCaption{ get; set;}
public bool SelectedValuesUsesContainsOperator{ get; set;}
public XmlaRegularFilter(){}
/// <summary>
/// FilterRule is cloned through CloneUtils, so the copy can be edited without touching the source's
/// rule.
/// </summary>
public XmlaRegularFilter(XmlaRegularFilter other):base(other){this.FilterRule=(XmlaFilterRule)CloneUtils.CloneObject(other.FilterRule);this.SelectedValuesByMemberCaption=other.SelectedValuesByMemberCaption;this.SelectedValuesUsesContainsOperator=other.SelectedValuesUsesContainsOperator;}
/// <summary>
/// Only FilterRule is read here. The two selection flags are set by the copy constructor, but this
/// constructor does not read them and ToJson does not write them.
/// </summary>
public XmlaRegularFilter(IReadOnlyDictionary<string,object>json):base(json){if(Infragistics.ReportPlus.DataLayer.JsonUtility.ContainsKey(json,"FilterRule")){this.FilterRule=XmlaFilterRule.FromJson(Infragistics.ReportPlus.DataLayer.NativeDataLayerUtility.GetJsonObject(json["FilterRule"]));}}
public virtual object Clone(){return new XmlaRegularFilter(this);}
/// <summary>
/// Builds a fresh dictionary instead of extending base.ToJson, so only these four keys are written.
/// </summary>
public override Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=new Dictionary<string,object>();Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(dictionary,"_type",Infragistics.ReportPlus.DataLayer.JsonUtility.GetClassTypeName(this));Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(dictionary,"FilterType",Infragistics.ReportPlus.DashboardModel.DashboardEnumSerialization.WriteFilterEnumType(this.FilterType));Infragistics.ReportPlus.DataLayer.JsonUtility.SaveContainer(dictionary,"SelectedValues",this.SelectedValues);Infragistics.ReportPlus.DataLayer.JsonUtility.SaveJsonObject(dictionary,"FilterRule",this.FilterRule);return dictionary;}}}
