/*
 * Builds the chart-ex object model for geography query results and axis settings as XML elements
 * are read, with one handler per element. Each handler casts the part manager and asks Get for the
 * object of the expected parent type; if Get returns null, the handler returns without changing
 * anything. The handler then creates or reads the child and attaches it to that parent. Handlers
 * that call Push make the new object available to the handlers of nested elements, which find it
 * with Get. So the outer element's handler must run before the handlers of the elements inside it.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        #region Internal Methods

        /// <summary>
        /// The wrapper takes the CT_Clear's own collection rather than a copy. Results that
        /// LoadGeoDataPointToEntityQueryResult later adds through the pushed wrapper therefore land
        /// directly in clear.GeoDataPointToEntityQueryResults. The wrapper itself is never stored
        /// on clear.
        /// </summary>
        public static void LoadGeoDataPointToEntityQueryResults(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Clear clear = Get<CT_Clear>(p, true);
            if (clear == null)
                return;

            CT_GeoDataPointToEntityQueryResults queryResults = new CT_GeoDataPointToEntityQueryResults();

            queryResults.GeoDataPointToEntityQueryResult = clear.GeoDataPointToEntityQueryResults;

            Push(p, queryResults);
        }

        /// <summary>
        /// Uses the same collection-sharing pattern as LoadGeoDataPointToEntityQueryResults.
        /// Results added through the pushed wrapper go into clear.GeoChildEntitiesQueryResults.
        /// </summary>
        public static void LoadGeoChildEntitiesQueryResults(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Clear clear = Get<CT_Clear>(p, true);
            if (null == clear)
                return;

            CT_GeoChildEntitiesQueryResults childEntityQueryResults = new CT_GeoChildEntitiesQueryResults();

            childEntityQueryResults.GeoChildEntitiesQueryResult = clear.GeoChildEntitiesQueryResults;

            Push(p, childEntityQueryResults);
        }

        /// <summary>
        /// Adds a new entry to the parent list for each element, so repeated elements build up in
        /// document order. The entry is pushed so that LoadGeoLocationQuery and LoadGeoLocations
        /// can attach their parts to it.
        /// </summary>
        public static void LoadGeoLocationQueryResult(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoLocationQueryResults queryResults = Get<CT_GeoLocationQueryResults>(p, true);
            if (queryResults == null)
                return;

            CT_GeoLocationQueryResult queryResult = new CT_GeoLocationQueryResult();

            queryResults.GeoLocationQueryResult.Add(queryResult);
            Push(p, queryResult);
        }

        /// <summary>
        /// Attaches an empty CT_GeoLocationQuery and reads nothing from the element. It is not
        /// pushed, so nested elements find no query object as their parent.
        /// </summary>
        public static void LoadGeoLocationQuery(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoLocationQueryResult queryResult = Get<CT_GeoLocationQueryResult>(p, true);
            if (queryResult == null)
                return;

            CT_GeoLocationQuery geoLocationQuery = new CT_GeoLocationQuery();

            queryResult.GeoLocationQuery = geoLocationQuery;
        }

        /// <summary>
        /// Pushed so that LoadGeoLocation can find the container. Because GeoLocations is a single
        /// property, a second such element under the same result replaces the first.
        /// </summary>
        public static void LoadGeoLocations(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoLocationQueryResult queryResult = Get<CT_GeoLocationQueryResult>(p, true);
            if (queryResult == null)
                return;

            CT_GeoLocations geoLocations = new CT_GeoLocations();

            queryResult.GeoLocations = geoLocations;

            Push(p, geoLocations);
        }

        /// <summary>
        /// The container holds one location, not a list. When the element repeats, the last one
        /// read is kept. The location is pushed so that LoadAddress can fill in its address.
        /// </summary>
        public static void LoadGeoLocation(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoLocations geoLocations = Get<CT_GeoLocations>(p, true);
            if (geoLocations == null)
                return;

            CT_GeoLocation geoLocation = new CT_GeoLocation();

            geoLocations.GeoLocation = geoLocation;

            Push(p, geoLocation);
        }

        /// <summary>
        /// CT_Address.Read builds the address from the current element. The address is assigned
        /// directly and not pushed, so nested content is handled inside Read and not by other
        /// handlers.
        /// </summary>
        public static void LoadAddress(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoLocation geoLocation = Get<CT_GeoLocation>(p, true);
            if (geoLocation == null)
                return;

            CT_Address address = CT_Address.Read(p);

            geoLocation.Address = address;
        }

        /// <summary>
        /// Appends one result per element to the list owned by the pushed
        /// CT_GeoDataEntityQueryResults. The result is pushed so that LoadGeoDataEntityQuery and
        /// LoadGeoData can attach to it.
        /// </summary>
        public static void LoadGeoDataEntityQueryResult(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataEntityQueryResults queryResults = Get<CT_GeoDataEntityQueryResults>(p, true);
            if (null == queryResults)
                return;

            CT_GeoDataEntityQueryResult queryResult = new CT_GeoDataEntityQueryResult();

            queryResults.GeoDataEntityQueryResult.Add(queryResult);

            Push(p, queryResult);
        }

        /// <summary>
        /// Read returns the entity type and ID through out parameters. The query object is then
        /// built from them and attached to the current result.
        /// </summary>
        public static void LoadGeoDataEntityQuery(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataEntityQueryResult queryResult = Get<CT_GeoDataEntityQueryResult>(p, true);
            if (null == queryResult)
                return;

            ST_EntityType entityType;
            string entityID;

            CT_GeoDataEntityQuery.Read(p, out entityType, out entityID);

            CT_GeoDataEntityQuery query = new CT_GeoDataEntityQuery()
            {
                EntityId = entityID,
                EntityType = entityType,
            };

            queryResult.GeoDataEntityQuery = query;
        }

        /// <summary>
        /// The geography data is pushed so that LoadGeoPolygons and LoadCopyrights can expose its
        /// collections.
        /// </summary>
        public static void LoadGeoData(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataEntityQueryResult queryResult = Get<CT_GeoDataEntityQueryResult>(p, true);
            if (null == queryResult)
                return;

            CT_GeoData geoData = CT_GeoData.Read(p);

            queryResult.GeoData = geoData;

            Push(p, geoData);
        }

        /// <summary>
        /// Uses the same sharing pattern as the other wrappers. The pushed CT_GeoPolygons holds
        /// geoData's polygon collection, so LoadGeoPolygon adds polygons straight into
        /// geoData.GeoPolygons.
        /// </summary>
        public static void LoadGeoPolygons(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoData geoData = Get<CT_GeoData>(p, true);
            if (null == geoData)
                return;

            CT_GeoPolygons geoPolygons = new CT_GeoPolygons();

            geoPolygons.GeoPolygon = geoData.GeoPolygons;

            Push(p, geoPolygons);
        }

        public static void LoadCopyrights(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoData geoData = Get<CT_GeoData>(p, true);
            if (null == geoData)
                return;

            CT_Copyrights copyrights = new CT_Copyrights();

            copyrights.Copyright = geoData.Copyrights;

            Push(p, copyrights);
        }

        /// <summary>
        /// Each polygon element is read in full by CT_GeoPolygon.Read and appended. Repeated
        /// elements keep their document order.
        /// </summary>
        public static void LoadGeoPolygon(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoPolygons geoPolygons = Get<CT_GeoPolygons>(p, true);
            if (null == geoPolygons)
                return;

            CT_GeoPolygon geoPolygon = CT_GeoPolygon.Read(p);

            geoPolygons.GeoPolygon.Add(geoPolygon);
        }

        public static void LoadCopyright(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Copyrights copyrights = Get<CT_Copyrights>(p, true);
            if (null == copyrights)
                return;


            string copyright = GetString(p);

            copyrights.Copyright.Add(copyright);
        }

        /// <summary>
        /// One result is added per element to the list shared with the CT_Clear. It is pushed so
        /// that the point-query and point-to-entity-query handlers can attach to it.
        /// </summary>
        public static void LoadGeoDataPointToEntityQueryResult(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataPointToEntityQueryResults queryResults = Get<CT_GeoDataPointToEntityQueryResults>(p, true);
            if (null == queryResults)
                return;

            CT_GeoDataPointToEntityQueryResult queryResult = new CT_GeoDataPointToEntityQueryResult();

            queryResults.GeoDataPointToEntityQueryResult.Add(queryResult);

            Push(p, queryResult);
        }

        /// <summary>
        /// Read parses the point query from the current element, and the result stores it directly
        /// without pushing it.
        /// </summary>
        public static void LoadGeoDataPointQuery(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataPointToEntityQueryResult queryResult = Get<CT_GeoDataPointToEntityQueryResult>(p, true);
            if (null == queryResult)
                return;

            CT_GeoDataPointQuery geoDataPointQuery = CT_GeoDataPointQuery.Read(p);

            queryResult.GeoDataPointQuery = geoDataPointQuery;
        }

        /// <summary>
        /// The same pattern as LoadGeoDataPointQuery, filling the other query slot of the same
        /// result.
        /// </summary>
        public static void LoadGeoDataPointToEntityQuery(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoDataPointToEntityQueryResult queryResult = Get<CT_GeoDataPointToEntityQueryResult>(p, true);
            if (null == queryResult)
                return;

            CT_GeoDataPointToEntityQuery pointToEntityQuery = CT_GeoDataPointToEntityQuery.Read(p);

            queryResult.GeoDataPointToEntityQuery = pointToEntityQuery;
        }

        /// <summary>
        /// Appends a result to the list shared with CT_Clear and pushes it for
        /// LoadGeoChildEntitiesQuery and LoadGeoChildEntities.
        /// </summary>
        public static void LoadGeoChildEntitiesQueryResult(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoChildEntitiesQueryResults queryResults = Get<CT_GeoChildEntitiesQueryResults>(p, true);
            if (null == queryResults)
                return;

            CT_GeoChildEntitiesQueryResult queryResult = new CT_GeoChildEntitiesQueryResult();

            queryResults.GeoChildEntitiesQueryResult.Add(queryResult);

            Push(p, queryResult);
        }

        /// <summary>
        /// Unlike most handlers here, this one reads the element's attributes before it looks up
        /// the parent. The read therefore happens even when no parent result is found.
        /// </summary>
        public static void LoadGeoChildEntitiesQuery(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            string entityID;

            CT_GeoChildEntitiesQuery.Read(p, out entityID);

            CT_GeoChildEntitiesQuery geoChildEntitiesQuery = new CT_GeoChildEntitiesQuery()
            {
                EntityId = entityID
            };

            CT_GeoChildEntitiesQueryResult queryResult = Get<CT_GeoChildEntitiesQueryResult>(p, true);
            if (null == queryResult)
                return;

            queryResult.GeoChildEntitiesQuery = geoChildEntitiesQuery;

            // The query is pushed so that LoadGeoChildTypes can find it and expose its child-type
            // list.
            Push(p, geoChildEntitiesQuery);
        }

        /// <summary>
        /// The wrapper takes the result's GeoChildEntities collection, so hierarchy entities added
        /// by LoadGeoHierarchyEntity end up on the query result.
        /// </summary>
        public static void LoadGeoChildEntities(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoChildEntitiesQueryResult queryResult = Get<CT_GeoChildEntitiesQueryResult>(p, true);
            if (null == queryResult)
                return;

            CT_GeoChildEntities geoChildEntities = new CT_GeoChildEntities();

            geoChildEntities.GeoHierarchyEntity = queryResult.GeoChildEntities;

            Push(p, geoChildEntities);
        }

        /// <summary>
        /// The pushed CT_GeoChildTypes shares the query's GeoChildTypes list, so each type that
        /// LoadEntityType parses is stored on the query.
        /// </summary>
        public static void LoadGeoChildTypes(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoChildEntitiesQuery geoChildEntitiesQuery = Get<CT_GeoChildEntitiesQuery>(p, true);
            if (null == geoChildEntitiesQuery)
                return;

            CT_GeoChildTypes geoChildTypes = new CT_GeoChildTypes();

            geoChildTypes.EntityType = geoChildEntitiesQuery.GeoChildTypes;

            Push(p, geoChildTypes);
        }

        public static void LoadEntityType(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoChildTypes geoChildType = Get<CT_GeoChildTypes>(p, true);
            if (null == geoChildType)
                return;

            // The element's text is parsed as an ST_EntityType.
            string entityTypeString = GetString(p);

            ST_EntityType entityType;
            // The parse ignores case, so text that differs from a member name only in letter case
            // still matches. Text that matches no name falls back to Unsupported, so the list
            // always gains exactly one entry per element. Enum.TryParse also accepts numeric text,
            // so "3" becomes the value 3 whether or not a member has that value.
            if (!Enum.TryParse(entityTypeString, true, out entityType))
            {
                entityType = ST_EntityType.Unsupported;
            }

            geoChildType.EntityType.Add(entityType);
        }

        /// <summary>
        /// Each hierarchy entity is read in full by CT_GeoHierarchyEntity.Read and appended in
        /// document order.
        /// </summary>
        public static void LoadGeoHierarchyEntity(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_GeoChildEntities geoChildEntities = Get<CT_GeoChildEntities>(p, true);
            if (null == geoChildEntities)
                return;

            CT_GeoHierarchyEntity geoHierarchyEntity = CT_GeoHierarchyEntity.Read(p);

            geoChildEntities.GeoHierarchyEntity.Add(geoHierarchyEntity);
        }

        /// <summary>
        /// Reads one index per element into the pushed CT_Subtotals. When ReadIdx yields no value,
        /// nothing is added, so the list holds only indexes that were actually read.
        /// </summary>
        public static void LoadIdx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Subtotals subtotals = Get<CT_Subtotals>(p, true);
            if (null == subtotals)
                return;

            uint? idx = CT_Subtotals.ReadIdx(p);

            if (idx.HasValue)
                subtotals.Idx.Add(idx.Value);
        }

        /// <summary>
        /// The gap width comes back through an out parameter and is wrapped in a new scaling
        /// object. Each element replaces any category scaling set earlier on the same axis.
        /// </summary>
        public static void LoadCatScaling(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            ST_GapWidthRatio gapWidthRatio;

            CT_CategoryAxisScaling.Read(p, out gapWidthRatio);

            CT_CategoryAxisScaling catScaling = new CT_CategoryAxisScaling()
            {
                GapWidth = gapWidthRatio
            };


            axis.CatScaling = catScaling;
        }

        /// <summary>
        /// Value scaling is read in full by CT_ValueAxisScaling.Read and assigned directly to the
        /// axis.
        /// </summary>
        public static void LoadValScaling(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            CT_ValueAxisScaling valScaling = CT_ValueAxisScaling.Read(p);

            axis.ValScaling = valScaling;
        }

        /// <summary>
        /// The unit is nullable, and the value from Read is stored unchanged, whether it is set or
        /// null. The units object is pushed so that nested elements can attach to it.
        /// </summary>
        public static void LoadUnits(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            ST_AxisUnit? unit;
            CT_AxisUnits.Read(p, out unit);

            CT_AxisUnits units = new CT_AxisUnits()
            {
                Unit = unit
            };

            axis.Units = units;

            Push(p, units);
        }

        /// <summary>
        /// Major and minor gridlines share the CT_Gridlines type. Whichever one was pushed most
        /// recently is the parent that nested gridline content finds.
        /// </summary>
        public static void LoadMajorGridlines(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            CT_Gridlines gridlines = new CT_Gridlines();

            axis.MajorGridlines = gridlines;

            Push(p, gridlines);
        }

        /// <summary>
        /// Mirrors LoadMajorGridlines but stores the object in the axis's MinorGridlines slot.
        /// </summary>
        public static void LoadMinorGridlines(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            CT_Gridlines gridlines = new CT_Gridlines();

            axis.MinorGridlines = gridlines;

            Push(p, gridlines);
        }

        /// <summary>
        /// The tick-mark type is read before the axis is looked up, so the element is parsed even
        /// if there is no current axis. In that case the result is dropped.
        /// </summary>
        public static void LoadMajorTickMarks(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager p = partManager as ObjectModelChartExPartManager;

            ST_TickMarksType? tickType;

            CT_TickMarks.Read(p, out tickType);

            CT_TickMarks tickMarks = new CT_TickMarks()
            {
                Type = tickType
            };

            CT_Axis axis = Get<CT_Axis>(p, true);
            if (null == axis)
                return;

            // The tick marks are stored on the axis and then pushed so that nested elements can
            // attach to them.
            axis.MajorTickMarks = tickMarks;

            Push(p, tickMarks);
        }
        #endregion //Internal Methods
    }
}
