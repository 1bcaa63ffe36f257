/*
 * Wraps one slide part together with the presentation part that owns it. It edits the slide's XML
 * in place: text tokens, shape fill color, pictures looked up by shape name, and the first table.
 * It can also copy the slide into a new part. Every public edit saves the slide XML back into its
 * part at once. A clone is only shown once PptxPresentation.AppendSlide adds its relationship id
 * to the slide list.
 */
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Infragistics.ReportPlus.DataLayer.PowerPoint
{
  public class PptxSlide
  {
    private PresentationPart _presentationPart;
    private SlidePart _slidePart;

    public PptxSlide(PresentationPart presentationPart, SlidePart slidePart)
    {
      _presentationPart = presentationPart;
      _slidePart = slidePart;
    }

    /// <summary>
    /// The id under which the presentation part refers to this slide part; AppendSlide writes it
    /// into the new slide list entry.
    /// </summary>
    public String RelationshipId
    {
      get
      {
        return _presentationPart.GetIdOfPart(_slidePart);
      }
    }

    public void SetShapeColor(string shapeName, int color)
    {
      foreach (DocumentFormat.OpenXml.Presentation.Shape shape in _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Shape>())
      {
        if (shape.NonVisualShapeProperties.NonVisualDrawingProperties.Name == shapeName)
        {
          // Only the first shape with the name is changed. Its first SolidFill gets an RRGGBB hex
          // value; for example, components 255, 128 and 0 give "FF8000".
          shape.ShapeProperties.ChildElements.First<SolidFill>().RgbColorModelHex.Val = ColorUtility.getRed(color).ToString("X2") + ColorUtility.getGreen(color).ToString("X2") + ColorUtility.getBlue(color).ToString("X2");
          break;
        }
      }
      Save();
    }

    public void ReplaceToken(string token, string newText)
    {
      foreach (DocumentFormat.OpenXml.Drawing.Paragraph paragraph in _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Drawing.Paragraph>())
      {
        ReplaceToken(paragraph, token, newText);
      }
      Save();
    }

    private void ReplaceToken(DocumentFormat.OpenXml.Drawing.Paragraph p, string token, string newText)
    {
      // The runs are copied to a list because replacing elements changes the tree during the loop.
      // A token is only found when it lies whole inside one Text element.
      foreach (DocumentFormat.OpenXml.Drawing.Text text in p.Descendants<DocumentFormat.OpenXml.Drawing.Text>().ToList())
      {
        if (text.Text.Contains(token))
        {
          string newParaText = text.Text.Replace(token, newText);
          text.Parent.ReplaceChild<DocumentFormat.OpenXml.Drawing.Text>(new DocumentFormat.OpenXml.Drawing.Text(newParaText), text);
        }

      }
    }

    public void Save()
    {
      _slidePart.Slide.Save();
    }

    public PptxSlide Clone()
    {
      SlidePart templatePart = _slidePart;
      // The clone is a new part under the presentation with the slide XML copied unchanged and the
      // same layout linked.
      SlidePart clonePart = _presentationPart.AddNewPart<SlidePart>();

      using (Stream templateStream = templatePart.GetStream(FileMode.Open))
      {
        clonePart.FeedData(templateStream);
      }

      clonePart.AddPart(templatePart.SlideLayoutPart);

      foreach (var imagePart in templatePart.ImageParts)
      {
        String sourceRelId = templatePart.GetIdOfPart(imagePart);
        // Each image part is copied under the same relationship id as in the template, so the
        // picture references in the copied XML still resolve.
        ImagePart clonedImagePart = clonePart.AddImagePart(imagePart.ContentType, sourceRelId);
        using (Stream sourceStream = imagePart.GetStream())
        {
          clonedImagePart.FeedData(sourceStream);

        }
      }

      return new PptxSlide(_presentationPart, clonePart);
    }

    public void ReplaceImageWithName(string name, byte[] newImage)
    {
      // The new image part is added before the search, so it stays in the slide even when no
      // picture has that name.
      ImagePart imagePart = AddImage(newImage);

      foreach (DocumentFormat.OpenXml.Presentation.Picture picture in _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Picture>())
      {
        if (picture.NonVisualPictureProperties.NonVisualDrawingProperties.Name == name)
        {
          String relId = _slidePart.GetIdOfPart(imagePart);
          // Only the first picture with the name is pointed at the new image.
          picture.BlipFill.Blip.Embed.Value = relId;
          break;
        }
      }
      Save();
    }

    public void ReplaceImageWithName(string name, byte[] newImage, int imageWidth, int imageHeight)
    {
      ImagePart imagePart = AddImage(newImage);

      foreach (DocumentFormat.OpenXml.Presentation.Picture picture in _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Picture>())
      {
        if (picture.NonVisualPictureProperties.NonVisualDrawingProperties.Name == name)
        {
          String relId = _slidePart.GetIdOfPart(imagePart);
          picture.BlipFill.Blip.Embed.Value = relId;
          DocumentFormat.OpenXml.Drawing.Stretch stretch = picture.BlipFill.ChildElements.First<DocumentFormat.OpenXml.Drawing.Stretch>();
          // Fill rectangle offsets are in thousandths of a percent. A 400×200 logo gives factor 50
          // and a top inset of 50000 (50%), and a 200×400 logo gives the same inset on the right.
          // A square logo is left unchanged, and integer division rounds down: 300×200 gives
          // factor 66, so the inset is 34000.
          if (imageWidth > imageHeight)
          {
            int factor = (imageHeight * 100) / imageWidth;
            stretch.FillRectangle.Top = (100 - factor) * 1000;
          }
          else if (imageWidth < imageHeight)
          {
            int factor = (imageWidth * 100) / imageHeight;
            stretch.FillRectangle.Right = (100 - factor) * 1000;
          }
          break;
        }
      }
      Save();
    }

    private ImagePart AddImage(byte[] image)
    {
      // Each call adds a new image part of PNG type; parts are not reused between calls.
      ImagePart imagePart = _slidePart.AddImagePart(ImagePartType.Png);
      using (MemoryStream stream = new MemoryStream(image))
      {
        imagePart.FeedData(stream);
      }
      return imagePart;
    }

    public void RemoveImageWithName(string name)
    {
      foreach (DocumentFormat.OpenXml.Presentation.Picture picture in _slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.Picture>())
      {
        if (picture.NonVisualPictureProperties.NonVisualDrawingProperties.Name == name)
        {
          // Only the first picture with the name is removed; if none matches, only the save
          // happens.
          picture.Remove();
          break;
        }
      }
      Save();
    }

    public PptxTable GetFirstTable()
    {
      // Takes the slide's first graphic frame; a slide without one throws
      // InvalidOperationException from First.
      return new PptxTable(_slidePart.Slide.Descendants<DocumentFormat.OpenXml.Presentation.GraphicFrame>().First());
    }
  }
}
