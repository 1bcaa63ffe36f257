/*
 * Describes local CSV files to the metadata layer. GetFromResource wraps a resource's data source
 * item in a new tabular item that points at the fixed CSV data source built by GetCsvDataSource.
 * Folders are returned unchanged. GetParameters publishes three optional string parameters, date
 * format, encoding and separator, each with a fixed list of allowed values. That list is delivered
 * through the task executor rather than directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine.Util;

namespace Infragistics.ReportPlus.DataLayer.Providers.Csv
{
    public class CsvMetadataProvider : BaseFileMetadataProvider
    {
        public const string CsvDataSourceId = "__CSV";
        public const string CsvProviderId = "CSVLOCALFILEPROVIDER";

        protected override string GetProviderId()
        {
            return CsvProviderId;
        }

        /// <summary>
        /// Builds a new object on each call with the same id and provider that GetFromResource
        /// assigns to its items.
        /// </summary>
        public static DataSource GetCsvDataSource()
        {
            var ds = new DataSource();
            ds.Id = CsvDataSourceId;
            ds.Provider = CsvProviderId;
            return ds;
        }

        public override MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            // The request must carry a ResourceItemMetadata; otherwise the as-cast yields null and
            // the next line throws.
            var r = request.ResourceItemMetadata as ResourceItemMetadata;
            if (r.DataSourceItem == null) // folder
            {
                // A folder is handed back as is, with no CSV item wrapped around it.
                return r;
            }
            var dsi = r.DataSourceItem;            
            var csvDsi = new DataSourceItem();
            csvDsi.Id = dsi.Id;
            csvDsi.Title = dsi.Title;
            // The original item is kept as ResourceItem, while the new item takes its id and title
            // but points at the CSV data source id.
            csvDsi.ResourceItem = dsi;
            csvDsi.DataSourceId = CsvDataSourceId;
            csvDsi.HasAsset = false;
            csvDsi.HasTabularData = true;

            // Display name, item type and icon come from the resource; the data source is replaced
            // with the CSV one.
            var item = new MetadataItem() { 
                DataSource =  CsvMetadataProvider.GetCsvDataSource(),
                DataSourceItem =  csvDsi,
                DisplayName = r.DisplayName,
                HasData = true,
                HasResource = false,
                ItemType = r.ItemType,
                IconId = r.IconId
            };

            return item;
            
        }

        protected override string GetProviderLocalizedName()
        {
            return NativeDataLayerLocalizeUtil.Localize(GetProviderId());
        }

        /// <summary>
        /// All three descriptors are optional strings with fixed valid values and no dynamic
        /// lookup.
        /// </summary>
        public override TaskHandle GetParameters(IDataLayerContext context, MetadataProviderParametersRequest request, DataLayerPropertyDescriptorListSuccessBlock handler,
            DataLayerErrorBlock errorHandler)
        {
            var result = new List<PropertyDescriptor>();
            var p = new PropertyDescriptor();
            p.Name = "DateFormat";
            p.IsRequired = false;
            p.HasDynamicValidValues = false;
            p.Type = PropertyDescriptorType.String;
            p.ValidValues = GetDateFormatValidValues();
            result.Add(p);

            p = new PropertyDescriptor();
            p.Name = "Encoding";
            p.IsRequired = false;
            p.HasDynamicValidValues = false;
            p.Type = PropertyDescriptorType.String;
            p.ValidValues = EncodingUtility.GetValueDescriptorsEncodingTypes();
            result.Add(p);

            p = new PropertyDescriptor();
            p.Name = "Separator";
            p.IsRequired = false;
            p.HasDynamicValidValues = false;
            p.Type = PropertyDescriptorType.String;            
            p.ValidValues = GetSeparatorValidValues();
            result.Add(p);

            // The handler runs on TaskExecutor, so the list arrives after this method has returned
            // its handle.
            context.TaskExecutor.ExecuteAsync(new DataLayerAsyncBlock(() => { handler(result); }), errorHandler);
            return new TaskHandle();            
        }

        /// <summary>
        /// Each value equals its label; the tab separator is listed as the word "TAB", not as a tab
        /// character.
        /// </summary>
        private static List<ValueDescriptor> GetSeparatorValidValues()
        {
            var result = new List<ValueDescriptor>();
            result.Add(new ValueDescriptor(",", ","));
            result.Add(new ValueDescriptor(";", ";"));
            result.Add(new ValueDescriptor("TAB", "TAB"));
            result.Add(new ValueDescriptor("|", "|"));
            return result;
        }

        /// <summary>
        /// Thirteen patterns, date-only ones first and then date-time ones; each pattern is both
        /// value and label.
        /// </summary>
        private static List<ValueDescriptor> GetDateFormatValidValues()
        {
            var result = new List<ValueDescriptor>();
            result.Add(new ValueDescriptor("MM/dd/yyyy", "MM/dd/yyyy"));
            result.Add(new ValueDescriptor("dd/MM/yyyy", "dd/MM/yyyy"));
            result.Add(new ValueDescriptor("yyyy-MM-dd", "yyyy-MM-dd"));
            result.Add(new ValueDescriptor("yyyyMMdd", "yyyyMMdd"));

            result.Add(new ValueDescriptor("MM/dd/yyyy HH:mm", "MM/dd/yyyy HH:mm"));
            result.Add(new ValueDescriptor("dd/MM/yyyy HH:mm", "dd/MM/yyyy HH:mm"));
            result.Add(new ValueDescriptor("dd-MM-yyyy HH:mm", "dd-MM-yyyy HH:mm"));
            result.Add(new ValueDescriptor("yyyy-MM-dd HH:mm:ss Z", "yyyy-MM-dd HH:mm:ss Z"));
            result.Add(new ValueDescriptor("yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss"));
            result.Add(new ValueDescriptor("MM/dd/yyyy hh:mm:ss a", "MM/dd/yyyy hh:mm:ss a"));
            result.Add(new ValueDescriptor("dd-MMM-yyyy hh:mm:ss a", "dd-MMM-yyyy hh:mm:ss a"));
            result.Add(new ValueDescriptor("yyyy-MM-dd HH:mm:ss.S", "yyyy-MM-dd HH:mm:ss.S"));
            result.Add(new ValueDescriptor("yyyy-MM-dd HH:mm:ss.S ZZZZZ", "yyyy-MM-dd HH:mm:ss.S ZZZZZ"));
            return result;
        }        
    }
}
