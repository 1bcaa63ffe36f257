/*
 * Callback delegate types that each receive one list of XMLA metadata objects: dimension elements,
 * dimensions, hierarchies, levels, measure groups, measures or sets. A caller passes one as the
 * success continuation of a listing call, and the list arrives through its single parameter.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer {
    [DontTranslate]
    public delegate void DataLayerXmlaDimensionElementListSuccessBlock( List<XmlaDimensionElement> elements );
    [DontTranslate]
    public delegate void DataLayerXmlaDimensionListSuccessBlock( List<XmlaDimension> dimensions );
    [DontTranslate]
    public delegate void DataLayerXmlaHierarchyListSuccessBlock( List<XmlaHierarchy> measures );
    [DontTranslate]
    public delegate void DataLayerXmlaLevelListSuccessBlock( List<XmlaHierarchyLevel> measures );
    [DontTranslate]
    public delegate void DataLayerXmlaMeasureGroupListSuccessBlock( List<XmlaMeasureGroup> measures );
    [DontTranslate]
    public delegate void DataLayerXmlaMeasureListSuccessBlock( List<XmlaMeasure> measures );
    [DontTranslate]
    public delegate void DataLayerXmlaSetListSuccessBlock( List<XmlaSet> measures );
}
