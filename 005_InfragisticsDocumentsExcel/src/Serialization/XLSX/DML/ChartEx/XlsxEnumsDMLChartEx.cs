namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
    internal enum ST_IntervalClosedSide
    {
        l,
        r,
    }

    /// <summary>
    /// _default uses an underscore instead of @. The underscore is part of the name, so ToString()
    /// yields "_default", unlike "default" from ST_PageSetupOrientation.@default.
    /// </summary>
    internal enum ST_PageOrientation
    {
        _default,
        portrait,
        landscape,
    }

    internal enum ST_SeriesLayout
    {
        boxWhisker,
        clusteredColumn,
        funnel,
        paretoLine,
        regionMap,
        sunburst,
        treemap,
        waterfall,
    }

    internal enum ST_StringDimensionType
    {
        cat,
        colorStr,
    }

    internal enum ST_FormulaDirection
    {
        col,
        row,
    }

    internal enum ST_ParentLabelLayout
    {
        none,
        banner,
        overlapping,
    }

    internal enum ST_RegionLabelLayout
    {
        none,
        bestFitOnly,
        showAll,
    }

    /// <summary>
    /// PascalCase names, unlike the other ChartEx enums. Unsupported is last, at ordinal 11.
    /// </summary>
    internal enum ST_EntityType
    {
        Address,
        AdminDistrict,
        AdminDistrict2,
        AdminDistrict3,
        Continent,
        CountryRegion,
        Locality,
        Ocean,
        Planet,
        PostalCode,
        Region,
        Unsupported,
    }

    /// <summary>
    /// The members range from dataOnly (0) to world (6). Numeric comparisons depend on this
    /// declaration order.
    /// </summary>
    internal enum ST_GeoMappingLevel
    {
        /// <summary>
        /// No data location fields
        /// </summary>
        dataOnly,

        /// <summary>
        /// Postal Code appears in at least one location field
        /// </summary>
        postalCode,

        /// <summary>
        /// County appears in at least one location field
        /// </summary>
        county,

        /// <summary>
        /// State appears in at least one location field
        /// </summary>
        state,

        /// <summary>
        /// Country or Region appears in at least one location field
        /// </summary>
        countryRegion,

        /// <summary>
        /// Multiple countries/regions appear in location fields
        /// </summary>
        countryRegionList,

        /// <summary>
        /// One or more location fields was not recognized
        /// </summary>
        world
    }

    internal enum ST_GeoProjectionType
    {
        mercator,
        miller,
        robinson,
        albers,
    }

    internal enum ST_NumericDimensionType
    {
        val,
        x,
        y,
        size,
        colorVal,
    }

    internal enum ST_PosAlign
    {
        min,
        ctr,
        max
    }

    internal enum ST_TickMarksType
    {
        _in,
        _out,
        cross,
        none,
    }

    internal enum ST_QuartileMethod
    {
        inclusive,
        exclusive
    }

    #region ST_SidePos

    internal enum ST_SidePos
    {
        l,
        t,
        r,
        b,
    }

    #endregion //ST_SidePos
}
