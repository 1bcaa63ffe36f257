/*
 * Turns spreadsheet file resources into browsable data source items. GetFromResource wraps a
 * file's item in a new container item of the spreadsheet data source, which points back to the
 * file through ResourceItem. GetChildren expands such a wrapper by loading the file through the
 * resource manager and asking the parser for its sheet names. It then returns one sheet item per
 * name, with the name stored in the Sheet property. Sheet items and items without a resource go to
 * the base class instead. IsXls lets callers tell an .xls workbook apart by content type or file
 * extension.
 */
using System;
using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Engine;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel
{
    /// <summary>
    /// Describes spreadsheet files as data source items: a file becomes an item that loads its
    /// first sheet, and its children are one item per sheet.
    /// </summary>
    public class ExcelMetadataProvider : BaseFileMetadataProvider
    {
        /// <summary>
        /// Both helpers belong to the provider instance and are used inside the asynchronous
        /// callbacks of GetChildren, after that method has already returned.
        /// </summary>
        private readonly ResourceManager resourceManager = new ResourceManager();
        private readonly ExcelParser parser = new ExcelParser();

        protected override string GetProviderId()
        {
            return ProviderKeys.ExcelProviderKey;
        }

        /// <summary>
        /// A resource is an .xls workbook when its content type or its file extension says so.
        /// </summary>
        public static bool IsXls(ResourceInfo resourceInfo)
        {
            // A null resource counts as not xls, so callers need no null check of their own.
            if (resourceInfo == null)
                return false;
            // The content-type test needs no file name. The extension test ignores case, so
            // "SALES.XLS" matches, and a null FileName only fails that second test.
            return resourceInfo.ContentType == ExcelMetadataConstants.XlsGoogleDriveMimeType
                || (resourceInfo.FileName != null && resourceInfo.FileName.EndsWith(ExcelMetadataConstants.XlsFileExtension, StringComparison.OrdinalIgnoreCase));
        }

        public override MetadataItem GetFromResource(IDataLayerContext context, MetadataProviderResourceRequest request, DataLayerErrorBlock errorHandler)
        {
            var r = request.ResourceItemMetadata;
            // A folder is handed back as it came.
            if (r.DataSourceItem == null)
            {
                return r;
            }
            var dsi = r.DataSourceItem;
            // The wrapper keeps the file item's Id and Title and links to it through ResourceItem;
            // GetChildren later reads that link to load the file.
            var excelDsi = new DataSourceItem();
            excelDsi.Id = dsi.Id;
            excelDsi.Title = dsi.Title;
            excelDsi.ResourceItem = dsi;
            excelDsi.DataSourceId = ProviderKeys.ExcelDataSourceKey;
            excelDsi.HasAsset = false;
            excelDsi.HasTabularData = true;

            // IsContainer makes the wrapper expandable, and expanding it goes through GetChildren
            // below.
            return new MetadataItem()
            {
                DataSource = DashboardModelUtils.GetExcelDataSource(),
                DataSourceItem = excelDsi,
                DisplayName = r.DisplayName,
                HasData = true,
                HasResource = false,
                IsContainer = true,
                ItemType = r.ItemType,
                IconId = r.IconId
            };
        }

        /// <summary>
        /// The children of a file item are its sheets; a sheet item has no children.
        /// </summary>
        public override TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The null-conditional chain leaves resourceItem null when the request has no parent
            // or the parent has no data source item, so those requests take the base path.
            BaseDataSourceItem parent = request.ParentItem?.DataSourceItem;
            BaseDataSourceItem resourceItem = parent?.ResourceItem;
            // Sheet items carry the Sheet property, so they end here as leaves; only a wrapper
            // from GetFromResource goes on to the sheet listing.
            if (resourceItem == null || parent.Properties.ContainsKey(ExcelDataSourceItemProperties.Sheet))
            {
                return base.GetChildren(context, request, handler, errorHandler);
            }
            // The lookup is given no dashboard data sources, only the file item's DataSourceId. A
            // null result is reported, and an empty handle is returned without calling handler.
            BaseDataSource resourceDs = DashboardModelUtils.GetDataSource(new List<BaseDataSource>(), resourceItem.DataSourceId);
            if (resourceDs == null)
            {
                errorHandler(new ReportPlusError("DataSource not found: " + resourceItem.DataSourceId));
                return new TaskHandle();
            }
            var requestContext = new RequestContext();
            requestContext.CopyFromContext(request.Context);
            var resourceRequest = new ProviderResourceRequest(requestContext, null, resourceDs, resourceItem, request.CacheSettings);
            // This handle is returned at once. It gathers the load task now and, once the file has
            // arrived, the sheet-name task added inside the load callback.
            TaskHandle task = new TaskHandle();
            task.AddInternalTask(resourceManager.LoadResource(context, resourceRequest, delegate (ResourceInfo resourceInfo, NativeStreamableResource streamableResource)
            {
                task.AddInternalTask(parser.GetSheetNames(context, resourceInfo, resourceInfo.CacheKey, request.CacheSettings.NotOlderThan, streamableResource.Stream, delegate (CPList sheetNames)
                {
                    var items = new List<MetadataItem>();
                    foreach (string sheetName in sheetNames)
                    {
                        var sheetDsi = new DataSourceItem();
                        // A sheet id joins the parent id, a bar and the sheet name: parent "f1"
                        // and sheet "Sales" give "f1|Sales".
                        sheetDsi.Id = parent.Id + "|" + sheetName;
                        sheetDsi.Title = sheetName;
                        // Each sheet item points at the original file item, not at the wrapper, so
                        // loading a sheet reads the file itself; the Sheet property names which
                        // sheet to read.
                        sheetDsi.ResourceItem = resourceItem;
                        sheetDsi.DataSourceId = ProviderKeys.ExcelDataSourceKey;
                        sheetDsi.HasTabularData = true;
                        sheetDsi.Properties.SetObjectValue(ExcelDataSourceItemProperties.Sheet, sheetName);
                        items.Add(new MetadataItem()
                        {
                            Id = sheetDsi.Id,
                            DataSource = request.ParentItem.DataSource,
                            DataSourceItem = sheetDsi,
                            DisplayName = sheetName,
                            HasData = true,
                            ItemType = ExcelMetadataConstants.SHEET
                        });
                    }
                    // All sheet items arrive in one call, in the parser's order; a failure to load
                    // or parse goes to errorHandler instead.
                    handler(items);
                }, errorHandler));
            }, errorHandler));
            return task;
        }
    }
}
