namespace Infragistics.ReportPlus.DataLayer;

using Api;
using DashboardModel;
using System.Collections.Generic;

/// <summary>
/// Request for XmlaEditorService that will load metadata.
/// </summary>
public class XmlaLoadMetadataRequest : BaseXmlaEditorRequest
{
	/// <summary>
	/// If true it will skip ICubeDataProvider caches.
	/// </summary>
	public bool SkipCache { get; private set; }

	/// <summary>
	/// List of dimensions that we should load in Cubeinfo, if provided.
	/// </summary>
	public List<string> RequiredDimensionElements { get; private set; }

	/// <summary>
	/// List of measures that we should load in Cubeinfo, if provided.
	/// </summary>
	public List<string> RequiredMeasures { get; private set; }

	/// <summary>
	/// XmlaLoadMetadataRequest constructor.
	/// </summary>
	/// <param name="ds">Datasource that we want to execute queries against.</param>
	/// <param name="dsItem">Datasource item that we want to execute queries against.</param>
	/// <param name="skipCache">If set to true it will skip cube data provider caches.</param>
	/// <param name="requiredDimensionElements">List of dimensions that we should load in Cubeinfo.</param>
	/// <param name="requiredMeasures">List of measures that we should load in Cubeinfo.</param>
	public XmlaLoadMetadataRequest(BaseDataSource ds, BaseDataSourceItem dsItem, bool skipCache, List<string> requiredDimensionElements, List<string> requiredMeasures) 
		: base(ds, dsItem, XmlaCubeInfo.DummyCubeInfo.LastSchemaUpdate)
	{
		// These values are stored as given; a null list is kept as null, not replaced by an empty
		// one.
		SkipCache = skipCache;
		// The lists are held by reference, so later changes by the caller are seen by this
		// request.
		RequiredDimensionElements = requiredDimensionElements;
		RequiredMeasures = requiredMeasures;
	}
}
