/*
 * Lists the immediate contents of one folder under a fixed root directory as metadata items.
 * Subfolders become container folder items and files become resource items that wrap a data source
 * item. Item ids are "local:" plus a slash-separated path relative to the root. When a folder is
 * expanded, its path is read back from the parent id. Results are passed to the success handler
 * synchronously, before the returned handle is created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DashboardModel;

namespace Infragistics.ReportPlus.DataLayer.Providers.Local {

  public class LocalDirectoryMetadataProvider : BaseResourceMetadataProvider {

    /// <summary>
    /// Base directory that every listed path is resolved against; it is set once in the
    /// constructor.
    /// </summary>
    private string rootPath;

    public LocalDirectoryMetadataProvider(string rootDirectory) {
      this.rootPath = rootDirectory;
    }

    public override TaskHandle GetChildren(IDataLayerContext context, MetadataProviderChildrenRequest request, 
      DataLayerMetadataItemListSuccessBlock handler, DataLayerErrorBlock errorHandler) {
      string fullFolderPath;
      string folderPath;

      // A data-source parent means the root itself is listed, and a null folderPath keeps child
      // ids free of a folder prefix. A folder parent's id stores forward slashes, so they are
      // converted to the OS separator before being combined with the root.
      if (request.ParentItem.ItemType == "METADATA-ITEM-TYPE-DATASOURCE") {
        fullFolderPath = rootPath;
        folderPath = null;
      } else {
        folderPath = LocalFileUtils.GetPathFromId(request.ParentItem.Id);
        fullFolderPath = Path.Combine(rootPath, folderPath.Replace('/', Path.DirectorySeparatorChar));
      }

      var resultItems = new List<MetadataItem>();

      const bool isContainer = true;
      // Folders are added before files, so the result holds all subfolders first, each group in
      // enumeration order. Exceptions from enumeration propagate out of this method and do not go
      // through errorHandler.
      foreach (string subdirectory in Directory.EnumerateDirectories(fullFolderPath)) {
        var subdirectoryItem = new MetadataItem();
        subdirectoryItem.DisplayName = Path.GetFileName(subdirectory);
        // Example: folderPath "a/b" with subfolder "c" gives "local:a/b/c", and at the root the
        // same folder gives "local:c".
        subdirectoryItem.Id = "local:" + (folderPath == null ? subdirectoryItem.DisplayName :
          folderPath + "/" + subdirectoryItem.DisplayName);
        subdirectoryItem.DataSource = request.DataSource;
        subdirectoryItem.ItemType = "METADATA-ITEM-TYPE-FOLDER";
        subdirectoryItem.IsContainer = isContainer;
        resultItems.Add(subdirectoryItem);
      }

      foreach (string filePath in Directory.EnumerateFiles(fullFolderPath)) {
        var dsItem = new DataSourceItem();
        dsItem.DataSourceId = request.DataSource.Id;
        dsItem.HasAsset = true;
        dsItem.HasTabularData = false;
        dsItem.Title = Path.GetFileName(filePath);
        dsItem.Id = "local:" + (folderPath == null ? dsItem.Title :
          folderPath + "/" + dsItem.Title);
        // The URI property holds the same id string as the item, so the file can be located again
        // from the data source item alone.
        dsItem.Properties.SetObjectValue("URI", dsItem.Id);
        var fileItem = new ResourceItemMetadata();
        fileItem.ContentType = GetContentType(LocalFileUtils.GetFileExtension(filePath));
        fileItem.DisplayName = dsItem.Title;
        fileItem.Id = dsItem.Id;
        fileItem.DataSource = request.DataSource;
        fileItem.ItemType = "METADATA-ITEM-TYPE-FILE";
        fileItem.HasResource = true;
        fileItem.DataSourceItem = dsItem;
        // The item returned by ProcessFileItem is what gets added, not necessarily fileItem
        // itself.
        resultItems.Add(ProcessFileItem(context, request.Context, fileItem, request.CacheSettings));
      }

      // The handler has already run by now, and the returned handle carries no cancel work.
      handler(resultItems);
      return new TaskHandle();
    }

    protected override string GetMainProviderIcon() {
      return null;
    }

    protected override string GetProviderId() {
      return "LOCALFILE";
    }
  }
}
