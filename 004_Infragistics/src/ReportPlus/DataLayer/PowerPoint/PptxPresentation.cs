/*
 * Wraps an editable Open XML presentation held in memory. Slides are looked up and removed by
 * their position in the slide id list, which is the order they are shown. Appended slides are
 * placed at the end of that list. The finished document is written out as a copy through SaveAs.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using System;
using System.IO;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.PowerPoint
{
  public class PptxPresentation
  {
    private PresentationDocument _ppt;

    /// <summary>
    /// Returns null when the stream cannot be opened as a presentation, after reporting the error
    /// to errorBlock if one is given. Because AutoSave is off, edits stay in memory until SaveAs.
    /// </summary>
    public static PptxPresentation CreateFromStream(Stream stream, ErrorBlock errorBlock)
    {
      try
      {
        OpenSettings openSettings = new OpenSettings();
        openSettings.AutoSave = false;
        var presentation = PresentationDocument.Open(stream, true, openSettings);
        return new PptxPresentation(presentation);
      }
      catch (Exception e)
      {
        if (errorBlock != null)
        {
          errorBlock(CPError.CreateError(e));
        }
      }
      return null;
    }

    private PptxPresentation(PresentationDocument ppt)
    {
      _ppt = ppt;
    }

    public void SaveAs(String path)
    {
      // Clone writes a copy to path and returns it open; disposing it at once flushes and closes
      // the written file.
      using (OpenXmlPackage presentation = _ppt.Clone(path))
      {
      }
    }

    public PptxSlide GetSlide(int slideIndex)
    {
      // The index is a position in SlideIdList, which the wrapper resolves through its
      // relationship id to the slide part.
      OpenXmlElementList slideIds = _ppt.PresentationPart.Presentation.SlideIdList.ChildElements;
      string relId = ((SlideId)(slideIds[slideIndex])).RelationshipId;
      var part = (SlidePart)(_ppt.PresentationPart.GetPartById(relId));
      return new PptxSlide(_ppt.PresentationPart, part);
    }

    public void RemoveSlide(int slideIndex)
    {
      // Later slides move down one index after each removal.
      SlideId slideId = (SlideId)(_ppt.PresentationPart.Presentation.SlideIdList.ChildElements[slideIndex]);
      // Remove the reference to the slide.
      _ppt.PresentationPart.Presentation.SlideIdList.RemoveChild(slideId);

      // Remove the slide from the relationships.
      _ppt.PresentationPart.DeletePart(slideId.RelationshipId);
    }

    public void AppendSlide(PptxSlide newSlide)
    {

      SlideIdList slideIdList = _ppt.PresentationPart.Presentation.SlideIdList;


      // Insert the new slide into the slide list after the previous slide.
      uint maxSlideId = slideIdList.Cast<SlideId>().Max(x => x.Id.Value);
      SlideId id = slideIdList.AppendChild(new SlideId());
      id.Id = maxSlideId + 1;
      id.RelationshipId = newSlide.RelationshipId;
    }

    public void ClearFileInfo()
    {
      ClearLastModified();
      ClearLastModifiedBy();
      ClearTitle();
    }

    internal void ClearLastModifiedBy()
    {
      _ppt.PackageProperties.LastModifiedBy = null;
    }

    internal void ClearTitle()
    {
      _ppt.PackageProperties.Title = null;
    }

    internal void ClearLastModified()
    {
      // The modified date is set to today at midnight rather than cleared.
      _ppt.PackageProperties.Modified = DateTime.Today;
    }

  }
}
