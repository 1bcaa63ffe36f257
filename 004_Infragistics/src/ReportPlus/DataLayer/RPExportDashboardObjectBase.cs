/*
 * Holds the settings for exporting a dashboard and round-trips them through a JSON-style
 * dictionary: ToJson writes each setting, and the JSON constructor reads them back. The settings
 * cover format, title, data, filters, captures, logo, and page and CSV options. Image conversion
 * and creation of data entries are virtual hooks, so a subclass decides how the logo's base64 text
 * maps to an image object and which data-object type is built. EvaluatedFilters gives a copy of
 * Filters in which each non-custom date filter is replaced by a fixed custom range, computed with
 * the user's time zone when one is set.
 */
using System.Collections.Generic;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Engine;
using Infragistics.ReportPlus.DashboardModel;
using System;
using SkiaSharp;

namespace Infragistics.ReportPlus.DataLayer
{
    public class RPExportDashboardObjectBase
    {
        public string Format { get; set;}
        public string Title { get; set; }
        public string Description { get; set; }
        public CPList Data { get; set; }

        public CPList Filters { get; set; }

        public CPList Captures { get; set; }

        public string PoweredBy { get; set; }

        public string CreatedBy { get; set; }

        public int Color { get; set; }
        /// <summary>
        /// Untyped so the image type is up to a subclass. With the default hooks it simply holds
        /// the base64 string, because both conversions pass it through.
        /// </summary>
        public object LogoObj { get; set; }

        public string DefaultLogoName { get; set; }

        public bool IsLandscape { get; set; }
        /// <summary>
        /// Values for IncludeVisualizationExcel. The non-JSON constructors start with
        /// INCLUDEVISUALIZATION_INCLUDE.
        /// </summary>
        public static readonly int INCLUDEVISUALIZATION_INCLUDE = 0;
        public static readonly int INCLUDEVISUALIZATION_DIFFSHEET = 1;
        public static readonly int INCLUDEVISUALIZATION_DONTINCLUDE = 2;

        public int IncludeVisualizationExcel { get; set; }

        public string DataLanguage { get; set; }

        public string UserLanguage { get; set; }

        public bool IncludeFrontPage { get; set; }

        public string UserTimeZone { get; set; }

        public bool IncludeFiltersSummaryPage { get; set; }

        public bool UseFormattedValuesForCsv { get; set; }
        public static readonly int CSV_USE_FORMATTED_VALUES = 0;
        public static readonly int CSV_USE_RAW_VALUES = 1;


        /// <summary>
        /// Rebuilt on every read, so each access returns a new list. Returns null when Filters is
        /// null.
        /// </summary>
        public CPList EvaluatedFilters
        {
            get
            {
                return EvaluateDateFilterRanges(Filters);
            }
        }

        /// <summary>
        /// Keeps the order and count of the input. Non-date filters and CustomRange date filters
        /// are added as the same objects, and other date filters are replaced by new copies.
        /// Example: [text filter, date filter with a relative rule] gives [the same text filter, a
        /// new CustomRange date filter].
        /// </summary>
        private CPList EvaluateDateFilterRanges(CPList filtersList)
        {
            CPList evaluatedFiltersList = null;

            if(filtersList != null)
            {
                evaluatedFiltersList = new CPList();

                for (int i = 0; i < filtersList.Count; i++)
                {
                    if (filtersList[i] is DateGlobalFilter)
                    {
                        DateGlobalFilter dF = (DateGlobalFilter)filtersList[i];

                        if (dF.RuleType != DashboardDateRuleType.CustomRange)
                        {
                            evaluatedFiltersList.Add(ConvertToCustomDateRange(dF));
                        }
                        else
                        {
                            evaluatedFiltersList.Add(dF);
                        }
                    }
                    else
                    {
                        evaluatedFiltersList.Add(filtersList[i]);
                    }
                }
            }
            

            return evaluatedFiltersList;
        }

        /// <summary>
        /// FilterUtility computes the concrete range. It is told whether UserTimeZone is set and is
        /// given a callback that shifts a DateTime into that zone. The new filter keeps only Id,
        /// Title and IncludeToday from the original, and its other properties take their defaults.
        /// </summary>
        DateGlobalFilter ConvertToCustomDateRange(DateGlobalFilter filter)
        {
            DateRange filterRange = FilterUtility.GetDateRangeForFilter(filter, UserTimeZone != null, new ObjectForObjectBlock((object dt) => { return NativeDataLayerUtility.ApplyTimeZone((DateTime)dt, UserTimeZone); }));

            return new DateGlobalFilter()
            {
                Id = filter.Id,
                RuleType = DashboardDateRuleType.CustomRange,
                CustomDateRange = new DateRange(filterRange.From, filterRange.To),
                IncludeToday = filter.IncludeToday,
                Title = filter.Title
            };
        }

        /// <summary>
        /// A null title becomes empty. Options start as landscape, with the front page and the
        /// filters summary page included, visualizations included in Excel, and formatted CSV
        /// values.
        /// </summary>
        public RPExportDashboardObjectBase(string format, string title, string description, CPList data, CPList filters, string userTimeZone)
        {
            Title = title == null ? "" : title;
            Description = description;
            Data = data;
            Filters = filters;
            Format = format;
            IncludeVisualizationExcel = RPExportDashboardObjectBase.INCLUDEVISUALIZATION_INCLUDE;
            IsLandscape = true;
            IncludeFrontPage = true;
            UserTimeZone = userTimeZone;
            IncludeFiltersSummaryPage = true;
            UseFormattedValuesForCsv = true;
        }

        /// <summary>
        /// Chains to the shorter constructor for its defaults. UserTimeZone is then assigned again
        /// with the same value.
        /// </summary>
        public RPExportDashboardObjectBase(string format, string title, string description, CPList data, CPList filters, CPList captures, string poweredBy, string createdBy, string userLanguage, string userTimeZone) : this(format, title, description, data,
            filters, userTimeZone)
        {
            Captures = captures;
            PoweredBy = poweredBy;
            CreatedBy = createdBy;
            UserLanguage = userLanguage;
            UserTimeZone = userTimeZone;
        }

        /// <summary>
        /// Reads settings written by ToJson. A missing "Data" key leaves Data as an empty list;
        /// Filters, Captures, CreatedBy, PoweredBy and Logo stay null when their keys
        /// are absent.
        /// </summary>
        public RPExportDashboardObjectBase(IReadOnlyDictionary<string, object> json)
        {
            IncludeFrontPage = JsonUtility.LoadBool(json, "IncludeFrontPage", true);
            Title = JsonUtility.LoadString(json, "Title", "");
            Description = JsonUtility.LoadString(json, "Description", "");

            Data = new CPList();
            // Each entry must be a Dictionary<string, object>. CreateExportDataObject is virtual
            // and is called from this constructor, so a subclass override runs before the subclass
            // constructor body.
            CPList dataList = (CPList)JsonUtility.LoadObject(json, "Data");
            for(int i = 0; dataList != null && i < dataList.Count; i++)
            {
                Data.Add(CreateExportDataObject((Dictionary<string, object>)dataList[i]));
            }

            if (JsonUtility.ContainsKey(json, "Filters"))
            {
                Filters = new CPList();

                CPList filtersList = (CPList)JsonUtility.LoadObject(json, "Filters");
                // Count is read with no null check, so a present "Filters" key must hold a list.
                // Each entry is rebuilt with GlobalFilter.FromJson.
                for(int i=0; i < filtersList.Count; i++)
                {
                    Filters.Add(GlobalFilter.FromJson(NativeDataLayerUtility.GetJsonObject(filtersList[i])));
                }
            }

            if (JsonUtility.ContainsKey(json, "Captures"))
            {
                Captures = new CPList();

                CPList capturesList = (CPList)JsonUtility.LoadObject(json, "Captures");
                for (int i = 0; i < capturesList.Count; i++)
                {
                    Captures.Add(CreateExportDataObject((Dictionary<string, object>)capturesList[i]));
                }
            }

            if (JsonUtility.ContainsKey(json, "CreatedBy"))
            {
                CreatedBy = JsonUtility.LoadString(json, "CreatedBy");
            }

            if (JsonUtility.ContainsKey(json, "PoweredBy"))
            {
                PoweredBy = JsonUtility.LoadString(json, "PoweredBy");
            }

            Format = JsonUtility.LoadString(json, "Format");
            Color = JsonUtility.LoadInt(json, "Color");
            if (JsonUtility.ContainsKey(json, "Logo"))
            {
                string logoStr = JsonUtility.LoadString(json, "Logo");
                // Goes through the virtual hook, so the logo's type depends on the subclass. The
                // base keeps the string, and the SkiaSharp subclass produces a bitmap.
                LogoObj = ConvertBase64StringToImage(logoStr);
            }
            // From here on, the values are read without the explicit fallbacks given to
            // IncludeFrontPage, Title and Description above. What a missing key yields is up to
            // JsonUtility.
            DefaultLogoName = JsonUtility.LoadString(json, "DefaultLogoName");

            IsLandscape = JsonUtility.LoadBool(json, "IsLandscape");
            IncludeVisualizationExcel = JsonUtility.LoadInt(json, "IncludeVisualizationExcel");
            DataLanguage = JsonUtility.LoadString(json, "DataLanguage");
            UserLanguage = JsonUtility.LoadString(json, "UserLanguage");
            UserTimeZone = JsonUtility.LoadString(json, "UserTimeZone");
            IncludeFiltersSummaryPage = JsonUtility.LoadBool(json, "IncludeFiltersSummaryPage");
            UseFormattedValuesForCsv = JsonUtility.LoadBool(json, "UseFormattedValuesForCsv");
        }

        protected virtual RPExportDataObjectBase CreateExportDataObject(Dictionary<string,object> json)
        {
            return new RPExportDataObjectBase(json);
        }


        /// <summary>
        /// Writes the keys the JSON constructor reads, plus "_type" naming the runtime class. Data
        /// and Captures entries must be RPExportDataObjectBase, and Filters entries GlobalFilter,
        /// or the casts throw. Filters are saved as stored, not as EvaluatedFilters. CreatedBy and
        /// PoweredBy are omitted when null or empty, and Logo when LogoObj is null. On reading, the
        /// constructor then leaves those properties null.
        /// </summary>
        public Dictionary<string, object> ToJson()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            JsonUtility.SaveObject(result, "_type", JsonUtility.GetClassTypeName(this));

            JsonUtility.SaveObject(result, "Format", Format);
            JsonUtility.SaveObject(result, "Title", Title);
            JsonUtility.SaveObject(result, "Description", Description);
            if (Data != null)
            {
                CPList ds = new CPList();
                for (int i = 0; i < Data.Count; i++)
                {
                    ds.Add( ((RPExportDataObjectBase)Data[i]).ToJson());
                }
                JsonUtility.SaveObject(result, "Data", ds);
            }
            if(Filters != null)
            {
                CPList filters = new CPList();
                for(int i = 0; i < Filters.Count; i++)
                {
                    filters.Add(((GlobalFilter)Filters[i]).ToJson());
                }
                JsonUtility.SaveContainer(result, "Filters", filters);
            }
            if(Captures != null)
            {
                CPList captures = new CPList();
                for(int i = 0; i < Captures.Count; i++)
                {
                    captures.Add(((RPExportDataObjectBase)Captures[i]).ToJson());
                }
                JsonUtility.SaveObject(result, "Captures", captures);
            }

            if (!CPStringUtility.IsNullOrEmpty(CreatedBy))
            {
                JsonUtility.SaveObject(result, "CreatedBy", CreatedBy);
            }

            if (!CPStringUtility.IsNullOrEmpty(PoweredBy))
            {
                JsonUtility.SaveObject(result, "PoweredBy", PoweredBy);
            }
            JsonUtility.SaveInt(result, "Color", Color);
            if (LogoObj != null)
            {
                String logoStr = GetBase64ImageData(LogoObj);
                JsonUtility.SaveObject(result, "Logo", logoStr);
            }

            JsonUtility.SaveObject(result, "DefaultLogoName", DefaultLogoName);

            JsonUtility.SaveBool(result, "IsLandscape", IsLandscape);
            JsonUtility.SaveBool(result, "IncludeFrontPage", IncludeFrontPage);
            JsonUtility.SaveInt(result, "IncludeVisualizationExcel", IncludeVisualizationExcel);
            JsonUtility.SaveObject(result, "DataLanguage", DataLanguage);
            JsonUtility.SaveObject(result, "UserLanguage", UserLanguage);
            JsonUtility.SaveObject(result, "UserTimeZone", UserTimeZone);
            JsonUtility.SaveObject(result, "IncludeFiltersSummaryPage", IncludeFiltersSummaryPage);
            JsonUtility.SaveBool(result, "UseFormattedValuesForCsv", UseFormattedValuesForCsv);

            return result;

        }

        /// <summary>
        /// Default hook used by ToJson. It returns the image's ToString, which for the default
        /// string logo is the base64 text itself.
        /// </summary>
        protected virtual string GetBase64ImageData( object image)
        {
            if(image == null)
            {
                return null;
            }
            return image.ToString();
        }

        /// <summary>
        /// Default hook used by the JSON constructor. It keeps the base64 text as the logo object,
        /// so LogoObj round-trips unchanged.
        /// </summary>
        protected virtual object ConvertBase64StringToImage(string base64Image)
        {
            return base64Image;
        }

    }
}
