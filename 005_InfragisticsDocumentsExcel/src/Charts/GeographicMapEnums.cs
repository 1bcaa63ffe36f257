namespace Infragistics.Documents.Excel.Charts;

/// <summary>The area a region map covers.</summary>
public enum GeographicMappingArea
{
	Automatic,
	DataOnly,
	PostalCode,
	County,
	State,
	CountryOrRegion,
	MultipleCountriesOrRegions,
	World,
}

/// <summary>The map projection of a region map.</summary>
public enum GeographicMapProjection
{
	Automatic,
	Mercator,
	Miller,
	Robinson,
	Albers,
}

/// <summary>Which region labels a region map shows.</summary>
public enum GeographicMapLabels
{
	None,
	BestFit,
	ShowAll,
	All = ShowAll,
}

/// <summary>How the series of a region map is coloured.</summary>
public enum GeographicMapSeriesColor
{
	Automatic,
	Constant,
	Diverging,
	HSL,
}
