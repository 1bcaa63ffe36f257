/*
 * Builds a PowerPoint file for a dashboard from a template embedded in the assembly. The
 * template's first five slides play fixed roles: a front page, then an image slide and a table
 * slide, each with and without a subtitle. Each capture and data item becomes one or more clones
 * of a template slide. Each clone has its text tokens, branding color and logo placeholder filled,
 * then is appended to the deck. Once all content is added, the four template slides are deleted,
 * and so is the front page if it was not requested. The result is written to the output path.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Infragistics.ReportPlus.DataLayer.PowerPoint
{
  public class PptxExporter
  {
    /// <summary>
    /// Token appended to every table slide title; AddTableSlides later replaces it on each slide
    /// with a page suffix such as " (2/4)", or with nothing when there is only one page.
    /// </summary>
    private const string TABLE_PAGE = "@@@_PAGE_@@@";

    string _templateName;
    /// <summary>
    /// These template slides are set in ExportDashboard before any content slide is built;
    /// GetImageSlide and GetDataTableSlide clone them, so they must not run earlier.
    /// </summary>
    PptxSlide _imageTemplateSlide;
    PptxSlide _imageTemplateSlideSub;
    PptxSlide _tableTemplateSlide;
    PptxSlide _tableTemplateSlideSub;

    public PptxExporter(string templateName)
    {
      _templateName = templateName;
    }

    public void ExportDashboard(RPExportDashboardObject dashboardData, string outputPath, ErrorBlock errorBlock)
    {
      // The template is copied into a MemoryStream so the package can be opened for editing in
      // memory; the output reaches disk only through SaveAs.
      Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(_templateName);
      var memoryStream = new MemoryStream();
      stream.CopyTo(memoryStream);
      PptxPresentation presentation = PptxPresentation.CreateFromStream(memoryStream, errorBlock);

      // A null presentation means opening failed; CreateFromStream has already passed the error to
      // errorBlock, and no file is written.
      if (presentation != null)
      {
        presentation.ClearFileInfo();
        if (dashboardData.Logo == null)
        {
          // Supplies a default logo, because this logo is only ever drawn on the front page.
          dashboardData.Logo = ExportUtility.GetDefaultExportLogo(dashboardData.DefaultLogoName);
        }
      
        PptxSlide frontPageSlide = presentation.GetSlide(0);
        if (dashboardData.IncludeFrontPage)
        {
          // The front page gets no subtitle and is the only slide given a logo; every content
          // slide passes a null logo, which removes its BrandingLogo picture.
          SetSlideMetadata(frontPageSlide, dashboardData.CreatedBy, dashboardData.PoweredBy, dashboardData.Title, null,
            dashboardData.Color, dashboardData.Logo);
        }

        // Fixed template order: 1 image, 2 image with subtitle, 3 table, 4 table with subtitle.
        _imageTemplateSlide = presentation.GetSlide(1);
        _imageTemplateSlideSub = presentation.GetSlide(2);
        _tableTemplateSlide = presentation.GetSlide(3);
        _tableTemplateSlideSub = presentation.GetSlide(4);

        CPList captures = dashboardData.Captures;
        if (captures != null && captures.Count > 0)
        {
          for (int i = 0; i < captures.Count; i++)
          {
            RPExportDataObject captureData = (RPExportDataObject)(captures[i]);
            // Captures whose visualization is GRID or PIVOT get no image slide; a capture with no
            // visualization settings is treated as an image.
            if (captureData.VizSettingsObj == null || (captureData.VizSettingsObj.VisualizationType != "GRID" && captureData.VizSettingsObj.VisualizationType != "PIVOT"))
            {
              PptxSlide imageSlide = GetImageSlide(dashboardData.CreatedBy, dashboardData.PoweredBy, captureData.Title, captureData.Subtitle, dashboardData.Color);
              AddImageSlide(presentation, imageSlide, captureData.Capture);
            }
          }
        }


        CPList data = dashboardData.Data;
        // Content slides are appended after the captures, in list order; item types other than
        // DataTable and Image add nothing.
        for (int i = 0; i < data.Count; i++)
        {
          RPExportDataObject dataItem = (RPExportDataObject)(data[i]);
          PptxSlide slide = null;
          switch (dataItem.Type)
          {
            case RPExportDataObjectType.DataTable:
              slide = GetDataTableSlide(dashboardData.CreatedBy, dashboardData.PoweredBy, dataItem.Title, dataItem.Subtitle, dashboardData.Color);
              AddTableSlides(presentation, slide, (ClientDataTable)dataItem.Data);
              break;

            case RPExportDataObjectType.Image:
              slide = GetImageSlide(dashboardData.CreatedBy, dashboardData.PoweredBy, dataItem.Title, dataItem.Subtitle, dashboardData.Color);
              AddImageSlide(presentation, slide, dataItem.Capture);
              break;
            default:
              continue;
          }
        }


        // The templates sit at indexes 1 to 4, and each removal shifts the next one down to index
        // 1, so four removals at index 1 delete all of them. This must happen after every clone
        // has been made.
        presentation.RemoveSlide(1);
        presentation.RemoveSlide(1);
        presentation.RemoveSlide(1);
        presentation.RemoveSlide(1);

        if (!dashboardData.IncludeFrontPage)
        {
          // The front page is removed last, so index 0 still refers to it.
          presentation.RemoveSlide(0);
        }
        presentation.SaveAs(outputPath);
      }
    }

    private void AddImageSlide(PptxPresentation ppt, PptxSlide slide, SKBitmap bitmap)
    {
       slide.ReplaceImageWithName("PicturePlaceholder", NativeDataLayerImageUtility.GetImageFileData(bitmap));
      ppt.AppendSlide(slide);
    }

    private PptxSlide GetImageSlide(string createdBy, string poweredBy, string title, string subtitle, int brandingColor)
    {
      // A non-empty subtitle selects the template laid out for one.
      PptxSlide slide = CPStringUtility.IsNullOrEmpty(subtitle) ? _imageTemplateSlide.Clone() : _imageTemplateSlideSub.Clone();
      SetSlideMetadata(slide, createdBy, poweredBy, title, subtitle, brandingColor, null);
      return slide;
    }

    private PptxSlide GetDataTableSlide(string createdBy, string poweredBy, string title, string subtitle, int brandingColor)
    {
      // Appends the page token so each table page can be numbered after the split.
      title = title + TABLE_PAGE;
      PptxSlide slide = CPStringUtility.IsNullOrEmpty(subtitle) ? _tableTemplateSlide.Clone() : _tableTemplateSlideSub.Clone();
      SetSlideMetadata(slide, createdBy, poweredBy, title, subtitle, brandingColor, null);
      return slide;
    }

    private void SetSlideMetadata(PptxSlide slide, string createdBy, string poweredBy, string title, string subtitle, int brandingColor, SKBitmap logo)
    {
      slide.ReplaceToken("@@@_TITLE_@@@", title);
      // The subtitle token is only replaced when there is text for it.
      if (!CPStringUtility.IsNullOrEmpty(subtitle))
      {
        slide.ReplaceToken("@@@_SUBTITLE_@@@", subtitle);
      }
      slide.ReplaceToken("@@@_AUTHOR_@@@", createdBy);
      slide.ReplaceToken("@@@_POWERED_BY_@@@", poweredBy);
      slide.SetShapeColor("BrandingColorRect", brandingColor);
      if (logo != null)
      {
        // Passing the bitmap's size lets the slide adjust the picture's fill rectangle to the
        // logo's aspect ratio.
        slide.ReplaceImageWithName("BrandingLogo", GetImageBytes(logo), logo.Width, logo.Height);
      }
      else
      {
        slide.RemoveImageWithName("BrandingLogo");
      }
    }

    private static byte[] GetImageBytes(SKBitmap bitmap)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        // Encodes the bitmap as JPEG at quality 100.
        SKImage.FromBitmap(bitmap)
          .Encode(SKEncodedImageFormat.Jpeg, 100)
          .SaveTo(stream);
        return stream.ToArray();
      }
    }

    private void AddTableSlides(PptxPresentation ppt, PptxSlide templateSlide, ClientDataTable dataTable)
    {
      // Columns are capped at 9 (maxRowCount × maxrowHeaderCount) and rows at 12 (maxColCount ×
      // maxColHeaderCount). For example, a table of 30 rows and 20 columns exports only its first
      // 12 rows and 9 columns.
      int maxrowHeaderCount = 1;
      int maxRowCount = 9;
      int totalColCount = Math.Min(maxRowCount * maxrowHeaderCount, dataTable.ColumnCount);
      int maxColHeaderCount = 1;
      int maxColCount = 12;
      int totalRowCount = Math.Min(maxColCount * maxColHeaderCount, dataTable.RowCount);
      PptxTable table = templateSlide.GetFirstTable();
      // The table's width is split evenly among the capped column count; 9 columns each get one
      // ninth.
      long colWidth = table.GetWidth() / totalColCount;
      DocumentFormat.OpenXml.Drawing.GridColumn columnTemplate = table.GetFirstColumn();
      // These template rows are read before the table is emptied: row 0 styles the header, and
      // rows 1 and 2 alternate as body rows.
      DocumentFormat.OpenXml.Drawing.TableRow headerRowTemplate = table.GetRowAtIndex(0);
      DocumentFormat.OpenXml.Drawing.TableRow row1Template = table.GetRowAtIndex(1);
      DocumentFormat.OpenXml.Drawing.TableRow row2Template = table.GetRowAtIndex(2);
      table.RemoveAllColumns();
      table.RemoveAllRows();
      // The emptied table is saved into the template slide so that every clone starts with no rows
      // or columns.
      templateSlide.Save();

      // Estimate total pages to put on titles
      int totalPages = (int)(Math.Ceiling(1.0 * totalRowCount / maxColCount) * Math.Ceiling(1.0 * totalColCount / maxRowCount));
      int currentPage = 0;

      // The outer loop steps through blocks of 12 rows and the inner loop through blocks of 9
      // columns, so pages are numbered row block first.
      for(int rowIndex = 0; rowIndex < totalRowCount; rowIndex += maxColCount)
      {
        int rowCount = Math.Min(maxColCount, totalRowCount - rowIndex);

        for (int colIndex = 0; colIndex < totalColCount; colIndex += maxRowCount)
        {
          currentPage++;
          PptxSlide slide = templateSlide.Clone();
          int colCount = Math.Min(maxRowCount, totalColCount - colIndex);
          CreateTableSlide(slide, dataTable, colIndex, colCount, rowIndex, rowCount, colWidth, columnTemplate, headerRowTemplate, row1Template, row2Template);
          if(totalPages == 1)
          {
            slide.ReplaceToken(TABLE_PAGE, "");
          }
          else
          {
            slide.ReplaceToken(TABLE_PAGE, " (" + currentPage.ToString() + "/" + totalPages.ToString() + ")");
          }
          // The slide XML is saved before the slide is added to the slide list.
          slide.Save();
          ppt.AppendSlide(slide);
        }
      }
    }

    /// <summary>
    /// Fills a cloned slide's empty table: one column per exported data column, a header row of
    /// centered column labels, then body rows with numbers aligned right and all other values
    /// aligned left.
    /// </summary>
    private void CreateTableSlide(PptxSlide slide, ClientDataTable dataTable, int startCol, int colCount, int startRow, int rowCount, long colWidth, 
      DocumentFormat.OpenXml.Drawing.GridColumn columnTemplate,
      DocumentFormat.OpenXml.Drawing.TableRow headerRowTemplate,
      DocumentFormat.OpenXml.Drawing.TableRow row1Template,
      DocumentFormat.OpenXml.Drawing.TableRow row2Template
      )
    {
      PptxTable table = slide.GetFirstTable();

      for (int i = 0; i < colCount; i++)
      {
        table.AddColumn(colWidth, columnTemplate);
      }

      table.StartRow(headerRowTemplate);
      for (int i = 0; i < colCount; i++)
      {
        table.AddRowCell(dataTable.GetColumn(startCol + i).Label, DocumentFormat.OpenXml.Drawing.TextAlignmentTypeValues.Center);
      }
      table.EndRow();

      for (int i = 0; i < rowCount; i++)
      {
        // Striping follows the row's position on this slide, not in the data, so each page's first
        // body row uses row1Template.
        if (i % 2 == 0)
        {
          table.StartRow(row1Template);
        }
        else
        {
          table.StartRow(row2Template);
        }
        for (int j = 0; j < colCount; j++)
        {
          int rowIndex = startRow + i;
          int colIndex = startCol + j;
          table.AddRowCell(dataTable.GetFormattedValue(rowIndex, colIndex), dataTable.GetColumn(colIndex).Type == DashboardModel.DashboardDataType.Number ? DocumentFormat.OpenXml.Drawing.TextAlignmentTypeValues.Right : DocumentFormat.OpenXml.Drawing.TextAlignmentTypeValues.Left);
        }
        table.EndRow();
      }
    }

  }
}
