/*
 * A string filter rule for XMLA sources: a rule type plus a comparison value, layered on
 * XmlaFilterRule, with copy, clone and JSON round-trip support; a new rule starts with rule type
 * None.
 */
using System.Collections.Generic;
namespace Infragistics.ReportPlus.DashboardModel{public class XmlaStringFilterRule:XmlaFilterRule,IDashboardModelObject,IJSONSerializable{public DashboardStringRuleType RuleType{ get; set;}
public string Value{ get; set;}
public XmlaStringFilterRule():base(){this.RuleType=DashboardStringRuleType.None;}
public XmlaStringFilterRule(XmlaStringFilterRule other):base(other){this.RuleType=other.RuleType;this.Value=other.Value;}
/// <summary>
/// The base constructor reads its part of the dictionary first, and then RuleType and Value are
/// read from the same dictionary.
/// </summary>
public XmlaStringFilterRule(IReadOnlyDictionary<string,object>json):base(json){this.RuleType=Infragistics.ReportPlus.DashboardModel.DashboardEnumDeserialization.ReadStringRuleType(Infragistics.ReportPlus.DataLayer.JsonUtility.LoadString(json,"RuleType"));this.Value=Infragistics.ReportPlus.DataLayer.JsonUtility.LoadString(json,"Value");}
public virtual object Clone(){return new XmlaStringFilterRule(this);}
/// <summary>
/// This builds a fresh dictionary rather than extending the base output, so only _type, RuleType
/// and Value are written, with the _type name taken from the runtime object.
/// </summary>
public override Dictionary<string,object>ToJson(){Dictionary<string,object>dictionary=new Dictionary<string,object>();Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(dictionary,"_type",Infragistics.ReportPlus.DataLayer.JsonUtility.GetClassTypeName(this));Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(dictionary,"RuleType",Infragistics.ReportPlus.DashboardModel.DashboardEnumSerialization.WriteStringRuleType(this.RuleType));Infragistics.ReportPlus.DataLayer.JsonUtility.SaveObject(dictionary,"Value",this.Value);return dictionary;}}}
