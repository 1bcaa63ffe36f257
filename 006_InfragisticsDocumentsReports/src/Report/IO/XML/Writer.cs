/*
 * Turns a report object tree into an XML document by walking it as a visitor. Write sets up the
 * XmlTextWriter and opens the Report root, and SaveReport writes the report-wide parts in a fixed
 * order before it walks the sections. Each report-wide table (resources, pens, brushes, fonts,
 * styles, patterns) comes from running a collector over the report. The collector is kept in a
 * field so that later writers can emit ids such as "Style2" or references such as "#Pen3" instead
 * of repeating full descriptions. During the section walk, each Process override opens an element
 * and writes its attributes, and the matching Exit override closes it, so the two must stay
 * paired. Default values are omitted, and compound values are written as one compact attribute
 * when they fit, otherwise as child elements after all attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

using Infragistics.Documents.Reports.Utils;
using Infragistics.Documents.Reports.Report.Collectors;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Segment;
using Infragistics.Documents.Reports.Report.QuickText;
using Infragistics.Documents.Reports.Report.QuickList;
using Infragistics.Documents.Reports.Report.QuickTable;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Shapes;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.TOC;
using Infragistics.Documents.Reports.Report.Band;

using PDF = Infragistics.Documents.Reports.Report.Preferences.PDF;
using XPS = Infragistics.Documents.Reports.Report.Preferences.XPS;
using Printing = Infragistics.Documents.Reports.Report.Preferences.Printing;

namespace Infragistics.Documents.Reports.Report.IO.XML
{
    /// <summary>
    /// Report visitor implementation that
    /// constructs an XML representation of report.
    /// </summary>
    internal class Writer : Visitor
    {
		#region Private Fields

		/// <summary>
		/// Report to write.
		/// </summary>
		private Report _report;

		/// <summary>
		/// Current section (from <see cref="Report"/> processing).
		/// </summary>
		private Section.Section _section;

		/// <summary>
		/// XML writer.
		/// </summary>
		private XmlTextWriter _writer;

		/// <summary>
		/// Resource collector for <see cref="Report"/>.
		/// </summary>
		private ResourceCollector _rc;

		/// <summary>
		/// Pen collector for <see cref="Report"/>.
		/// </summary>
		private PenCollector _lpc;

		/// <summary>
		/// Bruch collector for <see cref="Report"/>.
		/// </summary>
		private BrushCollector _lbc;

		/// <summary>
		/// Font collector for <see cref="Report"/>.
		/// </summary>
		private FontCollector _lfc;

		/// <summary>
		/// Style collector for <see cref="Report"/>.
		/// </summary>
		private StyleCollector _sc;

		/// <summary>
		/// Pattern collector for <see cref="Report"/>.
		/// </summary>
		private PatternCollector _pc;

		/// <summary>
		/// Used to compress resource streams.
		/// </summary>
		private Utils.FlateCompressor _compressor;

		#endregion //Private Fields

		#region Constructor

		/// <summary>
		/// Only stores the report and creates the compressor. The XML writer and every collector
		/// are assigned later by Write and the SaveXXX steps, so any member that writes output
		/// depends on Write having been called first.
		/// </summary>
		public Writer(Report report)
        {
			_report = report;
            // One compressor instance is reused for every attachment and for every non-image
            // resource stream that this writer deflates.
            _compressor = new Utils.FlateCompressor();
        }
        #endregion //Constructor

        #region Write
		/// <summary>
		/// Constructs an XML representation of specified
		/// report using specified <c>XmlTextWriter</c>.
		/// </summary>
		/// <param name="writer">XML writer.</param>
        public void Write(XmlTextWriter writer)
		{
			// The writer is kept in a field because every SaveXXX, Process and Exit method writes
			// through it rather than taking it as a parameter.
			_writer = writer;
			// Output is tab-indented, one tab per nesting level, with double-quoted attribute
			// values. SaveTextBody switches formatting to None while it writes mixed text content,
			// and Process(Text) or Exit(Text) switch it back to Indented afterwards.
			_writer.Formatting = Formatting.Indented;
			_writer.IndentChar = '\t';
			_writer.Indentation = 1;
			_writer.QuoteChar = '"';

			// WriteStartDocument emits the XML declaration. Everything the report produces then
			// sits inside the single Report root element opened next.
			_writer.WriteStartDocument();
			_writer.WriteStartElement("Report");

			// All report content, including the visitor walk over sections, is written between the
			// root's start and end tags. That keeps the whole element stack balanced by the time
			// WriteEndElement runs below.
			SaveReport();

			_writer.WriteEndElement();
			_writer.WriteEndDocument();
			// Flush pushes any buffered output to the underlying stream. The writer is not closed
			// here, so the caller still owns it and decides when to close it.
			_writer.Flush();
		}        
        #endregion //Write

		#region CheckDefault

		#region TextAlignment
		/// <summary>
		/// Left horizontally and Top vertically counts as default for text alignment. Callers then
		/// omit the attribute, or write the literal Default where an element must override a
		/// pattern that uses a different alignment.
		/// </summary>
		private static bool CheckDefault(TextAlignment alignment)
		{
			if (alignment.Horizontal == Alignment.Left	&&
				alignment.Vertical == Alignment.Top)
				return true;

			return false;
		}
		#endregion //TextAlignment

		#region Text.Indents
		/// <summary>
		/// Text indents count as default only when the first-line, left and right indents are all
		/// exactly zero. Any non-zero value makes SaveTextIndentsAsAttribute write a value.
		/// </summary>
		private static bool CheckDefault(Text.Indents indents)
		{
			if (indents.First == 0 &&
				indents.Left == 0 &&
				indents.Right == 0)
				return true;

			return false;
		}
		#endregion //Text.Indents

		#region Text.Tabs
		/// <summary>
		/// Tabs are default only with no explicit tab stops and a default stop that keeps offset 35
		/// and a Spaces leader. These are the same two values that SaveTextTab and SaveTextTabs
		/// omit when writing.
		/// </summary>
		private static bool CheckDefault(Text.Tabs tabs)
		{
			if (tabs.Content.Count == 0 &&
				tabs.Default.Offset == 35 &&
				tabs.Default.Leader == LeaderFormat.Spaces)
				return true;

			return false;
		}
		#endregion //Text.Tabs

		#region Bullets
		/// <summary>
		/// Default bullets are type BlackCircle with template "{0})". SaveListBullets also accepts "{0}."
		/// as the template for Decimal, so a Decimal list never passes this check and always writes
		/// its Type.
		/// </summary>
		private static bool CheckDefault(List.Bullets bullets)
		{
			if (bullets.Type == BulletType.BlackCircle                  &&
				bullets.Style == Text.Text.DefaultStyle          &&
				bullets.Template == "{0})"                       &&
				bullets.Glyph == 0                               &&
				bullets.Indent == 15f                            &&
				bullets.OffsetX == 0f                            &&
				bullets.OffsetY == 0f)
				return true;

			return false;
		}
		#endregion //Bullets

		#region Tree.Lines
		/// <summary>
		/// Tree lines are default when no pen is set. SaveTreeLinesAsAttribute then writes nothing,
		/// and Process(Node) writes the literal Default when it differs from a pattern.
		/// </summary>
		private static bool CheckDefault(Tree.Lines lines)
		{
			if (lines.Pen == null)
				return true;

			return false;
		}
		#endregion //Tree.Lines

		#region ContentAlignment
		/// <summary>
		/// Same Left and Top test as for text alignment, applied to content alignment. It matches
		/// exactly the case that SaveAlignmentAsAttribute skips.
		/// </summary>
		private static bool CheckDefault(ContentAlignment alignment)
		{
			if (alignment.Horizontal == Alignment.Left	&&
				alignment.Vertical == Alignment.Top)
				return true;

			return false;
		}
		#endregion //ContentAlignment

		#region Borders
		private static bool CheckDefault(Borders borders)
		{
			// Borders are default when the corners are default and every side that is present has
			// no pen. A missing side is treated the same as a side without a pen, so a Borders
			// object with no sides at all also counts as default.
			if (CheckDefault(borders.Corners)	&&
                (!borders.HasLeft       || borders.Left.Pen == null)   &&
                (!borders.HasRight      || borders.Right.Pen == null)  &&
                (!borders.HasTop        || borders.Top.Pen == null)    &&
                (!borders.HasBottom     || borders.Bottom.Pen == null))
				return true;

			return false;
		}
		#endregion //Borders

		#region Corners
		private static bool CheckDefault(Corners corners)
		{
            // A missing corner counts as default, the same as a corner with no pen and no radius.
            if ((!corners.HasTopLeft    || (corners.TopLeft.Pen == null && corners.TopLeft.Radius == 0))     &&
                (!corners.HasTopRight   || (corners.TopRight.Pen == null && corners.TopRight.Radius == 0))    &&
                (!corners.HasBottomLeft || (corners.BottomLeft.Pen == null && corners.BottomLeft.Radius == 0))  &&
                (!corners.HasBottomRight || (corners.BottomRight.Pen == null && corners.BottomRight.Radius == 0)))
				return true;

			return false;
		}
		#endregion //Corners

		#region Margins
		private static bool CheckDefault(Margins margins)
		{
			// All four margins must be exactly zero. One non-zero side is enough to make
			// SaveMarginsAsAttribute write a value.
			if (margins.Left == 0f    &&
				margins.Right == 0f   &&
				margins.Top == 0f     &&
				margins.Bottom == 0f)
				return true;

			return false;
		}
		#endregion //Margins

		#region HorizontalMargins
		private static bool CheckDefault(HorizontalMargins margins)
		{
			// Horizontal margins are default when both the left and right margins are zero.
			if (margins.Left == 0f &&
				margins.Right == 0f)
				return true;

			return false;
		}
		#endregion //HorizontalMargins

		#region VerticalMargins
		private static bool CheckDefault(VerticalMargins margins)
		{
			// Vertical margins are default when both the top and bottom margins are zero. Headers,
			// footers, dividers and rows use this for their margins.
			if (margins.Top == 0f &&
				margins.Bottom == 0f)
				return true;

			return false;
		}
		#endregion //VerticalMargins

		#region Paddings
		private static bool CheckDefault(Paddings paddings)
		{
			// Paddings follow the same all-four-zero rule as margins and indents.
			if (paddings.Left == 0f    &&
				paddings.Right == 0f   &&
				paddings.Top == 0f     &&
				paddings.Bottom == 0f)
				return true;

			return false;
		}
		#endregion //Paddings

		#region Indents
		private static bool CheckDefault(Indents indents)
		{
			// Box indents use the same four-zero test. This overload is separate from the text
			// indents check above, which looks at first, left and right instead.
			if (indents.Left == 0f     &&
				indents.Right == 0f    &&
				indents.Top == 0f      &&
				indents.Bottom == 0f)
				return true;

			return false;
		}
		#endregion //Indents

		#region Background
		private static bool CheckDefault(Background background)
		{
			// A background is default when it has no brush. SaveBackgroundAsAttribute then returns
			// true without writing, so no Background element follows either.
			if (background.Brush == null)
				return true;

			return false;
		}
		#endregion //Background
		#endregion //CheckDefault

		#region FormatXXX / SaveXXX / SetAttribute
		#region FormatColor
		/// <summary>
		/// Prefers the color's name when it has one and falls back to its hex form. A null color
		/// gives null, which SetAttribute(string, string) then skips, so no attribute appears.
		/// </summary>
		private static string FormatColor(Graphics.Color color)
		{
			if (color == null)
				return null;

			if (color.Name != null)
				return color.Name;

			return color.ToHex();
		}
		#endregion //FormatColor

		#region FormatPen
		/// <summary>
		/// Builds the compact pen text used inside border, corner and tree-line attributes. In the
		/// optimized form, trailing default parts are dropped: a solid width-1 pen gives just the
		/// color, a solid width-2 pen gives "color, 2", and any non-solid pen gives color, width
		/// and style. The non-optimized form always gives all three parts.
		/// </summary>
		private static string FormatPen(Graphics.Pen pen, bool optimize)
		{
			if (pen == null)
				return null;

			string result;

			if (optimize)
			{
				result = FormatColor(pen.Color);

				// A non-solid style forces the width to be written as well. The parts are
				// positional and the style is the third one, so it cannot appear without the
				// second.
				if (pen.Style != Graphics.DashStyle.Solid)
				{
					result += ", " + pen.Width.ToString(Converter.NumberFormatInfo);
					result += ", " + pen.Style.ToString();
				}
				else if (pen.Width != 1f)
				{
					result += ", " + pen.Width.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				// Full form for callers that append a radius after the pen. With all three pen
				// parts always present, the radius always lands in fourth position, for example
				// "color, 1, Solid, 5".
				result = FormatColor(pen.Color) + ", " + pen.Width.ToString(Converter.NumberFormatInfo) + ", " + pen.Style.ToString();
			}

			return result;
		}
		#endregion //FormatPen

		#region FormatStyle
		private string FormatStyle(Text.Style style)
		{
			// Ids come from the style collector filled in SaveStyles. -1 means the style was not
			// collected, and the resulting null makes SetAttribute drop the attribute, which
			// leaves an empty slot inside a compound value.
			int id = _sc.GetId(style);

			if (id == -1)
				return null;

			return "Style" + id.ToString();
		}
		#endregion //FormatStyle

		#region SaveAlignmentAsAttribute
		/// <summary>
		/// Writes content alignment in its shortest form. With Top vertical only the horizontal
		/// name is written, so Center and Top give "Center". With Left horizontal only the vertical
		/// name is written, so Left and Bottom give "Bottom". Any other pair writes both, such as
		/// "Right, Bottom". The default Left and Top writes nothing.
		/// </summary>
		private void SaveAlignmentAsAttribute(string name, ContentAlignment alignment)
		{
			if (CheckDefault(alignment))
				return;

			string value;

			if (alignment.Vertical == Alignment.Top)
			{
				value = alignment.Horizontal.ToString();
			}
			else
			{
				if (alignment.Horizontal == Alignment.Left)
				{
					value = alignment.Vertical.ToString();
				}
				else
				{
					value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
				}
			}

			SetAttribute(name, value);
		}
		#endregion //SaveAlignmentAsAttribute

		#region SaveAttached
		private void SaveAttachedProperties(Element element)
		{
			// Attached properties are stored on the element's panel and keyed by the element
			// itself. An element that is not placed in a panel therefore has none to write.
			if (element.Panel == null)
				return;

			PropertyCollection properties = element.Panel.AttachedProperties[element];

			// Each property falls back to zero when unset, and zero values are not written. A
			// missing Left, Top or Angle attribute therefore stands for zero.
			float left = properties.GetValue("Left", 0f);
			float top = properties.GetValue("Top", 0f);
			float angle = properties.GetValue("Angle", 0f);

			if (left != 0f)
				SetAttribute("Left", left);
			if (top != 0f)
				SetAttribute("Top", top);
			if (angle != 0f)
				SetAttribute("Angle", angle);
		}
		#endregion //SaveAttached

		#region SaveAttachment
		private void SaveAttachment(Attachments.Attachment attachment)
		{
			// Writes one attachment as an element. Its attributes carry the name, MIME type and
			// description, and its text content is the deflated attachment bytes encoded as
			// Base64.
			_writer.WriteStartElement("Attachment");

			SetAttribute("Name", attachment.Name);
			SetAttribute("MimeType", attachment.MimeType);
			SetAttribute("Description", attachment.Description);

            // The content stream is rewound first so the whole attachment is compressed,
            // regardless of how far it was read before this call.
            attachment.Content.Position = 0;
            // The deflated result is copied into one byte array so WriteBase64 can encode the
            // whole attachment in a single call.
            MemoryStream ms = _compressor.Deflate(attachment.Content);
			byte[] buffer = ms.ToArray();
			_writer.WriteBase64(buffer, 0, buffer.Length);

			_writer.WriteEndElement();
		}
		#endregion //SaveAttachment

		#region SaveAttachments
		private void SaveAttachments()
		{
			// A report without attachments writes no Attachments element at all, so the output
			// carries no empty container.
			if (_report.Attachments.Count == 0)
				return;

			_writer.WriteStartElement("Attachments");

			foreach (Attachments.Attachment attachment in _report.Attachments)
			{
				SaveAttachment(attachment);
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveAttachments

		#region SaveBackground
		private void SaveBackground(string tag, Background background)
		{
			// A background is saved as its brush under the given tag, with reference checking on.
			// A brush that is in the brush table becomes a Reference attribute instead of a full
			// copy, and a background without a brush writes nothing.
			SaveBrush(tag, background.Brush, true);
		}
		#endregion //SaveBackground

		#region SaveBackgroundAsAttribute
		private bool SaveBackgroundAsAttribute(string name, Background background)
		{
			// A default background needs no output. Returning true tells the caller not to write a
			// Background element after its attributes.
			if (CheckDefault(background))
				return true;

			// Otherwise the result depends on whether the brush fits one attribute. False makes
			// the caller write a Background element once all of its attributes are done.
			return SaveBrushAsAttribute(name, background.Brush, true);
		}
		#endregion //SaveBackgroundAsAttribute

		#region SaveBlend
        private void SaveBlend(Graphics.ColorBlend blend)
		{
			// Writes every color stop as an Entry child. It is used for simple gradients whose
			// blend does not have exactly two stops, and it is always used for the direct gradient
			// types.
			_writer.WriteStartElement("Blend");

            foreach (Graphics.ColorBlendEntry entry in blend)
			{
				SaveBlendEntry(entry);
			}

			_writer.WriteEndElement();
		}

		private void SaveBlendEntry(Graphics.ColorBlendEntry entry)
		{
			_writer.WriteStartElement("Entry");

			// Each entry records its color text and its position in the blend, the position
			// written under the name Offset.
			SetAttribute("Color", FormatColor(entry.Color));
			SetAttribute("Offset", entry.Position);

			_writer.WriteEndElement();
		}
		#endregion //SaveBlend

		#region SaveBookmarks
		private void SaveBookmarks()
		{
			// Levels are read through the concrete Bookmarks class. Only each level's Opened flag
			// is written; the bookmark entries themselves are not part of this element.
			Bookmarks.BookmarkLevelCollection levels = ((Bookmarks.Bookmarks)_report.Bookmarks).Levels;

            // Without any levels the whole Bookmarks element is omitted.
            if (levels.Count == 0)
				return;

			_writer.WriteStartElement("Bookmarks");

			foreach (Bookmarks.BookmarkLevel level in levels)
			{
				SaveLevel(level);
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveBookmarks

		#region SaveBorder
		private void SaveBorder(string tag, Border border)
		{
			// A side without a pen writes no element. A missing side and a pen-less side therefore
			// look the same in the output.
			if (border.Pen == null)
				return;

			_writer.WriteStartElement(tag);

			// The pen is written as attributes of the side's own element. A pen that is in the pen
			// table becomes a single Reference attribute instead.
			SavePen(border.Pen, true);

			_writer.WriteEndElement();
		}
		#endregion //SaveBorder

		#region SaveBorders
		private void SaveBorders(string tag, Borders borders)
		{
			// Element form of borders. The corners attribute is tried first because the XML writer
			// rejects attributes once child content has been written. If the corners do not fit an
			// attribute, a Corners child follows the side elements.
			_writer.WriteStartElement(tag);

			bool result = SaveCornersAsAttribute("Corners", borders.Corners);

			if (borders.HasLeft)
				SaveBorder("Left", borders.Left);
			if (borders.HasRight)
				SaveBorder("Right", borders.Right);
			if (borders.HasTop)
				SaveBorder("Top", borders.Top);
			if (borders.HasBottom)
				SaveBorder("Bottom", borders.Bottom);

			if (!result)
				SaveCorners("Corners", borders.Corners);

			_writer.WriteEndElement();
		}
		#endregion //SaveBorders

		#region SaveBordersAsAttribute
		private bool SaveBordersAsAttribute(string name, Borders borders)
		{
			// Default borders need no output. Returning true tells the caller not to write a
			// Borders element either.
			if (CheckDefault(borders))
				return true;

			string value = null;

			// The single-attribute form needs all four sides present with equal pens. Equals here
			// is the static object.Equals, which also treats two null pens as equal.
			if (borders.HasAll && Equals(borders.Left.Pen, borders.Right.Pen) && Equals(borders.Left.Pen, borders.Top.Pen) && Equals(borders.Left.Pen, borders.Bottom.Pen))
			{
				Corners corners = borders.Corners;

				// With default corners the value is just the shared pen in optimized form. For
				// example, a solid width-1 pen gives only its color.
				if (CheckDefault(corners))
				{
					value = FormatPen(borders.Left.Pen, true);
				}
				else if (corners.HasAll &&
					corners.TopLeft.Radius == corners.TopRight.Radius && 
					corners.TopLeft.Radius == corners.BottomLeft.Radius && 
					corners.TopLeft.Radius == corners.BottomRight.Radius && 
					Equals(borders.Left.Pen, corners.TopLeft.Pen)  && 
					Equals(borders.Left.Pen, corners.TopRight.Pen) && 
					Equals(borders.Left.Pen, corners.BottomLeft.Pen) && 
					Equals(borders.Left.Pen, corners.BottomRight.Pen))
				{
					// Corners fold into the same attribute only when all four are present, share
					// one radius and use the border pen. A zero radius needs only the pen. A
					// radius of 5 with a solid width-1 pen gives color, 1, Solid, 5, because the
					// full pen form keeps the radius in fourth place.
					if (corners.TopLeft.Radius == 0)
					{
						value = FormatPen(borders.Left.Pen, true);
					}
					else
					{
						value = FormatPen(borders.Left.Pen, false) + ", " + corners.TopLeft.Radius.ToString(Converter.NumberFormatInfo);
					}
				}
			}
			
			// A null value means the borders are not default but do not fit one attribute.
			// Returning false sends the caller to SaveBorders once its attributes are done.
			if (value != null)
			{
				SetAttribute(name, value);
				return true;
			}

			return false;
		}
		#endregion //SaveBordersAsAttribute

		#region SaveBrush
		/// <summary>
		/// Writes one entry of the report's Brushes table with its Id. The body is written with
		/// reference checking off, because the brush is in the table and would otherwise write only
		/// a reference to itself.
		/// </summary>
		private void SaveBrush(Graphics.Brush brush, int id)
		{
			_writer.WriteStartElement("Brush");

			SetAttribute("Id", "Brush" + id.ToString());
			SaveBrush(brush, false);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Wraps a brush in its own element under the given tag. A null brush writes no element at
		/// all.
		/// </summary>
		private void SaveBrush(string tag, Graphics.Brush brush, bool checkReference)
		{
			if (brush == null)
				return;

			_writer.WriteStartElement(tag);

			SaveBrush(brush, checkReference);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a brush as attributes of the element that is currently open, plus Blend children
		/// for some gradient types.
		/// </summary>
		private void SaveBrush(Graphics.Brush brush, bool checkReference)
		{
			if (brush == null)
				return;

			// Brushes collected by the brush collector are written in full once in the Brushes
			// table. Everywhere else they become "#BrushN" references using the collector's id.
			if (checkReference && _lbc.Brushes.ContainsKey(brush))
			{
				SetAttribute("Reference", "#Brush" + _lbc.Brushes[brush].ToString());
				return;
			}

			SetAttribute("Type", brush.Type.ToString());
			// Type and the sealed flag come first so a reader knows which of the following
			// attributes to expect for this brush.
			SetAttribute("Sealed", brush.IsSealed);

			switch (brush.Type)
			{
                case Graphics.BrushType.SolidColor:
                    Graphics.SolidColorBrush solid = (Graphics.SolidColorBrush)brush;
					SetAttribute("Color", FormatColor(solid.Color));
					break;

                case Graphics.BrushType.Hatch:
                    Graphics.HatchBrush hatch = (Graphics.HatchBrush)brush;
					SetAttribute("Style", hatch.Style.ToString());
					SetAttribute("ForeColor", FormatColor(hatch.ForeColor));
					SetAttribute("BackColor", FormatColor(hatch.BackColor));
					break;

				case Graphics.BrushType.LinearGradient:
                    Graphics.LinearGradientBrush linearGradient = (Graphics.LinearGradientBrush)brush;

					// An angle of 0 is the default and is omitted. The gradient cases below omit
					// their other default values in the same way.
					if (linearGradient.Angle != 0)
						SetAttribute("Angle", linearGradient.Angle.ToString(Converter.NumberFormatInfo));

					// A two-stop blend is written as StartColor and EndColor attributes; the
					// positions of the two stops are not written. Any other stop count is written
					// as a Blend child element.
					if (linearGradient.Blend.Count == 2)
					{
						SetAttribute("StartColor", FormatColor(linearGradient.Blend[0].Color));
						SetAttribute("EndColor", FormatColor(linearGradient.Blend[1].Color));
					}
					else
						SaveBlend(linearGradient.Blend);

					break;

				case Graphics.BrushType.LinearGradientDirect:
                    Graphics.LinearGradientDirectBrush linearGradientDirect = (Graphics.LinearGradientDirectBrush)brush;
					// Direct gradients write Rectangle and Transform only when the rectangle is
					// not empty or the matrix is not identity. They always write a Blend element,
					// whatever the stop count.
					SaveRectangleAsAttribute("Rectangle", linearGradientDirect.Rectangle);
					SaveMatrixAsAttribute("Transform", linearGradientDirect.Transform);
					SaveBlend(linearGradientDirect.Blend);
					break;

				case Graphics.BrushType.RadialGradient:
                    Graphics.RadialGradientBrush radialGradient = (Graphics.RadialGradientBrush)brush;
					SetAttribute("Circular", radialGradient.Circular);
					if (radialGradient.Angle != 0)
						SetAttribute("Angle", radialGradient.Angle.ToString(Converter.NumberFormatInfo));
                    // Center and Focus default to 0.5, 0.5, and both radii default to 0.5. Only
                    // values that differ are written.
                    SavePointAsAttribute("Center", radialGradient.Center, 0.5f, 0.5f);
					if (radialGradient.RadiusX != 0.5f)
						SetAttribute("RadiusX", radialGradient.RadiusX);
					if (radialGradient.RadiusY != 0.5f)
						SetAttribute("RadiusY", radialGradient.RadiusY);
                    SavePointAsAttribute("Focus", radialGradient.Focus, 0.5f, 0.5f);

					if (radialGradient.Blend.Count == 2)
					{
						SetAttribute("StartColor", FormatColor(radialGradient.Blend[0].Color));
						SetAttribute("EndColor", FormatColor(radialGradient.Blend[1].Color));
					}
					else
						SaveBlend(radialGradient.Blend);

					break;

				case Graphics.BrushType.RadialGradientDirect:
                    Graphics.RadialGradientDirectBrush radialGradientDirect = (Graphics.RadialGradientDirectBrush)brush;
					SetAttribute("Circular", radialGradientDirect.Circular);
                    SavePointAsAttribute("Center", radialGradientDirect.Center, 0.5f, 0.5f);
					if (radialGradientDirect.RadiusX != 0.5f)
						SetAttribute("RadiusX", radialGradientDirect.RadiusX);
					if (radialGradientDirect.RadiusY != 0.5f)
						SetAttribute("RadiusY", radialGradientDirect.RadiusY);
                    SavePointAsAttribute("Focus", radialGradientDirect.Focus, 0.5f, 0.5f);
					SaveMatrixAsAttribute("Transform", radialGradientDirect.Transform);
					SaveBlend(radialGradientDirect.Blend);
					break;

				case Graphics.BrushType.Texture:
                    Graphics.TextureBrush texture = (Graphics.TextureBrush)brush;
                    // The texture's image is written as Source, Converter and Compressor
                    // attributes directly on the brush element, before the texture's own transform
                    // values.
                    SaveImage(texture.Image);

					if (texture.Angle != 0)
						SetAttribute("Angle", texture.Angle.ToString(Converter.NumberFormatInfo));
					// Scale factors default to 1 and offsets to 0, so only changed values appear.
					if (texture.ScaleX != 1)
						SetAttribute("ScaleX", texture.ScaleX.ToString(Converter.NumberFormatInfo));
					if (texture.ScaleY != 1)
						SetAttribute("ScaleY", texture.ScaleY.ToString(Converter.NumberFormatInfo));
					if (texture.OffsetX != 0)
						SetAttribute("OffsetX", texture.OffsetX.ToString(Converter.NumberFormatInfo));
					if (texture.OffsetY != 0)
						SetAttribute("OffsetY", texture.OffsetY.ToString(Converter.NumberFormatInfo));

					break;

				case Graphics.BrushType.TextureDirect:
                    Graphics.TextureDirectBrush textureDirect = (Graphics.TextureDirectBrush)brush;
                    SaveImage(textureDirect.Image);
					SaveMatrixAsAttribute("Transform", textureDirect.Transform);
					break;
			}
		}

		/// <summary>
		/// Tries to write a brush as one attribute value. Null writes nothing and returns true, and
		/// a collected brush becomes "#BrushN". Only solid, hatch and two-stop linear gradient
		/// brushes fit; for example, a sealed solid brush gives "color,True". Any other brush
		/// returns false, and the caller must then write a Brush element after its attributes.
		/// </summary>
		private bool SaveBrushAsAttribute(string name, Graphics.Brush brush, bool checkReference)
		{
			if (brush == null)
				return true;

			if (checkReference && _lbc.Brushes.ContainsKey(brush))
			{
				SetAttribute(name, "#Brush" + _lbc.Brushes[brush].ToString());
				return true;
			}

			string value = null;

			switch (brush.Type)
			{
                case Graphics.BrushType.SolidColor:
                    Graphics.SolidColorBrush solid = (Graphics.SolidColorBrush)brush;
					// The parts are joined by a bare comma here, and the sealed flag is written as
					// the bool's text, True or False.
					value = string.Format("{0},{1}", FormatColor(solid.Color), solid.IsSealed);
					break;

                case Graphics.BrushType.Hatch:
                    Graphics.HatchBrush hatch = (Graphics.HatchBrush)brush;
					// The hatch value order is style name, fore color, back color, then the sealed
					// flag.
					value = string.Format("{0},{1},{2},{3}", hatch.Style.ToString(), FormatColor(hatch.ForeColor), FormatColor(hatch.BackColor), hatch.IsSealed);
					break;

                case Graphics.BrushType.LinearGradient:
                    Graphics.LinearGradientBrush linearGradient = (Graphics.LinearGradientBrush)brush;

					// Only two-stop gradients fit. A longer or shorter blend leaves the value
					// null, and the method returns false.
					if (linearGradient.Blend.Count == 2)
					{
						// For example, a gradient with two stops and angle 90 gives "start, end,
						// 90,False". The angle is left out when it is 0.
						value = FormatColor(linearGradient.Blend[0].Color) + ", " + FormatColor(linearGradient.Blend[1].Color);

						if (linearGradient.Angle != 0)
							value += ", " + linearGradient.Angle.ToString(Converter.NumberFormatInfo);

                        value += "," + linearGradient.IsSealed;
					}
					break;
			}
			
			if (value == null)
				return false;
			
			SetAttribute(name, value);

			return true;
		}
		#endregion //SaveBrush

		#region SaveBrushes
        private void SaveBrushes()
		{
			// The brush table is rebuilt on every call and kept in _lbc, where all later brush
			// writers look for references. SaveBrushes must therefore run before styles, patterns
			// and sections are written.
			_lbc = new BrushCollector();
			_report.Process(_lbc);

            if (_lbc.Brushes.Count == 0)
				return;

			_writer.WriteStartElement("Brushes");

			// Each brush is written with the id the collector assigned, and every later reference
			// to it uses that same id as "#BrushN".
			foreach (KeyValuePair<Graphics.Brush, int> brush in _lbc.Brushes)
			{
				SaveBrush(brush.Key, brush.Value);
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveBrushes

		#region SaveCorner
		private void SaveCorner(string tag, Corner corner)
		{
			// A corner with neither a pen nor a radius writes nothing, the same way
			// CheckDefault(Corners) treats it.
			if (corner.Pen == null && corner.Radius == 0)
				return;

			_writer.WriteStartElement(tag);

			// SavePen returns at once for a null pen, so a corner with only a radius gets an
			// element carrying just a Radius attribute.
			SavePen(corner.Pen, true);
			if (corner.Radius != 0)
				SetAttribute("Radius", corner.Radius);

			_writer.WriteEndElement();
		}
		#endregion //SaveCorner

		#region SaveCorners
		private void SaveCorners(string tag, Corners corners)
		{
            // Writes each present corner as a child. Callers reach this only for non-default
            // corners, so at least one corner element appears inside.
            _writer.WriteStartElement(tag);

            if (corners.HasTopLeft)
				SaveCorner("TopLeft", corners.TopLeft);
			if (corners.HasTopRight)
				SaveCorner("TopRight", corners.TopRight);
			if (corners.HasBottomLeft)
				SaveCorner("BottomLeft", corners.BottomLeft);
			if (corners.HasBottomRight)
				SaveCorner("BottomRight", corners.BottomRight);

			_writer.WriteEndElement();
		}
		#endregion //SaveCorners

		#region SaveCornersAsAttribute
		/// <summary>
		/// Writes corners as one attribute when all four exist and share one pen and one radius,
		/// using the same value rules as SaveBordersAsAttribute. The value starts with the pen, so
		/// corners without a pen return false too, and the caller writes a Corners element later.
		/// </summary>
		private bool SaveCornersAsAttribute(string name, Corners corners)
		{
			if (CheckDefault(corners))
				return true;

            string value = null;

			// Radii are compared as exact floats and pens through object.Equals, and the top-left
			// pen must be non-null, so all four corners must match the same pen and radius.
			if (corners.HasAll && corners.TopLeft.Pen != null &&
				corners.TopLeft.Radius == corners.TopRight.Radius && 
				corners.TopLeft.Radius == corners.BottomLeft.Radius && 
				corners.TopLeft.Radius == corners.BottomRight.Radius && 
				Equals(corners.TopLeft.Pen, corners.TopRight.Pen)  && 
				Equals(corners.TopLeft.Pen, corners.BottomLeft.Pen) && 
				Equals(corners.TopLeft.Pen, corners.BottomRight.Pen))
			{
				if (corners.TopLeft.Radius == 0)
				{
					value = FormatPen(corners.TopLeft.Pen, true);
				}
				else
				{
					// For example, a radius of 3 with a width-2 pen gives color, 2, the style
					// name, then 3.
					value = FormatPen(corners.TopLeft.Pen, false) + ", " + corners.TopLeft.Radius.ToString(Converter.NumberFormatInfo);
				}
			}

			if (value != null)
			{
				SetAttribute(name, value);
				return true;
			}

			return false;
		}
		#endregion //SaveCornersAsAttribute

		#region SaveEncryptor
		private void SaveEncryptor(Preferences.PDF.IEncryptor encryptor)
		{
			// An Encryptor element is written only when there is something to protect: an owner
			// password, a user password, or restricted permissions. Otherwise the PDF preferences
			// carry no encryption part.
			if (encryptor.Password.Owner  != null ||
				encryptor.Password.User   != null ||
				((Preferences.PDF.Permissions)encryptor.Permissions).Restricted())
			{
				_writer.WriteStartElement("Encryptor");

				// The cipher is written as its enum name. Password and Permissions follow as child
				// elements, so this attribute must be written before them.
				SetAttribute("Cipher", encryptor.Cipher.ToString());
				SavePassword(encryptor.Password);
				SavePermissions(encryptor.Permissions);

				_writer.WriteEndElement();
			}
		}
		#endregion //SaveEncryptor
		
		#region SaveFlow
		/// <summary>
		/// Writes a flow pattern's column settings. All attribute forms are written first, and
		/// child elements follow only for parts that did not fit an attribute.
		/// </summary>
		private void SaveFlowColumnPattern(ColumnPattern column)
		{
			_writer.WriteStartElement("Column");

			SaveAlignmentAsAttribute("Alignment", column.Alignment);
			// The two flags record whether borders and background were fully handled as
			// attributes, or needed no output. That lets their element forms be written after
			// every attribute.
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", column.Borders);
			SaveMarginsAsAttribute("Margins", column.Margins);
			SavePaddingsAsAttribute("Paddings", column.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", column.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", column.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", column.Background);

			_writer.WriteEndElement();
		}
		#endregion //SaveFlow

		#region SaveFont
		/// <summary>
		/// Writes one entry of the report's Fonts table with its Id. Reference checking is off, so
		/// the entry describes the font in full rather than pointing at itself, and table fonts are
		/// always written with the Normal variant.
		/// </summary>
		private void SaveFont(Graphics.Font font, int id)
		{

			_writer.WriteStartElement("Font");

			SetAttribute("Id", "Font" + id.ToString());
			SaveFont(font, FontVariant.Normal, false);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Wrapped form of a font. A null font writes no element.
		/// </summary>
		private void SaveFont(string tag, Graphics.Font font, FontVariant fontVariant, bool checkReference)
		{
			if (font == null)
				return;

			_writer.WriteStartElement(tag);

			SaveFont(font, fontVariant, checkReference);

			_writer.WriteEndElement();
		}

		private void SaveFont(Graphics.Font font, FontVariant fontVariant, bool checkReference)
		{
			if (font == null)
				return;

			// A font that is in the font table becomes a "#FontN" Reference attribute. In that
			// case nothing else about the font is written here.
			if (checkReference && _lfc.Fonts.ContainsKey(font))
			{
				SetAttribute("Reference", "#Font" + _lfc.Fonts[font].ToString());
				return;
			}

			// Source and Sealed are written before the name, size and flags.
			SaveFont(font);

			SetAttribute("Name", font.Name);
			SetAttribute("Size", font.Size);
			if (font.Bold)
				SetAttribute("Bold", true);
			if (font.Italic)
				SetAttribute("Italic", true);
			if (font.Strikeout)
				SetAttribute("Strikeout", true);
			if (font.DoubleStrikeout)
				SetAttribute("DoubleStrikeout", true);
			if (font.Underline)
				SetAttribute("Underline", true);
			if (font.DoubleUnderline)
				SetAttribute("DoubleUnderline", true);
			// Variant flags come from the caller, taken from a style, rather than from the font,
			// so the same font can be written with different variants.
			if (fontVariant == FontVariant.Subscript)
				SetAttribute("Subscript", true);
			if (fontVariant == FontVariant.Superscript)
				SetAttribute("Superscript", true);
			if (fontVariant == FontVariant.AllCaps)
				SetAttribute("AllCaps", true);
			if (fontVariant == FontVariant.SmallCaps)
				SetAttribute("SmallCaps", true);
			if (font.Preferences.Subset)
				SetAttribute("Subset", true);
		}

		private void SaveFont(Graphics.Font font)
		{
			if (font == null)
				return;

			// An embedded font points at its resource as "#FontN", using the resource collector's
			// id, which is numbered separately from the font table. If the collector has no
			// resource for the font, no Source is written. A non-embedded font writes its location
			// instead.
			if (font.Preferences.Embed)
			{
				Resource resource = _rc.GetResource(font);

				if (resource != null)
				{
					SetAttribute("Source", "#Font" + resource.Id.ToString());
				}
			}
			else
			{
				SetAttribute("Source", font.Preferences.Location);
			}

			SetAttribute("Sealed", font.IsSealed);
		}

		/// <summary>
		/// Fits a font into one attribute when possible. Embedded fonts and fonts with a location
		/// need a Source, so they return false and the caller writes a Font element. Otherwise the
		/// value is the name, the size and any set flags in a fixed order; for example, a bold,
		/// sealed 12-point font gives "Name, 12, Bold, Sealed".
		/// </summary>
		private bool SaveFontAsAttribute(string name, Graphics.Font font, FontVariant fontVariant, bool checkReference)
		{
			if (font == null)
				return true;

			if (checkReference && _lfc.Fonts.ContainsKey(font))
			{
				SetAttribute(name, "#Font" + _lfc.Fonts[font].ToString());
				return true;
			}

			if (font.Preferences.Embed || font.Preferences.Location != null)
				return false;

			string value = font.Name + ", ";

			value += font.Size.ToString(Converter.NumberFormatInfo);
			if (font.Bold)
				value += ", Bold";
			if (font.Italic)
				value += ", Italic";
			if (font.Strikeout)
				value += ", Strikeout";
			if (font.DoubleStrikeout)
				value += ", DoubleStrikeout";
			if (font.Underline)
				value += ", Underline";
			if (font.DoubleUnderline)
				value += ", DoubleUnderline";
			if (fontVariant == FontVariant.Subscript)
				value += ", Subscript";
			if (fontVariant == FontVariant.Superscript)
				value += ", Superscript";
			if (fontVariant == FontVariant.AllCaps)
				value += ", AllCaps";
			if (fontVariant == FontVariant.SmallCaps)
				value += ", SmallCaps";
			if (font.IsSealed)
				value += ", Sealed";

			SetAttribute(name, value);

			return true;
		}
		#endregion //SaveFont

		#region SaveFonts
		private void SaveFonts()
		{
			// The font table is kept in _lfc. Quick text, quick lists, table cells, labels and
			// canvas commands use it to write "#FontN" references instead of full font
			// descriptions.
			_lfc = new FontCollector();
			_report.Process(_lfc);

			// Without collected fonts the Fonts element is omitted.
			if (_lfc.Fonts.Count == 0)
				return;

			_writer.WriteStartElement("Fonts");

			foreach (KeyValuePair<Graphics.Font, int> font in _lfc.Fonts)
			{
				SaveFont(font.Key, font.Value);
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveFonts

		#region SaveGrid
		/// <summary>
		/// Grid cell patterns carry alignment, borders, paddings and background but no margins,
		/// unlike table cell patterns. Borders and background fall back to child elements when they
		/// do not fit an attribute.
		/// </summary>
		private void SaveGridCellPattern(GridCellPattern cell)
		{
			_writer.WriteStartElement("Cell");

			SaveAlignmentAsAttribute("Alignment", cell.Alignment);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.Borders);
			SavePaddingsAsAttribute("Paddings", cell.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// A grid column pattern carries only horizontal margins. When they are zero, an element
		/// with no attributes is written.
		/// </summary>
		private void SaveGridColumnPattern(GridColumnPattern column)
		{
			_writer.WriteStartElement("Column");

			SaveHorizontalMarginsAsAttribute("Margins", column.Margins);		

			_writer.WriteEndElement();
		}

		private void SaveGridDividerPattern(GridDividerPattern divider)
		{
			_writer.WriteStartElement("Divider");

			// Inner is written only when true. The nested cell pattern follows as a child after
			// the margins attribute.
			if (divider.Inner)
				SetAttribute("Inner", true);

			SaveVerticalMarginsAsAttribute("Margins", divider.Margins);
			SaveGridCellPattern(divider.Cell);

			_writer.WriteEndElement();
		}

        private void SaveGridFooterPattern(GridFooterPattern footer)
		{
			_writer.WriteStartElement("Footer");

			// Repeat is written only when true, as it is for the grid header pattern below.
			if (footer.Repeat)
				SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", footer.Margins);
			SaveGridCellPattern(footer.Cell);

			_writer.WriteEndElement();
		}

		private void SaveGridHeaderPattern(GridHeaderPattern header)
		{
			_writer.WriteStartElement("Header");

			if (header.Repeat)
				SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", header.Margins);
			SaveGridCellPattern(header.Cell);

			_writer.WriteEndElement();
		}

		private void SaveGridRowPattern(GridRowPattern row)
		{
			_writer.WriteStartElement("Row");

			// A row pattern carries only vertical margins and its nested cell pattern.
			SaveVerticalMarginsAsAttribute("Margins", row.Margins);
			SaveGridCellPattern(row.Cell);

			_writer.WriteEndElement();
		}
		#endregion //SaveGrid

		#region SaveHeight
		private void SaveHeight(Height height)
		{
			// Writes the Height attribute according to the height kind. A fixed height writes the
			// number. A relative height writes a percent such as "50%", or "50% [10, 200]" when a
			// min and max constraint is set. Max and Auto write their names, and callers skip Auto
			// where it is their default.
			switch (height.Type)
			{
				case HeightType.Fixed:
					SetAttribute("Height", ((FixedHeight)height).Value);
					break;

				case HeightType.Relative:
					RelativeHeight relative = (RelativeHeight)height;

					if (relative.Constraint != null)
						SetAttribute("Height", relative.Value.ToString(Converter.NumberFormatInfo) + "% [" + relative.Constraint.Min.ToString(Converter.NumberFormatInfo) + ", " + relative.Constraint.Max.ToString(Converter.NumberFormatInfo) + "]");
					else
						SetAttribute("Height", relative.Value.ToString(Converter.NumberFormatInfo) + "%");

					break;

				case HeightType.Max:
					SetAttribute("Height", "Max");
					break;

				case HeightType.Auto:
					SetAttribute("Height", "Auto");
					break;
			}
		}
		#endregion //SaveHeight

		#region SaveHorizontalMarginsAsAttribute
		/// <summary>
		/// Equal sides write one number, so 5 and 5 give "5". Otherwise the value is left then
		/// right, such as "5, 10".
		/// </summary>
		private void SaveHorizontalMarginsAsAttribute(string name, HorizontalMargins margins)
		{
			if (CheckDefault(margins))
				return;

			string value;

			if (margins.Left == margins.Right)
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Right.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}
		#endregion //SaveHorizontalMarginsAsAttribute

		#region SaveImage
		/// <summary>
		/// Writes an image as attributes on the element that is currently open: Source, then
		/// Converter and Compressor when they are not default. Embedded images point at their
		/// resource as "#ImageN" using the resource collector, which must already be filled; other
		/// images write their location.
		/// </summary>
		private void SaveImage(Graphics.Image image)
		{
			if (image == null)
				return;

			if (image.Preferences.Embed)
			{
				Resource resource = _rc.GetResource(image);

				if (resource != null)
				{
					SetAttribute("Source", "#Image" + resource.Id.ToString());
				}
			}
			else
			{
				SetAttribute("Source", image.Preferences.Location);
			}

			// Only the Grey and BW converters are written; any other converter kind leaves no
			// attribute. BW writes its level and invert flag as "BW, level, invert".
			switch (image.Preferences.Converter.Type)
			{
				case Graphics.ConverterType.Grey:
					SetAttribute("Converter", "Grey");
					break;

				case Graphics.ConverterType.BW:
                    Graphics.BWImageConverter bw = (Graphics.BWImageConverter)image.Preferences.Converter;
					string value = "BW, " + bw.Level.ToString() + ", " + bw.Invert.ToString();
					SetAttribute("Converter", value);
					break;
			}

			switch (image.Preferences.Compressor.Type)
			{
					
                case Graphics.CompressorType.JPEG:
                    Graphics.JPEGCompressor jpeg = (Graphics.JPEGCompressor)image.Preferences.Compressor;
					// JPEG quality 75 is the default and writes nothing, while quality 90 writes
					// "JPEG, 90". Flate writes its name, and any other compressor kind writes
					// nothing.
					if (jpeg.Quality != 75)
					{
						string value = "JPEG, " + jpeg.Quality.ToString();
						SetAttribute("Compressor", value);
					}
					break;

                case Graphics.CompressorType.Flate:
                    SetAttribute("Compressor", "Flate");
					break;
			}
		}
		#endregion //SaveImage

		#region SaveIndentsAsAttribute
		/// <summary>
		/// Indents collapse like margins and paddings. All four equal give one number. Left equal
		/// to right and top equal to bottom give "left, top", so 5, 5, 10, 10 gives "5, 10".
		/// Anything else gives all four in left, right, top, bottom order.
		/// </summary>
		private void SaveIndentsAsAttribute(string name, Indents indents)
		{
			if (CheckDefault(indents))
				return;

			string value;

			if (indents.Left == indents.Right && indents.Top == indents.Bottom)
			{
				if (indents.Left == indents.Top)
				{
					value = indents.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo) + ", " + indents.Top.ToString(Converter.NumberFormatInfo) + ", " + indents.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}
		#endregion //SaveIndentsAsAttribute

		#region SaveIndex
		/// <summary>
		/// The Style attribute is the style's id and appears only when that style is in the style
		/// table. Alignment Center is the alphabet default and is omitted.
		/// </summary>
		private void SaveIndexAlphabet(IAlphabet alphabet)
		{
			_writer.WriteStartElement("Alphabet");

			SetAttribute("Style", alphabet.Style);
			if (alphabet.Alignment != AlphabetAlignment.Center)
				SetAttribute("Alignment", alphabet.Alignment.ToString());
			SaveIndentsAsAttribute("Indents", alphabet.Indents);

			_writer.WriteEndElement();
		}

		private void SaveIndexLevel(IndexLevel level)
		{
			_writer.WriteStartElement("Level");

			SetAttribute("Style", level.Style);
			SaveIndentsAsAttribute("Indents", level.Indents);

			_writer.WriteEndElement();
		}
		#endregion //SaveIndex

		#region SaveInfo
		/// <summary>
		/// Writes document metadata as attributes of one Info element. Null or empty fields are
		/// dropped by SetAttribute.
		/// </summary>
		private void SaveInfo()
		{
			IInfo info = _report.Info;

			_writer.WriteStartElement("Info");

			SetAttribute("Title", info.Title);
			SetAttribute("Subject", info.Subject);
			SetAttribute("Author", info.Author);
			SetAttribute("Manager", info.Manager);
			SetAttribute("Company", info.Company);
			SetAttribute("Creator", info.Creator);
			SetAttribute("Copyright", info.Copyright);
			SetAttribute("Category", info.Category);
			SetAttribute("Keywords", info.Keywords);
			SetAttribute("Comments", info.Comments);
			SetAttribute("Created", info.Created);
			// Modified is written only when it differs from Created, so a missing Modified
			// attribute means it equals Created.
			if (!info.Modified.Equals(info.Created))
				SetAttribute("Modified", info.Modified);

			// Custom properties are read through the concrete Info class and written as Property
			// children after all attributes.
			foreach (KeyValuePair<string, string> property in ((Info)info).Properties)
			{
				SaveInfoProperty(property);
			}

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The PDF info element writes the author type's enum name and the show-creator flag.
		/// </summary>
		private void SaveInfo(Preferences.PDF.IPdfInfo info)
		{
			_writer.WriteStartElement("Info");

			SetAttribute("AuthorType", info.AuthorType.ToString());
			SetAttribute("ShowCreator", info.ShowCreator);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The XPS info element writes only the creator type's enum name.
		/// </summary>
		private void SaveInfo(Preferences.XPS.IXpsInfo info)
		{
			_writer.WriteStartElement("Info");

			SetAttribute("CreatorType", info.CreatorType.ToString());

			_writer.WriteEndElement();
		}

		private void SaveInfoProperty(KeyValuePair<string, string> property)
		{
			_writer.WriteStartElement("Property");

			SetAttribute("Name", property.Key);
			SetAttribute("Value", property.Value);

			_writer.WriteEndElement();
		}
		#endregion //SaveInfo

		#region SaveLevel
		private void SaveLevel(Bookmarks.BookmarkLevel level)
		{
			_writer.WriteStartElement("Level");

			// Each level writes its Opened flag, as True or False.
			SetAttribute("Opened", level.Opened);

			_writer.WriteEndElement();
		}
		#endregion //SaveLevel

		#region SaveLineNumbering
		private void SaveLineNumbering(SectionLineNumbering ln)
		{
			_writer.WriteStartElement("LineNumbering");

			SetAttribute("Style", ln.Style);
			// First defaults to 1 and the offsets to 0. Continue is always written.
			if (ln.First != 1)
				SetAttribute("First", ln.First);
			SetAttribute("Continue", ln.Continue);
			if (ln.OffsetX != 0)
				SetAttribute("OffsetX", ln.OffsetX);
			if (ln.OffsetY != 0)
				SetAttribute("OffsetY", ln.OffsetY);

			_writer.WriteEndElement();
		}
		#endregion //SaveLineNumbering

		#region SaveList
		/// <summary>
		/// Element form of bullets. The template default depends on the type: "{0}." for Decimal
		/// and "{0})" for every other type. A template equal to its type's default is omitted.
		/// </summary>
		private void SaveListBullets(string tag, Bullets bullets)
		{
			_writer.WriteStartElement(tag);

			if (bullets.Type != BulletType.BlackCircle)
				SetAttribute("Type", bullets.Type.ToString());
			SetAttribute("Style", bullets.Style);
			if ((bullets.Type == BulletType.Decimal) && (bullets.Template != "{0}."))
				SetAttribute("Template", bullets.Template);
			if ((bullets.Type != BulletType.Decimal) && (bullets.Template != "{0})"))
				SetAttribute("Template", bullets.Template);
			if (bullets.Glyph != 0)
				SetAttribute("Glyph", bullets.Glyph);
			if (bullets.Indent != 15f)
				SetAttribute("Indent", bullets.Indent);
			if (bullets.OffsetX != 0f)
				SetAttribute("OffsetX", bullets.OffsetX);
			if (bullets.OffsetY != 0f)
				SetAttribute("OffsetY", bullets.OffsetY);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Tries the attribute form, which can hold only the type, style and indent. It returns
		/// false when the template is not the type's default or when a glyph or offset is set, and
		/// the caller then writes a Bullets element. For example, Decimal bullets with template
		/// "{0}." and indent 20 give "Decimal, StyleN, 20".
		/// </summary>
		private bool SaveListBulletsAsAttribute(string name, Bullets bullets)
		{
			if (CheckDefault(bullets))
				return true;

			if ((bullets.Type == BulletType.Decimal) && (bullets.Template != "{0}."))
				return false;

			if ((bullets.Type != BulletType.Decimal) && (bullets.Template != "{0})"))
				return false;

			string value = null;

			if ((bullets.Glyph == 0) && (bullets.OffsetX == 0) && (bullets.OffsetY == 0))
			{
				// Indent 15 is the default and is left off the end of the value.
				if (bullets.Indent != 15f)
					value = bullets.Type.ToString() + ", " + FormatStyle(bullets.Style) + ", " + bullets.Indent.ToString(Converter.NumberFormatInfo);
				else
					value = bullets.Type.ToString() + ", " + FormatStyle(bullets.Style);
			}

			if (value == null)
				return false;

			SetAttribute(name, value);

			return true;
		}
		#endregion //SaveList

		#region SaveMatrix
		/// <summary>
		/// An identity matrix writes nothing. Otherwise the six values are written in M11, M12,
		/// M21, M22, OffsetX, OffsetY order.
		/// </summary>
		private void SaveMatrixAsAttribute(string name, Graphics.Matrix matrix)
		{
			if (!matrix.IsIdentity)
			{
				string value = matrix.M11.ToString(Converter.NumberFormatInfo) + ", ";

				value += matrix.M12.ToString(Converter.NumberFormatInfo) + ", ";
				value += matrix.M21.ToString(Converter.NumberFormatInfo) + ", ";
				value += matrix.M22.ToString(Converter.NumberFormatInfo) + ", ";
				value += matrix.OffsetX.ToString(Converter.NumberFormatInfo) + ", ";
				value += matrix.OffsetY.ToString(Converter.NumberFormatInfo);

				SetAttribute(name, value);
			}
		}
		#endregion //SaveMatrix

		#region SaveMetafile
		/// <summary>
		/// Works like SaveImage but with "#MetafileN" and no converter or compressor. An embedded
		/// metafile that has no resource writes no Source.
		/// </summary>
		private void SaveMetafile(Graphics.Metafile metafile)
		{
			if (metafile == null)
				return;

			if (metafile.Preferences.Embed)
			{
				Resource resource = _rc.GetResource(metafile);

				if (resource != null)
				{
					SetAttribute("Source", "#Metafile" + resource.Id.ToString());
					return;
				}
			}
			else
			{
				SetAttribute("Source", metafile.Preferences.Location);
			}
		}
		#endregion //SaveMetafile

		#region SavePaddingsAsAttribute
		/// <summary>
		/// Paddings collapse to one, two or four numbers by the same rules as indents and margins.
		/// </summary>
		private void SavePaddingsAsAttribute(string name, Paddings paddings)
		{
			if (CheckDefault(paddings))
				return;

			string value;

			if (paddings.Left == paddings.Right && paddings.Top == paddings.Bottom)
			{
				if (paddings.Left == paddings.Top)
				{
					value = paddings.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = paddings.Left.ToString(Converter.NumberFormatInfo) + ", " + paddings.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = paddings.Left.ToString(Converter.NumberFormatInfo) + ", " + paddings.Right.ToString(Converter.NumberFormatInfo) + ", " + paddings.Top.ToString(Converter.NumberFormatInfo) + ", " + paddings.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}
		#endregion //SavePaddingsAsAttribute

		#region SavePageNumbering
		/// <summary>
		/// Style, Continue and SkipFirst are always written. Template is written only when set, and
		/// Format only when it is not Decimal.
		/// </summary>
		private void SavePageNumbering(PageNumbering pn)
		{
			_writer.WriteStartElement("PageNumbering");

			SetAttribute("Style", pn.Style);
			if (pn.Template != null)
				SetAttribute("Template", pn.Template);
			if (pn.Format != PageNumberFormat.Decimal)
				SetAttribute("Format", pn.Format.ToString());
			SavePageNumberAlignmentAsAttribute("Alignment", pn.Alignment);
			if (pn.First != 1)
				SetAttribute("First", pn.First);
			SetAttribute("Continue", pn.Continue);
			SetAttribute("SkipFirst", pn.SkipFirst);
			if (pn.OffsetX != 0)
				SetAttribute("OffsetX", pn.OffsetX);
			if (pn.OffsetY != 0)
				SetAttribute("OffsetY", pn.OffsetY);

			_writer.WriteEndElement();
		}
		#endregion //SavePageNumbering

		#region SavePageNumberAlignmentAsAttribute
		/// <summary>
		/// Right and Bottom is the page number default and writes nothing. With Bottom, the
		/// horizontal name alone is enough, so Center and Bottom give "Center". Any other vertical
		/// writes both names, such as "Left, Top".
		/// </summary>
		private void SavePageNumberAlignmentAsAttribute(string name, PageNumberAlignment alignment)
		{
			if (alignment.Horizontal == Alignment.Right && alignment.Vertical == Alignment.Bottom)
				return;

			string value;

			if (alignment.Vertical == Alignment.Bottom)
			{
				value = alignment.Horizontal.ToString();
			}
			else
			{
				value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
			}

			SetAttribute(name, value);
		}
		#endregion //SavePageNumberAlignmentAsAttribute
		
		#region SavePageSizeAsAttribute
		/// <summary>
		/// A named page size writes its name; any other size is written through the size's own
		/// ToString.
		/// </summary>
		private void SavePageSizeAsAttribute(string name, PageSize pageSize)
		{
			string value = pageSize.Name;

			if (value != null)
				SetAttribute(name, value);
			else
				SetAttribute(name, pageSize.ToString());
		}
		#endregion //SavePageSizeAsAttribute

		#region SavePassword
		/// <summary>
		/// Both passwords are attributes, and a null password is skipped by SetAttribute.
		/// </summary>
		private void SavePassword(Preferences.PDF.IPassword password)
		{
			_writer.WriteStartElement("Password");

			SetAttribute("Owner", password.Owner);
			SetAttribute("User", password.User);

			_writer.WriteEndElement();
		}
		#endregion //SavePassword

		#region SavePattern
		/// <summary>
		/// Pattern elements carry an Id such as "TextN", which elements refer to through their
		/// Pattern attribute. The Style attribute is a style id and needs the style table, so
		/// SaveStyles must run before SavePatterns.
		/// </summary>
		private void SavePattern(TextPattern pattern, int id)
		{
			_writer.WriteStartElement("Text");

			SetAttribute("Id", "Text" + id.ToString());
			SetAttribute("Style", pattern.Style);
			if (pattern.Heading != TextHeading.Normal)
				SetAttribute("Heading", pattern.Heading.ToString());
			if (pattern.Interval != 0)
				SetAttribute("Interval", pattern.Interval);
			SaveTextAlignmentAsAttribute("Alignment", pattern.Alignment);
			SaveTextIndentsAsAttribute("Indents", pattern.Indents);
			// All attribute forms are written first. Tabs with explicit stops, non-uniform borders
			// and complex backgrounds return false and are written as children below.
			bool tabsAsAttribute = SaveTextTabsAsAttribute("Tabs", pattern.Tabs);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!tabsAsAttribute)
				SaveTextTabs("Tabs", pattern.Tabs);
			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// The header, footer, divider and row patterns are always written as children, after any
		/// Borders and Background children.
		/// </summary>
		private void SavePattern(TablePattern pattern, int id)
		{
			_writer.WriteStartElement("Table");

			SetAttribute("Id", "Table" + id.ToString());
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			SaveTableHeaderPattern(pattern.Header);
			SaveTableFooterPattern(pattern.Footer);
			SaveTableDividerPattern(pattern.Divider);
			SaveTableRowPattern(pattern.Row);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Grid patterns add a column pattern before the header, footer, divider and row patterns.
		/// </summary>
		private void SavePattern(GridPattern pattern, int id)
		{
			_writer.WriteStartElement("Grid");

			SetAttribute("Id", "Grid" + id.ToString());
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			SaveGridColumnPattern(pattern.Column);
			SaveGridHeaderPattern(pattern.Header);
			SaveGridFooterPattern(pattern.Footer);
			SaveGridDividerPattern(pattern.Divider);
			SaveGridRowPattern(pattern.Row);

			_writer.WriteEndElement();
		}

		private void SavePattern(FlowPattern pattern, int id)
		{
			_writer.WriteStartElement("Flow");

			SetAttribute("Id", "Flow" + id.ToString());
			SaveAlignmentAsAttribute("Alignment", pattern.Alignment);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			// The column pattern is always written as a child after the flow's own Borders and
			// Background.
			SaveFlowColumnPattern(pattern.Column);

			_writer.WriteEndElement();
		}

		private void SavePattern(ListPattern pattern, int id)
		{
			_writer.WriteStartElement("List");

			SetAttribute("Id", "List" + id.ToString());
			// StartNumber 1 and Interval 5 are the list defaults, the same values Process(List)
			// compares against when a list has no pattern.
			if (pattern.StartNumber != 1)
				SetAttribute("StartNumber", pattern.StartNumber);
			if (pattern.Interval != 5)
				SetAttribute("Interval", pattern.Interval);
			bool bulletsAsAttribute = SaveListBulletsAsAttribute("Bullets", pattern.Bullets);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bulletsAsAttribute)
				SaveListBullets("Bullets", pattern.Bullets);
			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			_writer.WriteEndElement();
		}

		private void SavePattern(TreePattern pattern, int id)
		{
			_writer.WriteStartElement("Tree");

			SetAttribute("Id", "Tree" + id.ToString());
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", pattern.Borders);
			SaveMarginsAsAttribute("Margins", pattern.Margins);
			SavePaddingsAsAttribute("Paddings", pattern.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", pattern.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", pattern.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", pattern.Background);

			// The node pattern, with its nested caption pattern, is always written as a child.
			SaveTreeNodePattern(pattern.Node);

			_writer.WriteEndElement();
		}
		#endregion //SavePattern

		#region SavePatterns
		/// <summary>
		/// Builds the pattern table in _pc. Element writers use it for Pattern references and to
		/// decide which properties differ from their pattern.
		/// </summary>
		private void SavePatterns()
		{
			_pc = new PatternCollector();
			_report.Process(_pc);

			// With no patterns of any kind, the Patterns element is omitted.
			if (_pc.TextPatterns.Count == 0 && _pc.TablePatterns.Count == 0 && _pc.GridPatterns.Count == 0 && _pc.FlowPatterns.Count == 0 && _pc.ListPatterns.Count == 0 && _pc.TreePatterns.Count == 0)
				return;

			_writer.WriteStartElement("Patterns");

			// Patterns are grouped by kind in a fixed order, text first, each written with the id
			// from the collector.
			foreach (TextPattern pattern in _pc.TextPatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			foreach (TablePattern pattern in _pc.TablePatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			foreach (GridPattern pattern in _pc.GridPatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			foreach (FlowPattern pattern in _pc.FlowPatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			foreach (ListPattern pattern in _pc.ListPatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			foreach (TreePattern pattern in _pc.TreePatterns)
			{
				SavePattern(pattern, _pc.GetId(pattern));
			}

			_writer.WriteEndElement();
		}
		#endregion //SavePatterns

		#region SavePen
        /// <summary>
        /// Writes one entry of the Pens table with its Id, with reference checking off so the entry
        /// is written in full.
        /// </summary>
        private void SavePen(Graphics.Pen pen, int id)
		{
			_writer.WriteStartElement("Pen");

			SetAttribute("Id", "Pen" + id.ToString());
			SavePen(pen, false);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Wrapped form of a pen. A null pen writes no element.
		/// </summary>
		private void SavePen(string tag, Graphics.Pen pen, bool checkReference)
		{
			if (pen == null)
				return;

			_writer.WriteStartElement(tag);

			SavePen(pen, checkReference);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Writes pen attributes and omits defaults: width 1, Solid style, Flat cap, Miter join and
		/// a miter limit of 10. A pen in the pen table becomes a Reference attribute instead, and
		/// Sealed is always written for a full pen.
		/// </summary>
		private void SavePen(Graphics.Pen pen, bool checkReference)
		{
			if (pen == null)
				return;

			if (checkReference && _lpc.Pens.ContainsKey(pen))
			{
				SetAttribute("Reference", "#Pen" + _lpc.Pens[pen].ToString());
				return;
			}

			SetAttribute("Color", FormatColor(pen.Color));

			if (pen.Width != 1f)
				SetAttribute("Width", pen.Width.ToString(Converter.NumberFormatInfo));
			if (pen.Style != Graphics.DashStyle.Solid)
				SetAttribute("Style", pen.Style.ToString());
			if (pen.Cap != Graphics.LineCap.Flat)
				SetAttribute("Cap", pen.Cap.ToString());
			if (pen.Join != Graphics.LineJoin.Miter)
				SetAttribute("Join", pen.Join.ToString());
			if (pen.MiterLimit != 10f)
				SetAttribute("MiterLimit", pen.MiterLimit.ToString(Converter.NumberFormatInfo));
			SetAttribute("Sealed", pen.IsSealed);
		}

		/// <summary>
		/// Compact pen attribute with positional parts: color, width, style, cap, join and miter
		/// limit. The last non-default part decides how many parts are written, and every part
		/// before it is written even if default. For example, a pen whose only change is its cap
		/// gives color, 1, Solid and the cap name.
		/// </summary>
		private void SavePenAsAttribute(string name, Graphics.Pen pen, bool checkReference)
		{
			if (pen == null)
				return;

			if (checkReference && _lpc.Pens.ContainsKey(pen))
			{
				SetAttribute(name, "#Pen" + _lpc.Pens[pen].ToString());
				return;
			}

			string value = FormatColor(pen.Color);
			// pattern counts how many positional parts are needed. Later checks overwrite earlier
			// ones, so it ends at the highest non-default part.
			int pattern = 1;

			if (pen.Width != 1)
				pattern = 2;
			if (pen.Style != Graphics.DashStyle.Solid)
				pattern = 3;
			if (pen.Cap != Graphics.LineCap.Flat)
				pattern = 4;
			if (pen.Join != Graphics.LineJoin.Miter)
				pattern = 5;
			if (pen.MiterLimit != 10f)
				pattern = 6;

			if (pattern > 1)
				value += ", " + pen.Width.ToString(Converter.NumberFormatInfo);
			if (pattern > 2)
				value += ", " + pen.Style.ToString();
			if (pattern > 3)
				value += ", " + pen.Cap.ToString();
			if (pattern > 4)
				value += ", " + pen.Join.ToString();
			if (pattern > 5)
				value += ", " + pen.MiterLimit.ToString(Converter.NumberFormatInfo);
			
			SetAttribute(name, value);
		}

		private void SavePens()
		{
			// The pen table must be filled before borders, corners, rules and shapes are written,
			// since all of them look up references in _lpc.
			_lpc = new PenCollector();
			_report.Process(_lpc);

			if (_lpc.Pens.Count == 0)
				return;

			_writer.WriteStartElement("Pens");

			foreach (KeyValuePair<Graphics.Pen, int> pen in _lpc.Pens)
			{
				SavePen(pen.Key, pen.Value);
			}

			_writer.WriteEndElement();
		}
		#endregion //SavePen

		#region SavePermissions
		/// <summary>
		/// All four permission flags are written whenever an Encryptor element is written.
		/// </summary>
		private void SavePermissions(Preferences.PDF.IPermissions permissions)
		{
			_writer.WriteStartElement("Permissions");

			SetAttribute("Add", permissions.Add);
			SetAttribute("Copy", permissions.Copy);
			SetAttribute("Modify", permissions.Modify);
			SetAttribute("Print", permissions.Print);

			_writer.WriteEndElement();
		}
		#endregion //SavePermissions

		#region SavePoint
        /// <summary>
        /// Written only when either coordinate differs from the given default. For example, a
        /// center of 0.5, 0.3 against the default 0.5, 0.5 gives "0.5, 0.3".
        /// </summary>
        private void SavePointAsAttribute(string name, Graphics.Point point, float defaultX, float defaultY)
		{
            if (point.X != defaultX || point.Y != defaultY)
			{
				string value = point.X.ToString(Converter.NumberFormatInfo) + ", ";

				value += point.Y.ToString(Converter.NumberFormatInfo);

				SetAttribute(name, value);
			}
		}
		#endregion //SavePoint

		#region SavePreferences
		/// <summary>
		/// The PDF, XPS and Printing preferences are always written, each as its own child element.
		/// </summary>
		private void SavePreferences()
		{
			_writer.WriteStartElement("Preferences");

			SavePreferences(_report.Preferences.PDF);
			SavePreferences(_report.Preferences.XPS);
			SavePreferences(_report.Preferences.Printing);

			_writer.WriteEndElement();
		}

		private void SavePreferences(Preferences.PDF.IPdfPreferences preferences)
		{
			_writer.WriteStartElement("PDF");

			// Info and Viewer are always written; Encryptor may write nothing.
			SaveInfo(preferences.Info);
			SaveViewer(preferences.Viewer);
			SaveEncryptor(preferences.Encryptor);

			_writer.WriteEndElement();
		}

		private void SavePreferences(Preferences.XPS.IXpsPreferences preferences)
		{
			_writer.WriteStartElement("XPS");

			SaveInfo(preferences.Info);

			_writer.WriteEndElement();
		}

		private void SavePreferences(Printing.IPrintPreferences preferences)
		{
			_writer.WriteStartElement("Printing");

			// Paper size and orientation are written as enum text, and FitToMargins is written as
			// True or False.
			SetAttribute("PaperSize", preferences.PaperSize.ToString());
			SetAttribute("PaperOrientation", preferences.PaperOrientation.ToString());
			SetAttribute("FitToMargins", preferences.FitToMargins);

			_writer.WriteEndElement();
		}
		#endregion //SavePreferences

		#region SaveRange
		private void SaveRange(Section.Range range)
		{
			_writer.WriteStartElement("Range");

			// Start 1 and End -1 are the defaults and are omitted, so an empty Range element means
			// both are at their defaults.
			if (range.Start != 1)
				SetAttribute("Start", range.Start);
			if (range.End != -1)
				SetAttribute("End", range.End);

			_writer.WriteEndElement();
		}
		#endregion //SaveRange

		#region SaveRectangle
		private void SaveRectangleAsAttribute(string name, Graphics.Rectangle rectangle)
		{
			// An empty rectangle writes nothing. Otherwise the value is x, y, width, height.
			if (!rectangle.IsEmpty)
			{
				string value = rectangle.X.ToString(Converter.NumberFormatInfo) + ", ";

				value += rectangle.Y.ToString(Converter.NumberFormatInfo) + ", ";
				value += rectangle.Width.ToString(Converter.NumberFormatInfo) + ", ";
				value += rectangle.Height.ToString(Converter.NumberFormatInfo);

				SetAttribute(name, value);
			}
		}
		#endregion //SaveRectangle

		#region SaveReport
		/// <summary>
		/// The order matters. SaveResources fills _rc before any font or image looks up a resource
		/// id. Pens and brushes must be collected before styles, patterns and sections write
		/// references to them. Styles come before patterns and sections because both use style ids.
		/// Patterns come before sections, which compare elements with their patterns.
		/// </summary>
		private void SaveReport()
		{
			SaveInfo();
			SavePreferences();
			SaveAttachments();
			SaveResources();
			SavePens();
			SaveBrushes();
			SaveFonts();
			SaveStyles();
			SavePatterns();
			SaveBookmarks();
			SaveSections();
		}
		#endregion //SaveReport

		#region SaveResource
		private void SaveResource(Resource resource)
		{
			// The element is named after the resource type and gets an Id such as "Font3", which
			// is what a "#Font3" Source attribute points at.
			_writer.WriteStartElement(resource.Type.ToString());

			SetAttribute("Id", resource.Type.ToString() + resource.Id.ToString());

			MemoryStream ms = resource.Stream;

			// Image resources are written as their stored bytes. Other resource types are rewound
			// and deflated first.
			if (resource.Type != ResourceType.Image)
			{
				ms.Position = 0;
                ms = _compressor.Deflate(ms);
            }

			byte[] buffer = ms.ToArray();
			_writer.WriteBase64(buffer, 0, buffer.Length);

			_writer.WriteEndElement();
		}
		#endregion //SaveResource

		#region SaveResources
		private void SaveResources()
		{
			_rc = new ResourceCollector();
			_report.Process(_rc);

			if (_rc.Resources.Count == 0)
				return;

			_writer.WriteStartElement("Resources");

			// Three passes write fonts, then images, then metafiles, so resources come out grouped
			// by type whatever order the collector found them in.
			foreach (Resource resource in _rc.Resources)
			{
				if (resource.Type == ResourceType.Font)
					SaveResource(resource);
			}

			foreach (Resource resource in _rc.Resources)
			{
				if (resource.Type == ResourceType.Image)
					SaveResource(resource);
			}

			foreach (Resource resource in _rc.Resources)
			{
				if (resource.Type == ResourceType.Metafile)
					SaveResource(resource);
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveResources

		#region SaveSections
		private void SaveSections()
		{
			// A report without sections writes no Sections element and skips the visitor walk.
			if (_report.Sections.Count == 0)
				return;

			_writer.WriteStartElement("Sections");

			// Hands this writer to the report as a visitor. The report then calls the Process and
			// Exit overrides below for each section and element, and each pair writes one element.
			_report.Process(this);

			_writer.WriteEndElement();
		}
		#endregion //SaveSections

		#region SaveMarginsAsAttribute
		/// <summary>
		/// Margins collapse like paddings: one number when all four are equal, "left, top" when
		/// left equals right and top equals bottom, and otherwise left, right, top, bottom.
		/// </summary>
		private void SaveMarginsAsAttribute(string name, Margins margins)
		{
			if (CheckDefault(margins))
				return;

			string value;

			if (margins.Left == margins.Right && margins.Top == margins.Bottom)
			{
				if (margins.Left == margins.Top)
				{
					value = margins.Left.ToString(Converter.NumberFormatInfo);
				}
				else
				{
					value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Top.ToString(Converter.NumberFormatInfo);
				}
			}
			else
			{
				value = margins.Left.ToString(Converter.NumberFormatInfo) + ", " + margins.Right.ToString(Converter.NumberFormatInfo) + ", " + margins.Top.ToString(Converter.NumberFormatInfo) + ", " + margins.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}
		#endregion //SaveMarginsAsAttribute

		#region SaveStyle
		/// <summary>
		/// A style entry writes spacing only when non-zero, then its font, brush and highlight. The
		/// font uses reference checking off, so a style always describes its font in full, while
		/// the brush and highlight may become "#BrushN" references.
		/// </summary>
		private void SaveStyle(Text.Style style, int id)
		{
			_writer.WriteStartElement("Style");

			SetAttribute("Id", "Style" + id.ToString());
			if (style.CharSpacing != 0)
				SetAttribute("CharSpacing", style.CharSpacing);
			if (style.WordSpacing != 0)
				SetAttribute("WordSpacing", style.WordSpacing);
			bool fontAsAttribute = SaveFontAsAttribute("Font", style.Font, style.FontVariant, false);
			bool brushAsAttribute = SaveBrushAsAttribute("Brush", style.Brush, true);
			bool highlightAsAttribute = SaveBrushAsAttribute("Highlight", style.Highlight, true);

			// The element forms follow all of the attributes.
			if (!fontAsAttribute)
				SaveFont("Font", style.Font, style.FontVariant, false);
			if (!brushAsAttribute)
				SaveBrush("Brush", style.Brush, true);
			if (!highlightAsAttribute)
				SaveBrush("Highlight", style.Highlight, true);

			_writer.WriteEndElement();
		}
		#endregion //SaveStyle

		#region SaveStyles
		private void SaveStyles()
		{
			// The style table is kept in _sc. SetAttribute(string, Style) and FormatStyle write
			// nothing for a style that is missing from it.
			_sc = new StyleCollector();
			_report.Process(_sc);

			if (_sc.Styles.Count == 0)
				return;

			_writer.WriteStartElement("Styles");

			foreach (Text.Style style in _sc.Styles)
			{
				SaveStyle(style, _sc.GetId(style));
			}

			_writer.WriteEndElement();
		}
		#endregion //SaveStyles

		#region SaveTable
		/// <summary>
		/// Table cell patterns, unlike grid cell patterns, also carry horizontal margins.
		/// </summary>
		private void SaveTableCellPattern(TableCellPattern cell)
		{
			_writer.WriteStartElement("Cell");

			SaveAlignmentAsAttribute("Alignment", cell.Alignment);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.Borders);
			SaveHorizontalMarginsAsAttribute("Margins", cell.Margins);
			SavePaddingsAsAttribute("Paddings", cell.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);

			_writer.WriteEndElement();
		}

		private void SaveTableDividerPattern(TableDividerPattern divider)
		{
			_writer.WriteStartElement("Divider");

			// Inner is written only when true, and the cell pattern follows as a child.
			if (divider.Inner)
				SetAttribute("Inner", true);

			SaveVerticalMarginsAsAttribute("Margins", divider.Margins);
			SaveTableCellPattern(divider.Cell);

			_writer.WriteEndElement();
		}

		private void SaveTableFooterPattern(TableFooterPattern footer)
		{
			_writer.WriteStartElement("Footer");

			if (footer.Repeat)
				SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", footer.Margins);
			SaveTableCellPattern(footer.Cell);

			_writer.WriteEndElement();
		}

		private void SaveTableHeaderPattern(TableHeaderPattern header)
		{
			_writer.WriteStartElement("Header");

			if (header.Repeat)
				SetAttribute("Repeat", true);

			SaveVerticalMarginsAsAttribute("Margins", header.Margins);
			SaveTableCellPattern(header.Cell);

			_writer.WriteEndElement();
		}

		private void SaveTableRowPattern(TableRowPattern row)
		{
			_writer.WriteStartElement("Row");

			SaveVerticalMarginsAsAttribute("Margins", row.Margins);
			SaveTableCellPattern(row.Cell);

			_writer.WriteEndElement();
		}
		#endregion //SaveTable

		#region SaveText
		/// <summary>
		/// Text alignment with Top vertical writes only the horizontal name. Any other vertical
		/// writes both names, such as "Center, Bottom".
		/// </summary>
		private void SaveTextAlignmentAsAttribute(string name, TextAlignment alignment)
		{
			if (CheckDefault(alignment))
				return;

			string value;

			if (alignment.Vertical == Alignment.Top)
			{
				value = alignment.Horizontal.ToString();
			}
			else
			{
				value = alignment.Horizontal.ToString() + ", " + alignment.Vertical.ToString();
			}

			SetAttribute(name, value);
		}

		/// <summary>
		/// Writes a text's atoms as mixed XML content. Runs of characters are buffered and written
		/// as one string. A change of style wraps the following characters in a Block element with
		/// a Style attribute, a change of hyperlink wraps atoms in a Link element, and special
		/// atoms become empty elements. For text style S0 with "ab" in S0, "cd" in S1 and "e" in
		/// S0, the output is ab, then a Block for S1 around cd, then e.
		/// </summary>
		private void SaveTextBody(Text.Text text)
		{
			bool startBlock = false;
			bool startLink = false;
			// style tracks the style currently in effect in the output. It starts as the text's
			// own style, which never needs a Block.
			Text.Style style = text.StyleResolved;
			Text.Hyperlink link = null;
			CharBuffer charBuffer = new CharBuffer();

			// Indentation is turned off so the writer adds no whitespace around the Block, Link
			// and atom elements inside the text. Process(Text) or Exit(Text) turns it back on.
			_writer.Formatting = Formatting.None;

            foreach (Text.Atoms.Atom atom in text.Atoms)
			{
				bool appendStyle = false;

                // Any non-character atom ends the current run of characters, so the pending text
                // is written before that atom's element.
                if (atom.Type != Text.Atoms.AtomType.Char && charBuffer.Count > 0)
				{
					_writer.WriteString(charBuffer.ToString());
					charBuffer.Clear();
				}

				// Hyperlinks are compared by reference. A change closes any open Block and Link
				// and may open a new Link.
				if (!ReferenceEquals(link, atom.Hyperlink))
				{
					if (charBuffer.Count > 0)
					{
						_writer.WriteString(charBuffer.ToString());
						charBuffer.Clear();
					}

					link = atom.Hyperlink;

					if (startLink)
					{
						if (startBlock)
						{
							_writer.WriteEndElement();
							startBlock = false;
						}

						_writer.WriteEndElement();
						// After a Link closes, the next atom must restate its style, because any
						// Block that carried that style was closed together with the link.
						appendStyle = true;
						startLink = false;
					}

					if (link != null)
					{
						if (startBlock)
						{
							_writer.WriteEndElement();
							startBlock = false;
						}

						_writer.WriteStartElement("Link");
						SetAttribute("Reference", link.Reference);
						// A new Link whose atom style differs from the current one takes the Style
						// attribute itself when that style is not the text's own. appendStyle is
						// then cleared so no extra Block is opened for the same style.
						if (!ReferenceEquals(style, atom.Style))
						{
							style = atom.Style;
							if (!ReferenceEquals(style, text.StyleResolved))
								SetAttribute("Style", style);
							appendStyle = false;
						}
						startLink = true;
					}
				}

				bool setStyle = false;
                // Images and targets carry no style in the output, so they neither change the
                // tracked style nor close an open Block.
                if (atom.Type != Text.Atoms.AtomType.Image && atom.Type != Text.Atoms.AtomType.Target)
				{
					if (appendStyle || !ReferenceEquals(style, atom.Style))
					{
						if (charBuffer.Count > 0)
						{
							_writer.WriteString(charBuffer.ToString());
							charBuffer.Clear();
						}

						style = atom.Style;

						if (startBlock)
						{
							_writer.WriteEndElement();
							startBlock = false;
						}

						// Returning to the text's own style closes the Block and opens none. Any
						// other style sets setStyle for the atom written below.
						if (!ReferenceEquals(style, text.StyleResolved))
							setStyle = true;
					}
				}

				switch (atom.Type)
				{
					case Text.Atoms.AtomType.Char:
						// Only characters open a Block. The other styled atoms carry Style on
						// their own element instead.
						if (setStyle)
						{
							_writer.WriteStartElement("Block");
							SetAttribute("Style", style);
							startBlock = true;
						}
						Text.Atoms.Char ch = (Text.Atoms.Char)atom;
						charBuffer.Add(ch.Value);
						break;

					case Text.Atoms.AtomType.MergeCode:
						Text.Atoms.MergeCode mergeCode = (Text.Atoms.MergeCode)atom;
						_writer.WriteStartElement("MergeCode");
						SetAttribute("Name", mergeCode.Name);
						if (setStyle)
							SetAttribute("Style", style);
						_writer.WriteEndElement();
						break;

                    case Text.Atoms.AtomType.DateTime:
                        Text.Atoms.DateTime dt = (Text.Atoms.DateTime)atom;
						_writer.WriteStartElement("DateTime");
						SetAttribute("Format", dt.Format);
						if (setStyle)
							SetAttribute("Style", style);
						_writer.WriteEndElement();
						break;

                    case Text.Atoms.AtomType.PageNumber:
                        Text.Atoms.PageNumber pn = (Text.Atoms.PageNumber)atom;
						_writer.WriteStartElement("PageNumber");
						// Decimal is the page number format default and is omitted.
						if (pn.Format != PageNumberFormat.Decimal)
							SetAttribute("Format", pn.Format.ToString());
						if (setStyle)
							SetAttribute("Style", style);
						_writer.WriteEndElement();
						break;

                    case Text.Atoms.AtomType.Leader:
                        Text.Atoms.Leader leader = (Text.Atoms.Leader)atom;
						_writer.WriteStartElement("Leader");
						// Spaces is the leader default and is omitted.
						if (leader.Format != LeaderFormat.Spaces)
							SetAttribute("Format", leader.Format.ToString());
						if (setStyle)
							SetAttribute("Style", style);
						_writer.WriteEndElement();
						break;

                    case Text.Atoms.AtomType.Target:
                        Text.Atoms.Target target = (Text.Atoms.Target)atom;
						_writer.WriteStartElement("Target");
						// Targets write their name and caption and never take a style.
						SetAttribute("Name", target.Value.Name);
						SetAttribute("Caption", target.Value.Caption);
						_writer.WriteEndElement();
						break;

                    case Text.Atoms.AtomType.Image:
                        Text.Atoms.Image img = (Text.Atoms.Image)atom;
						// The element name comes from the atom type's enum text.
						_writer.WriteStartElement(atom.Type.ToString());
						SaveImage(img.Value);
						// The image's natural size is converted from pixels to points. Width and
						// Height are written only when the atom's size differs from that natural
						// size.
						float width = Converter.PixelsToPoints(img.Value.Width);
						float height = Converter.PixelsToPoints(img.Value.Height);
						if (width != img.Size.Width)
							SetAttribute("Width", img.Size.Width);
						if (height != img.Size.Height)
							SetAttribute("Height", img.Size.Height);
						SaveIndentsAsAttribute("Indents", img.Indents);
						// Bottom is the default alignment for an inline image.
						if (img.Alignment != ImageAlignment.Bottom)
							SetAttribute("Alignment", img.Alignment.ToString());
						_writer.WriteEndElement();
						break;
				}
			}

			// The final flush and closing run from inner to outer: pending characters first, then
			// the Block, then the Link.
			if (charBuffer.Count > 0)
				_writer.WriteString(charBuffer.ToString());

			if (startBlock)
				_writer.WriteEndElement();
			
			if (startLink)
				_writer.WriteEndElement();
		}

		/// <summary>
		/// The first-letter settings write a style id and box indents.
		/// </summary>
		private void SaveTextFirstLetter(FirstLetter fl)
		{
			_writer.WriteStartElement("FirstLetter");

			SetAttribute("Style", fl.Style);
			SaveIndentsAsAttribute("Indents", fl.Indents);

			_writer.WriteEndElement();
		}

		/// <summary>
		/// All three values equal give one number. A zero first-line indent gives "left, right", so
		/// 0, 10, 0 gives "10, 0". Otherwise the value is first, left, right.
		/// </summary>
		private void SaveTextIndentsAsAttribute(string name, Text.Indents indents)
		{
			if (CheckDefault(indents))
				return;

			string value;

			if (indents.First == indents.Left && indents.First == indents.Right)
			{
				value = indents.First.ToString(Converter.NumberFormatInfo);
			}
			else if (indents.First == 0)
			{
				value = indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = indents.First.ToString(Converter.NumberFormatInfo) + ", " + indents.Left.ToString(Converter.NumberFormatInfo) + ", " + indents.Right.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}

		private void SaveTextLineNumbering(TextLineNumbering ln)
		{
			_writer.WriteStartElement("LineNumbering");

			SetAttribute("Style", ln.Style);
			// First defaults to 1 and the offsets to 0. Unlike section line numbering, no Continue
			// flag is written here.
			if (ln.First != 1)
				SetAttribute("First", ln.First);
			if (ln.OffsetX != 0)
				SetAttribute("OffsetX", ln.OffsetX);
			if (ln.OffsetY != 0)
				SetAttribute("OffsetY", ln.OffsetY);

			_writer.WriteEndElement();
		}

		private void SaveTextTab(Text.Tab tab)
		{
			_writer.WriteStartElement("Tab");

			// Offset 35 and a Spaces leader are the tab defaults.
			if (tab.Offset != 35)
				SetAttribute("Offset", tab.Offset);
			if (tab.Leader != LeaderFormat.Spaces)
				SetAttribute("Leader", tab.Leader.ToString());
			
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Element form of tabs: the default stop's settings as attributes, then each explicit stop
		/// as a Tab child.
		/// </summary>
		private void SaveTextTabs(string tag, Text.Tabs tabs)
		{
			_writer.WriteStartElement(tag);

			if (tabs.Default.Offset != 35)
				SetAttribute("Offset", tabs.Default.Offset);
			if (tabs.Default.Leader != LeaderFormat.Spaces)
				SetAttribute("Leader", tabs.Default.Leader.ToString());

			foreach (Text.Tab tab in tabs.Content)
			{
				SaveTextTab(tab);
			}

			_writer.WriteEndElement();
		}

		/// <summary>
		/// Any explicit stop forces the element form. Otherwise the default stop fits as "offset"
		/// or as "offset, leader".
		/// </summary>
		private bool SaveTextTabsAsAttribute(string name, Text.Tabs tabs)
		{
			if (CheckDefault(tabs))
				return true;

			if (tabs.Content.Count > 0)
				return false;

			string value;

			if (tabs.Default.Leader == LeaderFormat.Spaces)
			{
				value = tabs.Default.Offset.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = tabs.Default.Offset.ToString(Converter.NumberFormatInfo) + ", " + tabs.Default.Leader.ToString();
			}

			SetAttribute(name, value);

			return true;
		}
		#endregion //SaveText

		#region SaveTOC
		private void SaveTOCLevel(Level level)
		{
			_writer.WriteStartElement("Level");
			
			// A TOC level writes a style id, box indents and a leader, with Spaces as the omitted
			// default.
			SetAttribute("Style", level.Style);
			SaveIndentsAsAttribute("Indents", level.Indents);
			if (level.Leader != LeaderFormat.Spaces)
				SetAttribute("Leader", level.Leader.ToString());

			_writer.WriteEndElement();
		}
		#endregion //SaveTOC

		#region SaveTree
		private void SaveTreeCaptionPattern(TreeCaptionPattern caption)
		{
			_writer.WriteStartElement("Caption");

            // Vertical is the layout default.
            if (caption.Layout != Layout.Vertical)
                SetAttribute("Layout", caption.Layout.ToString());
			SaveAlignmentAsAttribute("Alignment", caption.Alignment);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", caption.Borders);
			SaveMarginsAsAttribute("Margins", caption.Margins);
			SavePaddingsAsAttribute("Paddings", caption.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", caption.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", caption.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", caption.Background);

			_writer.WriteEndElement();
		}

        /// <summary>
        /// Non-default lines write the compact pen text, so a solid width-1 pen gives just its
        /// color.
        /// </summary>
        private void SaveTreeLinesAsAttribute(string name, Lines lines)
		{
			if (CheckDefault(lines))
				return;

			SetAttribute(name, FormatPen(lines.Pen, true));
		}

		private void SaveTreeNodePattern(TreeNodePattern node)
		{
			_writer.WriteStartElement("Node");

			// Indent 10 and Interval 5 are node defaults, the same values Process(Node) compares
			// against when a tree has no pattern.
			if (node.Indent != 10f)
				SetAttribute("Indent", node.Indent);
			if (node.Interval != 5f)
				SetAttribute("Interval", node.Interval);
			
			SaveTreeLinesAsAttribute("Lines", node.Lines);
			SaveTreeCaptionPattern(node.Caption);

			_writer.WriteEndElement();
		}
		#endregion //SaveTree

		#region SaveVerticalMarginsAsAttribute
		/// <summary>
		/// Equal top and bottom write one number; otherwise the value is "top, bottom".
		/// </summary>
		private void SaveVerticalMarginsAsAttribute(string name, VerticalMargins margins)
		{
			if (CheckDefault(margins))
				return;

			string value;

			if (margins.Top == margins.Bottom)
			{
				value = margins.Top.ToString(Converter.NumberFormatInfo);
			}
			else
			{
				value = margins.Top.ToString(Converter.NumberFormatInfo) + ", " + margins.Bottom.ToString(Converter.NumberFormatInfo);
			}

			SetAttribute(name, value);
		}
		#endregion //SaveVerticalMarginsAsAttribute

		#region SaveViewer
		/// <summary>
		/// All five viewer flags are always written, as True or False.
		/// </summary>
		private void SaveViewer(Preferences.PDF.IViewer viewer)
		{
			_writer.WriteStartElement("Viewer");

			SetAttribute("HideToolbar", viewer.HideToolbar);
			SetAttribute("HideMenubar", viewer.HideMenubar);
			SetAttribute("HideWindowUI", viewer.HideWindowUI);
			SetAttribute("FitWindow", viewer.FitWindow);
			SetAttribute("CenterWindow", viewer.CenterWindow);

			_writer.WriteEndElement();
		}
		#endregion //SaveViewer

		#region SaveWidth
		/// <summary>
		/// Width counterpart of SaveHeight: "Max", "Auto", a fixed number, or a percent with an
		/// optional [min, max] constraint.
		/// </summary>
		private void SaveWidth(Width width)
		{
			switch (width.Type)
			{
				case WidthType.Fixed:
					SetAttribute("Width", ((FixedWidth)width).Value);
					break;

				case WidthType.Relative:
					RelativeWidth relative = (RelativeWidth)width;

					if (relative.Constraint != null)
						SetAttribute("Width", relative.Value.ToString(Converter.NumberFormatInfo) + "% [" + relative.Constraint.Min.ToString(Converter.NumberFormatInfo) + ", " + relative.Constraint.Max.ToString(Converter.NumberFormatInfo) + "]");
					else
						SetAttribute("Width", relative.Value.ToString(Converter.NumberFormatInfo) + "%");

					break;

				case WidthType.Max:
					SetAttribute("Width", "Max");
					break;

				case WidthType.Auto:
					SetAttribute("Width", "Auto");
					break;
			}
		}
		#endregion //SaveWidth
		#region SetAttribute
		/// <summary>
		/// Null and empty strings write no attribute, which lets callers pass optional values
		/// without checking them first.
		/// </summary>
		private void SetAttribute(string name, string value)
		{
			if (value != null && value != "")
				_writer.WriteAttributeString(name, value);
		}

		private void SetAttribute(string name, int value)
		{
			// Integers are always written, even when zero; callers that omit defaults test before
			// calling.
			_writer.WriteAttributeString(name, value.ToString());
		}

		private void SetAttribute(string name, float value)
		{
			// Floats are formatted with Converter.NumberFormatInfo, the same format used for every
			// number inside compound attribute values.
			_writer.WriteAttributeString(name, value.ToString(Converter.NumberFormatInfo));
		}

		private void SetAttribute(string name, bool value)
		{
			// Booleans are always written, as True or False.
			_writer.WriteAttributeString(name, value.ToString());
		}

		private void SetAttribute(string name, DateTime value)
		{
			// Dates are formatted with Converter.DateTimeFormatInfo.
			_writer.WriteAttributeString(name, Convert.ToString(value, Converter.DateTimeFormatInfo));
		}

		private void SetAttribute(string name, Graphics.Color value)
		{
			// A null color writes nothing.
			if (value != null)
				_writer.WriteAttributeString(name, FormatColor(value));
		}

		private void SetAttribute(string name, Text.Style value)
		{
			// A style reference uses the style table id, and a style missing from the table writes
			// nothing.
			int id = _sc.GetId(value);

			if (id != -1)
				_writer.WriteAttributeString(name, "Style" + id.ToString());
		}

        private void SetAttribute(string name, TextPattern value)
        {
            // Pattern references take the form "TextN", "TableN", "GridN", "FlowN", "ListN" or
            // "TreeN", matching the Id written in the Patterns table.
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "Text" + id.ToString());
        }

        private void SetAttribute(string name, TablePattern value)
        {
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "Table" + id.ToString());
        }

        private void SetAttribute(string name, GridPattern value)
        {
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "Grid" + id.ToString());
        }

        private void SetAttribute(string name, FlowPattern value)
        {
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "Flow" + id.ToString());
        }

        private void SetAttribute(string name, ListPattern value)
        {
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "List" + id.ToString());
        }

        private void SetAttribute(string name, TreePattern value)
        {
            int id = _pc.GetId(value);
            
            if (id != -1)
                _writer.WriteAttributeString(name, "Tree" + id.ToString());
        }
		#endregion //SetAttribute
		#endregion //FormatXXX / SaveXXX / SetAttribute

		#region Exit

		#region Section
		/// <summary>
		/// Each Exit closes the element opened by the matching Process. The walk calls them in
		/// reverse nesting order, so one missing or extra WriteEndElement would misplace every
		/// later element.
		/// </summary>
		public override void Exit(Section.Section section)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Closes the section Header element, which Process(SectionHeader) always opens.
		/// </summary>
		public override void Exit(SectionHeader header)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(SectionFooter footer)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Stationery stationery)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Decoration decoration)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Closes the Page element opened for a section page.
		/// </summary>
		public override void Exit(SectionPage page)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Segment, segment header and segment footer each always open an element, so their Exit
		/// methods close without checks.
		/// </summary>
		public override void Exit(Segment.Segment segment)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(SegmentHeader header)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(SegmentFooter footer)
		{
			_writer.WriteEndElement();
		}
		#endregion //Section

		#region QuickText
		/// <summary>
		/// Quick elements close unconditionally, because their Process methods always open an
		/// element.
		/// </summary>
		public override void Exit(QuickText.QuickText text)
		{
			_writer.WriteEndElement();
		}
		#endregion //QuickText

		#region QuickImage
		public override void Exit(QuickImage image)
		{
			_writer.WriteEndElement();
		}
		#endregion //QuickImage

		#region QuickList
		public override void Exit(QuickList.QuickList list)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(QuickListItem item)
		{
			_writer.WriteEndElement();
		}
		#endregion //QuickList

		#region QuickTable
		public override void Exit(QuickTable.QuickTable table)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Closes only when Process opened a Header, which it skips for an empty header; the two
		/// count checks must stay the same.
		/// </summary>
		public override void Exit(QuickTableHeader header)
		{
			if (header.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		/// <summary>
		/// The footer and divider checks below mirror their Process methods in the same way.
		/// </summary>
		public override void Exit(QuickTableFooter footer)
		{
			if (footer.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(QuickTableDivider divider)
		{
			if (divider.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(QuickTableRow row)
		{
			_writer.WriteEndElement();
		}
        
		public override void Exit(TextCell cell)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(ImageCell cell)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(ContainerCell cell)
		{
			_writer.WriteEndElement();
		}
		#endregion //QuickTable

		#region Elements
		/// <summary>
		/// Closes the Text element. Indentation is restored here for the case where no Body element
		/// was written.
		/// </summary>
		public override void Exit(Text.Text text)
		{
			_writer.WriteEndElement();

			// enable body tag formating
			_writer.Formatting = Formatting.Indented;
		}

        public override void Exit(Image image)
        {
            _writer.WriteEndElement();
        }

		public override void Exit(Metafile metafile)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Rule rule)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Gap gap)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Group group)
        {
            _writer.WriteEndElement();
        }

		public override void Exit(Chain chain)
		{
			_writer.WriteEndElement();
		}
		#endregion //Elements

		#region Band
		/// <summary>
		/// Mirrors Process(BandHeader), which writes nothing when the header has no content.
		/// </summary>
		public override void Exit(BandHeader header)
		{
			if (header.Content.Count > 0)
				_writer.WriteEndElement();
		}

        public override void Exit(Band.Band band)
        {
            _writer.WriteEndElement();
        }

		public override void Exit(BandFooter footer)
		{
			if (footer.Content.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(BandDivider divider)
		{
			if (divider.Content.Count > 0)
				_writer.WriteEndElement();
		}
		#endregion //Band

		#region Table
		public override void Exit(Table.Table table)
        {
            _writer.WriteEndElement();
        }

		/// <summary>
		/// The table header, footer and divider close only when they have cells, matching their
		/// Process methods.
		/// </summary>
		public override void Exit(TableHeader header)
		{
			if (header.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(TableFooter footer)
		{
			if (footer.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(TableDivider divider)
		{
			if (divider.Cells.Count > 0)
				_writer.WriteEndElement();
		}

        public override void Exit(TableRow row)
        {
            _writer.WriteEndElement();
        }
        
        public override void Exit(TableCell cell)
        {
            _writer.WriteEndElement();
        }
		#endregion //Table

		#region Grid
		public override void Exit(GridColumn column)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// The grid header, footer and divider follow the same count rule as the table ones.
		/// </summary>
		public override void Exit(GridHeader header)
		{
			if (header.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(GridFooter footer)
		{
			if (footer.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(GridDivider divider)
		{
			if (divider.Cells.Count > 0)
				_writer.WriteEndElement();
		}

		public override void Exit(GridRow row)
		{
			_writer.WriteEndElement();
		}
        
		public override void Exit(GridCell cell)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Grid.Grid grid)
		{
			_writer.WriteEndElement();
		}
		#endregion //Grid

		#region Flow
		public override void Exit(FlowColumn column)
		{
			_writer.WriteEndElement();
		}

		/// <summary>
		/// Breaks close the element their Process opened, even though it carries no attributes.
		/// </summary>
		public override void Exit(FlowColumnBreak columnBreak)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(RowBreak rowBreak)
		{
			_writer.WriteEndElement();
		}
		#endregion //Flow

		#region List
		public override void Exit(List.List list)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(ListItem item)
		{
			_writer.WriteEndElement();
		}

        public override void Exit(Flow.Flow flow)
        {
            _writer.WriteEndElement();
        }
		#endregion //List

		#region Tree
        /// <summary>
        /// Tree, node and caption elements each close the element their Process always opens.
        /// </summary>
        public override void Exit(Tree.Tree tree)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Node node)
        {
            _writer.WriteEndElement();
        }
        
        public override void Exit(Caption caption)
        {
            _writer.WriteEndElement();
        }
		#endregion //Tree

		#region Shapes
		/// <summary>
		/// Shape and site Exit methods close elements whose child content, such as pens, brushes or
		/// path commands, Process has already written.
		/// </summary>
		public override void Exit(Site site)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Shapes.Label label)
		{
			_writer.WriteEndElement();
		}

        public override void Exit(Shapes.Line line)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Polyline polyline)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Polygon polygon)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Rectangle rectangle)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Ellipse ellipse)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Arc arc)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Pie pie)
        {
            _writer.WriteEndElement();
        }

        public override void Exit(Shapes.Path path)
        {
            _writer.WriteEndElement();
		}

		/// <summary>
		/// Closing Canvas comes after the replayed drawing commands that Process(Canvas) wrote
		/// inside it.
		/// </summary>
		public override void Exit(Canvas canvas)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(Rotator rotator)
		{
			_writer.WriteEndElement();
		}
		#endregion //Shapes

		#region Layout
		/// <summary>
		/// Layout elements close unconditionally.
		/// </summary>
		public override void Exit(Container container)
		{
			_writer.WriteEndElement();
		}

        public override void Exit(Condition condition)
        {
            _writer.WriteEndElement();
		}

		public override void Exit(Stretcher stretcher)
		{
			_writer.WriteEndElement();
		}
	    #endregion //Layout

	    #region Miscellaneous
		public override void Exit(Dummy dummy)
		{
			_writer.WriteEndElement();
		}

		public override void Exit(PageBreak pageBreak)
		{
			_writer.WriteEndElement();
	    }
	    #endregion //Miscellaneous

        #region TOC
        /// <summary>
        /// TOC and Index close after their Level children, which their Process methods wrote.
        /// </summary>
        public override void Exit(TOC.TOC toc)
        {
            _writer.WriteEndElement();
        }
        #endregion //TOC

        #region Index
        public override void Exit(Index.Index index)
        {
            _writer.WriteEndElement();
        }        
        #endregion //Index
		#endregion //Exit

		#region Process

		#region Section
        /// <summary>
        /// Opens a Section and records it in _section so that Process(SectionPage) can compare each
        /// page with the section's page settings. Page attributes use the resolved values.
        /// </summary>
        public override void Process(Section.Section section)
        {
            _writer.WriteStartElement("Section");
			_section = section;
			// Flip is written only when true, and Portrait orientation is the default.
			if (section.Flip)
				SetAttribute("Flip", true);
            if (section.PageOrientation != PageOrientation.Portrait)
                SetAttribute("PageOrientation", section.PageOrientation.ToString());
            SavePageSizeAsAttribute("PageSize", section.PageSize);
            SaveAlignmentAsAttribute("PageAlignment", section.PageAlignmentResolved);
			bool pageBordersAsAttribute = SaveBordersAsAttribute("PageBorders", section.PageBordersResolved);
            // Page margins are written under the name PageSpacings.
            SaveMarginsAsAttribute("PageSpacings", section.PageMarginsResolved);
			SavePaddingsAsAttribute("PagePaddings", section.PagePaddings);
			bool pageBackgroundAsAttribute = SaveBackgroundAsAttribute("PageBackground", section.PageBackground);

			if (!pageBordersAsAttribute)
				SaveBorders("PageBorders", section.PageBordersResolved);
			if (!pageBackgroundAsAttribute)
				SaveBackground("PageBackground", section.PageBackground);

			// The numbering elements come last, after any PageBorders and PageBackground children.
			if (section.PageNumbering != null)
                SavePageNumbering(section.PageNumbering);

			if (section.LineNumbering != null)
				SaveLineNumbering(section.LineNumbering);
		}

        public override void Process(SectionHeader header)
        {
			_writer.WriteStartElement("Header");

            // A height of 0 is omitted, while Repeat is always written.
            if (header.Height != 0)
				SetAttribute("Height", header.Height);
			
            SetAttribute("Repeat", header.Repeat);
        }

        public override void Process(SectionFooter footer)
        {
			_writer.WriteStartElement("Footer");

            if (footer.Height != 0)
				SetAttribute("Height", footer.Height);

			SetAttribute("Repeat", footer.Repeat);
        }

        public override void Process(Stationery stationery)
        {
			_writer.WriteStartElement("Stationery");

			// Stationery writes only its Repeat flag, and always writes it.
			SetAttribute("Repeat", stationery.Repeat);
        }

        public override void Process(Decoration decoration)
        {
			_writer.WriteStartElement("Decoration");

			// Rear is written only when true, and All is the master range default.
			if (decoration.Rear)
				SetAttribute("Rear", true);

			if (decoration.MasterRange != MasterRange.All)
				SetAttribute("MasterRange", decoration.MasterRange.ToString());

			// Each range is written as a Range child after the attributes.
			foreach (Section.Range range in decoration.Ranges)
			{
				SaveRange(range);
			}
		}

		/// <summary>
		/// Writes a page's own settings only where they differ from the section's. A differing
		/// value that is default is written as the literal Default, and any other differing value
		/// in its usual form. Width and height are compared with the section's page size, so
		/// _section must already be set by Process(Section).
		/// </summary>
		public override void Process(SectionPage page)
		{
			_writer.WriteStartElement("Page");

			if (page.Blank)
				SetAttribute("Blank", true);

			if (page.Width != _section.PageSize.Width)
				SetAttribute("Width", page.Width);

			if (page.Height != _section.PageSize.Height)
				SetAttribute("Height", page.Height);

			// Both flags start true so that, when the page matches the section, no child element
			// is written.
			bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

			if (page.Borders != _section.PageBordersResolved)
			{
				// An explicit Default is needed here because the attribute forms write nothing for
				// default values, which would otherwise read as "same as the section".
				if (CheckDefault(page.Borders))
					SetAttribute("Borders", "Default");
				else
					bordersAsAttribute = SaveBordersAsAttribute("Borders", page.Borders);
			}

			if (page.Margins != _section.PageMarginsResolved)
			{
				if (CheckDefault(page.Margins))
					SetAttribute("Margins", "Default");
				else
					SaveMarginsAsAttribute("Margins", page.Margins);
			}

			if (page.Paddings != _section.PagePaddings)
			{
				if (CheckDefault(page.Paddings))
					SetAttribute("Paddings", "Default");
				else
					SavePaddingsAsAttribute("Paddings", page.Paddings);
			}

			if (page.Background != _section.PageBackground)
			{
				if (CheckDefault(page.Background))
					SetAttribute("Background", "Default");
				else
					backgroundAsAttribute = SaveBackgroundAsAttribute("Background", page.Background);
			}

			// Borders and Background children are written only after every attribute above.
			if (!bordersAsAttribute)
				SaveBorders("Borders", page.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", page.Background);
		}
		#endregion //Section

		#region Segment
        public override void Process(Segment.Segment segment)
        {
			_writer.WriteStartElement("Segment");

            if (segment.Stretch)
                SetAttribute("Stretch", true);
            // The resolved alignment and margins are written, so inherited values appear in the
            // output too.
            SaveAlignmentAsAttribute("Alignment", segment.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", segment.Borders);
			SaveMarginsAsAttribute("Margins", segment.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", segment.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", segment.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", segment.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", segment.Background);
		}

        public override void Process(SegmentHeader header)
        {
			_writer.WriteStartElement("Header");

            // Auto height and Vertical layout are defaults, while Repeat is always written for
            // segment headers.
            if (header.Height.Type != HeightType.Auto) SaveHeight(header.Height);
            if (header.Layout != Layout.Vertical) SetAttribute("Layout", header.Layout.ToString());
            SetAttribute("Repeat", header.Repeat);
            SaveAlignmentAsAttribute("Alignment", header.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", header.Borders);
			SaveMarginsAsAttribute("Margins", header.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", header.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", header.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", header.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", header.Background);
		}

        public override void Process(SegmentFooter footer)
        {
			_writer.WriteStartElement("Footer");

            // The segment footer writes the same settings as the segment header.
            if (footer.Height.Type != HeightType.Auto) SaveHeight(footer.Height);
            if (footer.Layout != Layout.Vertical) SetAttribute("Layout", footer.Layout.ToString());
            SetAttribute("Repeat", footer.Repeat);
            SaveAlignmentAsAttribute("Alignment", footer.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", footer.Borders);
			SaveMarginsAsAttribute("Margins", footer.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", footer.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", footer.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", footer.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", footer.Background);
		}
		#endregion //Segment

		#region QuickText
        public override void Process(QuickText.QuickText text)
        {
			_writer.WriteStartElement("QuickText");

            // The whole text is written as one Content attribute rather than as element content.
            SetAttribute("Content", text.Content);
            if (text.Indent != 0f)
            SetAttribute("Indent", text.Indent);
            if (text.Interval != 0f)
            SetAttribute("Interval", text.Interval);
            if (text.KeepSolid)
                SetAttribute("KeepSolid", true);
            // Fonts and brushes that are in the report tables become references.
            bool fontAsAttribute = SaveFontAsAttribute("Font", text.Font, FontVariant.Normal, true);
            bool brushAsAttribute = SaveBrushAsAttribute("Brush", text.Brush, true);
            // No borders, paddings or background are written for quick text.
            SaveTextAlignmentAsAttribute("Alignment", text.Alignment);
			SaveMarginsAsAttribute("Margins", text.MarginsResolved);

            if (!fontAsAttribute)
				SaveFont("Font", text.Font, FontVariant.Normal, true);
            if (!brushAsAttribute)
				SaveBrush("Brush", text.Brush, true);
		}
		#endregion //QuickText

		#region QuickImage
        public override void Process(QuickImage image)
        {
			_writer.WriteStartElement("QuickImage");

            // Image source, converter and compressor come first. An Alpha of 1 is the default.
            SaveImage(image.Value);
            // The transparent color is written only when it is not null.
            SetAttribute("TransparentColor", image.TransparentColor);
            if (image.Alpha != 1)
            SetAttribute("Alpha", image.Alpha);
            if (image.Stretch)
                SetAttribute("Stretch", true);
			SaveMarginsAsAttribute("Margins", image.MarginsResolved);
		}
		#endregion //QuickImage

		#region QuickList
		public override void Process(QuickList.QuickList list)
        {
			_writer.WriteStartElement("QuickList");

            // Numbered is written only when true, and Interval 5 is the default.
            if (list.Numbered)
                SetAttribute("Numbered", list.Numbered);
            if (list.Interval != 5)
            SetAttribute("Interval", list.Interval);
            if (list.KeepSolid)
                SetAttribute("KeepSolid", true);
            bool fontAsAttribute = SaveFontAsAttribute("Font", list.Font, FontVariant.Normal, true);
            bool brushAsAttribute = SaveBrushAsAttribute("Brush", list.Brush, true);
            SaveMarginsAsAttribute("Margins", list.MarginsResolved);

            if (!fontAsAttribute)
				SaveFont("Font", list.Font, FontVariant.Normal, true);
            if (!brushAsAttribute)
				SaveBrush("Brush", list.Brush, true);
		}

		public override void Process(QuickListItem item)
        {
			_writer.WriteStartElement("Item");

            // An item writes its text as a Content attribute plus its two keep flags.
            SetAttribute("Content", item.Content);

			if (item.KeepSolid)
				SetAttribute("KeepSolid", true);
			if (item.KeepWithNext)
				SetAttribute("KeepWithNext", true);
		}
		#endregion //QuickList

		#region QuickTable
		public override void Process(QuickTable.QuickTable table)
        {
			_writer.WriteStartElement("QuickTable");

            if (table.KeepSolid)
                SetAttribute("KeepSolid", table.KeepSolid);
            if (table.Stretch)
                SetAttribute("Stretch", table.Stretch);
			// The table's attribute forms come first, then any Borders and Background children.
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", table.Borders);
			SaveMarginsAsAttribute("Margins", table.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", table.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", table.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", table.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", table.Background);

			// The column widths follow as Column children, one per width and in order.
			foreach (float width in table.Columns)
            {
				_writer.WriteStartElement("Column");
                SetAttribute("Width", width);
				_writer.WriteEndElement();
            }
		}

        public override void Process(QuickTableHeader header)
        {
            // An empty header writes nothing, and Exit(QuickTableHeader) checks the same count.
            if (header.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Header");

            if (header.Height.Type != HeightType.Auto)
                SaveHeight(header.Height);
            if (header.Repeat)
                SetAttribute("Repeat", true);
        }

        public override void Process(QuickTableFooter footer)
        {
            if (footer.Cells.Count == 0)
                return;

			_writer.WriteStartElement("Footer");

            if (footer.Height.Type != HeightType.Auto)
                SaveHeight(footer.Height);
            if (footer.Repeat)
                SetAttribute("Repeat", true);
        }

        public override void Process(QuickTableDivider divider)
        {
            if (divider.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Divider");

            if (divider.Height.Type != HeightType.Auto)
                SaveHeight(divider.Height);
            // Inner is written only when true.
            if (divider.Inner)
                SetAttribute("Inner", true);
        }

        public override void Process(QuickTableRow row)
        {
			_writer.WriteStartElement("Row");

            if (row.Height.Type != HeightType.Auto)
                SaveHeight(row.Height);
			// KeepSolid is written only for auto-height rows, as for the other rows and groups in
			// this writer.
			if (row.KeepSolid && row.Height.Type == HeightType.Auto)
				SetAttribute("KeepSolid", true);
			if (row.KeepWithNext)
				SetAttribute("KeepWithNext", true);
		}

        public override void Process(TextCell cell)
        {
			_writer.WriteStartElement("TextCell");

            SetAttribute("Content", cell.Content);
            // ColSpan 1, Indent 0 and Interval 0 are the cell defaults.
            if (cell.ColSpan != 1)
            SetAttribute("ColSpan", cell.ColSpan);
            if (cell.Indent != 0)
            SetAttribute("Indent", cell.Indent);
            if (cell.Interval != 0)
            SetAttribute("Interval", cell.Interval);
            bool fontAsAttribute = SaveFontAsAttribute("Font", cell.Font, FontVariant.Normal, true);
            bool brushAsAttribute = SaveBrushAsAttribute("Brush", cell.Brush, true);
            SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
			SaveMarginsAsAttribute("Margins", cell.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", cell.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);

			if (!fontAsAttribute)
				SaveFont("Font", cell.Font, FontVariant.Normal, true);
			if (!brushAsAttribute)
				SaveBrush("Brush", cell.Brush, true);
			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.BordersResolved);
			if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);
		}

        public override void Process(ImageCell cell)
        {
			_writer.WriteStartElement("ImageCell");

            // The image's attributes come first, then the cell's own settings.
            SaveImage(cell.Image);
            if (cell.ColSpan != 1)
            SetAttribute("ColSpan", cell.ColSpan);
            SetAttribute("TransparentColor", cell.TransparentColor);
            if (cell.Alpha != 1)
            SetAttribute("Alpha", cell.Alpha);
            SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
			SaveMarginsAsAttribute("Margins", cell.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", cell.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.BordersResolved);
			if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);
		}

        public override void Process(ContainerCell cell)
        {
			_writer.WriteStartElement("ContainerCell");

            // A container cell writes only box settings; its content is visited as child elements.
            if (cell.ColSpan != 1)
                SetAttribute("ColSpan", cell.ColSpan);
            SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
			SaveMarginsAsAttribute("Margins", cell.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", cell.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.BordersResolved);
			if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);
		}
		#endregion //QuickTable

		#region Elements
        /// <summary>
        /// Writes a Text element. With a pattern, the Pattern attribute is written, and each
        /// property is written only when the text's value is a different object from the pattern's:
        /// a default value as the literal Default, anything else in its attribute form. Without a
        /// pattern, every non-default property is written. Child elements follow, and if any were
        /// written the text content is wrapped in a Body element.
        /// </summary>
        public override void Process(Text.Text text)
        {
			_writer.WriteStartElement("Text");

            // These flags start true so that properties equal to the pattern's produce no child
            // elements.
            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;
            bool tabsAsAttribute = true;

            // Attached panel properties, width and height come before the style and pattern
            // attributes. Max width and Auto height are the defaults.
            SaveAttachedProperties(text);

			if (text.Width.Type != WidthType.Max)
                SaveWidth(text.Width);

			if (text.Height.Type != HeightType.Auto)
                SaveHeight(text.Height);

            TextPattern pattern = text.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                // The comparison is by reference, so an equal but separate style object is still
                // written.
                if (!ReferenceEquals(text.StyleResolved, pattern.Style))
                   SetAttribute("Style", text.StyleResolved);
                // Heading and Interval are compared by value, not by reference.
                if (text.Heading != pattern.Heading)
                    SetAttribute("Heading", text.Heading.ToString());
                if (text.Interval != pattern.Interval)
                    SetAttribute("Interval", text.Interval);
                if (!ReferenceEquals(text.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(text.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveTextAlignmentAsAttribute("Alignment", text.AlignmentResolved);
                }
                if (!ReferenceEquals(text.IndentsResolved, pattern.Indents))
                {
                    if (CheckDefault(text.IndentsResolved))
                        SetAttribute("Indents", "Default");
                    else
                        SaveTextIndentsAsAttribute("Indents", text.IndentsResolved);
                }
                if (!ReferenceEquals(text.TabsResolved, pattern.Tabs))
                {
					if (CheckDefault(text.TabsResolved))
                        SetAttribute("Tabs", "Default");
                    else
                        tabsAsAttribute = SaveTextTabsAsAttribute("Tabs", text.TabsResolved);
                }
                if (!ReferenceEquals(text.Borders, pattern.Borders))
                {
					if (CheckDefault(text.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", text.Borders);
                }
                if (!ReferenceEquals(text.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(text.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", text.MarginsResolved);
                }
                if (!ReferenceEquals(text.Paddings, pattern.Paddings))
                {
                    if (CheckDefault(text.Paddings))
                        SetAttribute("Paddings", "Default");
                    else
                        SavePaddingsAsAttribute("Paddings", text.Paddings);
                }
                if (!ReferenceEquals(text.Background, pattern.Background))
                {
                    if (CheckDefault(text.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", text.Background);
                }
            }
            else
            {
                // Without a pattern, the Style attribute is written whenever the resolved style is
                // in the style table.
                SetAttribute("Style", text.StyleResolved);
                if (text.Heading != TextHeading.Normal)
                    SetAttribute("Heading", text.Heading.ToString());
                if (text.Interval != 0)
                    SetAttribute("Interval", text.Interval);
                SaveTextAlignmentAsAttribute("Alignment", text.AlignmentResolved);
                SaveTextIndentsAsAttribute("Indents", text.IndentsResolved);
                tabsAsAttribute = SaveTextTabsAsAttribute("Tabs", text.TabsResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", text.Borders);
                SaveMarginsAsAttribute("Margins", text.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", text.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", text.Background);
            }

            // Caption and KeepSolid come after the pattern-dependent attributes, and KeepSolid is
            // written only with an auto height.
            if (text.Caption != null)
                SetAttribute("Caption", text.Caption);
            if (text.KeepSolid && text.Height.Type == HeightType.Auto)
				SetAttribute("KeepSolid", true);

            // startBody records whether any child element has been written. The text content then
            // needs its own Body element so it is kept apart from those children.
            bool startBody = false;
            if (!tabsAsAttribute)
            {
                SaveTextTabs("Tabs", text.TabsResolved);
                startBody = true;
            }
            if (!bordersAsAttribute)
            {
                SaveBorders("Borders", text.Borders);
                startBody = true;
            }
            if (!backgroundAsAttribute)
            {
                SaveBackground("Background", text.Background);
                startBody = true;
            }
				
            if (text.LineNumbering != null)
            {
                SaveTextLineNumbering(text.LineNumbering);
                startBody = true;
            }
				
            if (text.FirstLetter != null)
            {
                SaveTextFirstLetter(text.FirstLetter);
                startBody = true;
            }

			if (startBody)
				_writer.WriteStartElement("Body");

			// The body is written either directly inside Text or inside Body, with indentation
			// off.
			SaveTextBody(text);

			if (startBody)
			{
				// Closing Body restores indentation for the rest of the document.
				_writer.WriteEndElement();

				// enable body tag formating
				_writer.Formatting = Formatting.Indented;
			}
		}

        /// <summary>
        /// The image source comes first. Auto is the default for both width and height here, unlike
        /// text, where Max width is the default.
        /// </summary>
        public override void Process(Image image)
        {
			_writer.WriteStartElement("Image");

			SaveImage(image.Value);
			SaveAttachedProperties(image);

			if (image.Width.Type != WidthType.Auto)
                SaveWidth(image.Width);

			if (image.Height.Type != HeightType.Auto)
                SaveHeight(image.Height);
			// KeepRatio is written only when the height is Auto.
			if (image.Height.Type == HeightType.Auto)
				SetAttribute("KeepRatio", image.KeepRatio);

			SetAttribute("TransparentColor", image.TransparentColor);
            if (image.Alpha != 1)
                SetAttribute("Alpha", image.Alpha);
            bool bordersAsAttribute = SaveBordersAsAttribute("Borders", image.Borders);
			SaveMarginsAsAttribute("Margins", image.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", image.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", image.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", image.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", image.Background);
		}

		public override void Process(Metafile metafile)
		{
			_writer.WriteStartElement("Metafile");

			SaveMetafile(metafile.Value);
			SaveAttachedProperties(metafile);

			// Metafiles write their width only when it is not Auto, and no height is written.
			if (metafile.Width.Type != WidthType.Auto)
				SaveWidth(metafile.Width);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", metafile.Borders);
			SaveMarginsAsAttribute("Margins", metafile.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", metafile.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", metafile.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", metafile.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", metafile.Background);
		}

        public override void Process(Rule rule)
        {
			_writer.WriteStartElement("Rule");
            
			SaveAttachedProperties(rule);
			// The rule's pen is written as attributes of the Rule element, or as a Reference when
			// the pen is in the pen table.
			SavePen(rule.Pen, true);
			SaveVerticalMarginsAsAttribute("Margins", rule.Margins);
		}

        public override void Process(Gap gap)
        {
			_writer.WriteStartElement("Gap");
            
			// A gap writes only a non-Auto height.
			if (gap.Height.Type != HeightType.Auto)
				SaveHeight(gap.Height);
		}

        public override void Process(Group group)
        {
			_writer.WriteStartElement("Group");

			SaveAttachedProperties(group);

			if (group.Width.Type != WidthType.Max)
				SaveWidth(group.Width);
			if (group.Height.Type != HeightType.Auto)
				SaveHeight(group.Height);
            if (group.Layout != Layout.Vertical)
                SetAttribute("Layout", group.Layout.ToString());
			// KeepSolid only with an auto height, as elsewhere.
			if (group.KeepSolid && group.Height.Type == HeightType.Auto)
				SetAttribute("KeepSolid", true);
            SaveAlignmentAsAttribute("Alignment", group.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", group.Borders);
			SaveMarginsAsAttribute("Margins", group.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", group.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", group.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", group.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", group.Background);
		}

		public override void Process(Chain chain)
		{
			// Chain writes only its element, and Exit(Chain) closes it.
			_writer.WriteStartElement("Chain");
		}
		#endregion //Elements

		#region Band
        public override void Process(Band.Band band)
        {
			_writer.WriteStartElement("Band");

            SaveAttachedProperties(band);

			if (band.Width.Type != WidthType.Max)
                SaveWidth(band.Width);

			if (band.Height.Type != HeightType.Auto)
                SaveHeight(band.Height);
            if (band.KeepSolid && band.Height.Type == HeightType.Auto)
				SetAttribute("KeepSolid", true);
			// Stretch is written only when true.
			if (band.Stretch)
				SetAttribute("Stretch", true);
			SaveAlignmentAsAttribute("Alignment", band.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", band.Borders);
			SaveMarginsAsAttribute("Margins", band.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", band.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", band.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", band.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", band.Background);
		}

		public override void Process(BandHeader header)
		{
			// Band headers, footers and dividers with no content write nothing, and their Exit
			// methods check the same count.
			if (header.Content.Count == 0)
				return;

			_writer.WriteStartElement("Header");

			if (header.Height.Type != HeightType.Auto)
				SaveHeight(header.Height);
			if (header.Layout != Layout.Vertical)
				SetAttribute("Layout", header.Layout.ToString());
			if (header.Repeat)
				SetAttribute("Repeat", true);
			SaveAlignmentAsAttribute("Alignment", header.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", header.Borders);
			SaveMarginsAsAttribute("Margins", header.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", header.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", header.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", header.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", header.Background);
		}

		public override void Process(BandFooter footer)
		{
			if (footer.Content.Count == 0)
				return;

			_writer.WriteStartElement("Footer");

			if (footer.Height.Type != HeightType.Auto)
				SaveHeight(footer.Height);
			if (footer.Layout != Layout.Vertical)
				SetAttribute("Layout", footer.Layout.ToString());
			if (footer.Repeat)
				SetAttribute("Repeat", true);
			SaveAlignmentAsAttribute("Alignment", footer.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", footer.Borders);
			SaveMarginsAsAttribute("Margins", footer.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", footer.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", footer.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", footer.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", footer.Background);
		}

		public override void Process(BandDivider divider)
		{
			if (divider.Content.Count == 0)
				return;

			_writer.WriteStartElement("Divider");

			if (divider.Height.Type != HeightType.Auto)
				SaveHeight(divider.Height);
			if (divider.Layout != Layout.Vertical)
				SetAttribute("Layout", divider.Layout.ToString());
			if (divider.Inner)
				SetAttribute("Inner", true);
			SaveAlignmentAsAttribute("Alignment", divider.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", divider.Borders);
			SaveMarginsAsAttribute("Margins", divider.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", divider.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", divider.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", divider.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", divider.Background);
		}
		#endregion //Band

		#region Table
        /// <summary>
        /// Same pattern scheme as Process(Text), over borders, margins, paddings and background.
        /// </summary>
        public override void Process(Table.Table table)
        {
			_writer.WriteStartElement("Table");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

            SaveAttachedProperties(table);

			if (table.Width.Type != WidthType.Max)
                SaveWidth(table.Width);

			if (table.Height.Type != HeightType.Auto)
                SaveHeight(table.Height);

            TablePattern pattern = table.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                if (!ReferenceEquals(table.Borders, pattern.Borders))
                {
					if (CheckDefault(table.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", table.Borders);
                }
                if (!ReferenceEquals(table.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(table.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", table.MarginsResolved);
                }
                if (!ReferenceEquals(table.Paddings, pattern.Paddings))
                {
					if (CheckDefault(table.Paddings))
						SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", table.Paddings);
                }
                if (!ReferenceEquals(table.Background, pattern.Background))
                {
					if (CheckDefault(table.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", table.Background);
                }
            }
            else
            {
                bordersAsAttribute = SaveBordersAsAttribute("Borders", table.Borders);
                SaveMarginsAsAttribute("Margins", table.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", table.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", table.Background);
            }

            // KeepSolid and Stretch are written whether or not a pattern is set.
            if (table.KeepSolid && table.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);
            if (table.Stretch)
                SetAttribute("Stretch", true);

            if (!bordersAsAttribute)
				SaveBorders("Borders", table.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", table.Background);
		}

        public override void Process(TableHeader header)
        {
            if (header.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Header");

			if (header.Height.Type != HeightType.Auto)
                SaveHeight(header.Height);

            // The header's settings are compared with the table pattern's header pattern. Repeat
            // is written whenever it differs, including when it is false.
            if (header.Table.Pattern != null)
            {
                TableHeaderPattern pattern = header.Table.Pattern.Header;
                
                if (header.Repeat != pattern.Repeat)
                    SetAttribute("Repeat", header.Repeat);

                if (!ReferenceEquals(header.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(header.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
						SaveVerticalMarginsAsAttribute("Margins", header.MarginsResolved);
                }
            }
            else
            {
                // Without a pattern, Repeat is written only when true.
                if (header.Repeat)
                    SetAttribute("Repeat", true);

                SaveVerticalMarginsAsAttribute("Margins", header.MarginsResolved);
            }
        }

        public override void Process(TableFooter footer)
        {
            if (footer.Cells.Count == 0)
                return;

			_writer.WriteStartElement("Footer");

            if (footer.Height.Type != HeightType.Auto)
                SaveHeight(footer.Height);

            if (footer.Table.Pattern != null)
            {
                TableFooterPattern pattern = footer.Table.Pattern.Footer;
                
                if (footer.Repeat != pattern.Repeat)
                    SetAttribute("Repeat", footer.Repeat);

                if (!ReferenceEquals(footer.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(footer.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
						SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
                }
            }
            else
            {
                if (footer.Repeat)
                    SetAttribute("Repeat", true);

                SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
            }
        }

        public override void Process(TableDivider divider)
        {
            if (divider.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Divider");

            if (divider.Height.Type != HeightType.Auto)
                SaveHeight(divider.Height);

            if (divider.Table.Pattern != null)
            {
                TableDividerPattern pattern = divider.Table.Pattern.Divider;
                
                // Inner is compared with the pattern's divider and written whenever it differs.
                if (divider.Inner != pattern.Inner)
                    SetAttribute("Inner", divider.Inner);

                if (!ReferenceEquals(divider.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(divider.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
						SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
                }
            }
            else
            {
                if (divider.Inner)
                    SetAttribute("Inner", true);

                SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
            }
        }

        /// <summary>
        /// KeepSolid and KeepWithNext are written before the margins, whichever path is taken.
        /// </summary>
        public override void Process(TableRow row)
        {
			_writer.WriteStartElement("Row");

			if (row.Height.Type != HeightType.Auto)
                SaveHeight(row.Height);
			if (row.KeepSolid && row.Height.Type == HeightType.Auto)
				SetAttribute("KeepSolid", true);
			if (row.KeepWithNext)
				SetAttribute("KeepWithNext", true);

            if (row.Table.Pattern != null)
            {
                TableRowPattern pattern = row.Table.Pattern.Row;

                if (!ReferenceEquals(row.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(row.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
						SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
                }
            }
            else
            {
                SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
            }
        }

        /// <summary>
        /// The cell's pattern is taken from the part of the table pattern that matches the row's
        /// element type, so header cells compare against the header cell pattern, and so on.
        /// </summary>
        public override void Process(TableCell cell)
        {
			_writer.WriteStartElement("Cell");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

			if (cell.Width.Type != WidthType.Max)
                SaveWidth(cell.Width);

			if (cell.Height.Type != HeightType.Auto)
                SaveHeight(cell.Height);

            if (cell.Row.Table.Pattern != null)
            {
                TableCellPattern pattern = null;
                
                switch (cell.Row.Type)
                {
                    case ElementType.TableHeader:
                        pattern = cell.Row.Table.Pattern.Header.Cell;
                        break;
                    
                    case ElementType.TableFooter:
                        pattern = cell.Row.Table.Pattern.Footer.Cell;
                        break;
                
                    case ElementType.TableDivider:
                        pattern = cell.Row.Table.Pattern.Divider.Cell;
                        break;

                    case ElementType.TableRow:
                        pattern = cell.Row.Table.Pattern.Row.Cell;
                        break;
                }
                
                if (!ReferenceEquals(cell.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(cell.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
                }
                if (!ReferenceEquals(cell.BordersResolved, pattern.Borders))
                {
					if (CheckDefault(cell.BordersResolved))
						SetAttribute("Borders", "Default");
					else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
                }
                if (!ReferenceEquals(cell.MarginsResolved, pattern.Margins))
                {
					// Table cells write horizontal margins only.
					if (CheckDefault(cell.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveHorizontalMarginsAsAttribute("Margins", cell.MarginsResolved);
                }
                if (!ReferenceEquals(cell.Paddings, pattern.Paddings))
                {
					if (CheckDefault(cell.Paddings))
                        SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", cell.Paddings);
                }
                if (!ReferenceEquals(cell.Background, pattern.Background))
                {
                    if (CheckDefault(cell.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);
                }
            }
            else
            {
                SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
                SaveHorizontalMarginsAsAttribute("Margins", cell.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", cell.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);
            }

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.BordersResolved);
            if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);
		}
		#endregion //Table

		#region Grid
        /// <summary>
        /// Same pattern scheme as tables, over borders, margins, paddings and background.
        /// </summary>
        public override void Process(Grid.Grid grid)
        {
			_writer.WriteStartElement("Grid");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

            SaveAttachedProperties(grid);

			if (grid.Width.Type != WidthType.Max)
                SaveWidth(grid.Width);

			if (grid.Height.Type != HeightType.Auto)
                SaveHeight(grid.Height);

            GridPattern pattern = grid.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                if (!ReferenceEquals(grid.Borders, pattern.Borders))
                {
					if (CheckDefault(grid.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", grid.Borders);
                }
                if (!ReferenceEquals(grid.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(grid.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", grid.MarginsResolved);
                }
                if (!ReferenceEquals(grid.Paddings, pattern.Paddings))
                {
					if (CheckDefault(grid.Paddings))
						SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", grid.Paddings);
                }
                if (!ReferenceEquals(grid.Background, pattern.Background))
                {
					if (CheckDefault(grid.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", grid.Background);
                }
            }
            else
            {
                bordersAsAttribute = SaveBordersAsAttribute("Borders", grid.Borders);
                SaveMarginsAsAttribute("Margins", grid.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", grid.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", grid.Background);
            }

            if (grid.KeepSolid && grid.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);
            if (grid.Stretch)
                SetAttribute("Stretch", true);

            if (!bordersAsAttribute)
				SaveBorders("Borders", grid.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", grid.Background);
		}

        public override void Process(GridColumn column)
        {
			_writer.WriteStartElement("Column");

			if (column.Width.Type != WidthType.Max)
                SaveWidth(column.Width);

            // A grid column compares its margins with the grid pattern's column pattern.
            if (column.Grid.Pattern != null)
            {
                GridColumnPattern pattern = column.Grid.Pattern.Column;

                if (!ReferenceEquals(column.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(column.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
						SaveHorizontalMarginsAsAttribute("Margins", column.MarginsResolved);
                }
            }
            else
            {
                SaveHorizontalMarginsAsAttribute("Margins", column.MarginsResolved);
            }
        }

        public override void Process(GridHeader header)
        {
            if (header.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Header");

            if (header.Height.Type != HeightType.Auto)
                SaveHeight(header.Height);

            if (header.Grid.Pattern != null)
            {
                GridHeaderPattern pattern = header.Grid.Pattern.Header;
                
                // Repeat is written whenever it differs from the pattern's, including false.
                if (header.Repeat != pattern.Repeat)
                    SetAttribute("Repeat", header.Repeat);

                if (!ReferenceEquals(header.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(header.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveVerticalMarginsAsAttribute("Margins", header.MarginsResolved);
                }
            }
            else
            {
                if (header.Repeat)
                    SetAttribute("Repeat", true);

                SaveVerticalMarginsAsAttribute("Margins", header.Margins);
            }
        }

        public override void Process(GridFooter footer)
        {
            if (footer.Cells.Count == 0)
                return;

			_writer.WriteStartElement("Footer");

            if (footer.Height.Type != HeightType.Auto)
                SaveHeight(footer.Height);

            if (footer.Grid.Pattern != null)
            {
                GridFooterPattern pattern = footer.Grid.Pattern.Footer;
                
                if (footer.Repeat != pattern.Repeat)
                    SetAttribute("Repeat", footer.Repeat);

                if (!ReferenceEquals(footer.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(footer.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
                }
            }
            else
            {
                if (footer.Repeat)
                    SetAttribute("Repeat", true);

                SaveVerticalMarginsAsAttribute("Margins", footer.MarginsResolved);
            }
        }

        public override void Process(GridDivider divider)
        {
            if (divider.Cells.Count == 0)
                return;
                
			_writer.WriteStartElement("Divider");

            if (divider.Height.Type != HeightType.Auto)
                SaveHeight(divider.Height);

            if (divider.Grid.Pattern != null)
            {
                GridDividerPattern pattern = divider.Grid.Pattern.Divider;
                
                if (divider.Inner != pattern.Inner)
                    SetAttribute("Inner", divider.Inner);

                if (!ReferenceEquals(divider.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(divider.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
                }
            }
            else
            {
                if (divider.Inner)
                    SetAttribute("Inner", true);

                SaveVerticalMarginsAsAttribute("Margins", divider.MarginsResolved);
            }
        }

        public override void Process(GridRow row)
        {
			_writer.WriteStartElement("Row");

            if (row.Height.Type != HeightType.Auto)
                SaveHeight(row.Height);
            if (row.KeepSolid && row.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);
            if (row.KeepWithNext)
                SetAttribute("KeepWithNext", true);

            if (row.Grid.Pattern != null)
            {
                GridRowPattern pattern = row.Grid.Pattern.Row;

                if (!ReferenceEquals(row.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(row.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
                }
            }
            else
            {
                SaveVerticalMarginsAsAttribute("Margins", row.MarginsResolved);
            }
        }

        /// <summary>
        /// ColSpan and RowSpan default to 1. Grid cells carry no margins, so none are written.
        /// </summary>
        public override void Process(GridCell cell)
        {
			_writer.WriteStartElement("Cell");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

			if (cell.Height.Type != HeightType.Auto)
                SaveHeight(cell.Height);

            if (cell.ColSpan != 1)
                SetAttribute("ColSpan", cell.ColSpan);
            
            if (cell.RowSpan != 1)
                SetAttribute("RowSpan", cell.RowSpan);

            // The cell's pattern is chosen by the row's element type, as in Process(TableCell).
            if (cell.Row.Grid.Pattern != null)
            {
                GridCellPattern pattern = null;
                
                switch (cell.Row.Type)
                {
                    case ElementType.GridHeader:
                        pattern = cell.Row.Grid.Pattern.Header.Cell;
                        break;
                    
                    case ElementType.GridFooter:
                        pattern = cell.Row.Grid.Pattern.Footer.Cell;
                        break;
                
                    case ElementType.GridDivider:
                        pattern = cell.Row.Grid.Pattern.Divider.Cell;
                        break;

                    case ElementType.GridRow:
                        pattern = cell.Row.Grid.Pattern.Row.Cell;
                        break;
                }
                
                if (!ReferenceEquals(cell.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(cell.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
                }
                if (!ReferenceEquals(cell.BordersResolved, pattern.Borders))
                {
					if (CheckDefault(cell.BordersResolved))
						SetAttribute("Borders", "Default");
					else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
                }
                if (!ReferenceEquals(cell.Paddings, pattern.Paddings))
                {
					if (CheckDefault(cell.Paddings))
                        SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", cell.Paddings);
                }
                if (!ReferenceEquals(cell.Background, pattern.Background))
                {
                    if (CheckDefault(cell.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);
                }
            }
            else
            {
                SaveAlignmentAsAttribute("Alignment", cell.AlignmentResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", cell.BordersResolved);
                SavePaddingsAsAttribute("Paddings", cell.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", cell.Background);
            }

			if (!bordersAsAttribute)
				SaveBorders("Borders", cell.BordersResolved);
            if (!backgroundAsAttribute)
				SaveBackground("Background", cell.Background);
		}
		#endregion //Grid

		#region Flow
        /// <summary>
        /// Flows add alignment to the pattern comparison that tables use.
        /// </summary>
        public override void Process(Flow.Flow flow)
        {
			_writer.WriteStartElement("Flow");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

            SaveAttachedProperties(flow);

			if (flow.Width.Type != WidthType.Max)
                SaveWidth(flow.Width);

			if (flow.Height.Type != HeightType.Auto)
                SaveHeight(flow.Height);

            FlowPattern pattern = flow.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                if (!ReferenceEquals(flow.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(flow.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveAlignmentAsAttribute("Alignment", flow.AlignmentResolved);
                }
                if (!ReferenceEquals(flow.Borders, pattern.Borders))
                {
					if (CheckDefault(flow.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", flow.Borders);
                }
                if (!ReferenceEquals(flow.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(flow.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", flow.MarginsResolved);
                }
                if (!ReferenceEquals(flow.Paddings, pattern.Paddings))
                {
					if (CheckDefault(flow.Paddings))
						SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", flow.Paddings);
                }
                if (!ReferenceEquals(flow.Background, pattern.Background))
                {
					if (CheckDefault(flow.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", flow.Background);
                }
            }
            else
            {
                SaveAlignmentAsAttribute("Alignment", flow.AlignmentResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", flow.Borders);
                SaveMarginsAsAttribute("Margins", flow.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", flow.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", flow.Background);
            }

            if (flow.KeepSolid && flow.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);

			if (!bordersAsAttribute)
				SaveBorders("Borders", flow.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", flow.Background);
		}

        /// <summary>
        /// Columns are compared with the flow pattern's column pattern and use the resolved
        /// borders.
        /// </summary>
        public override void Process(FlowColumn column)
        {
			_writer.WriteStartElement("Column");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

			if (column.Width.Type != WidthType.Max)
                SaveWidth(column.Width);

            if (column.Flow.Pattern != null)
            {
                ColumnPattern pattern = column.Flow.Pattern.Column;

                if (!ReferenceEquals(column.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(column.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveAlignmentAsAttribute("Alignment", column.AlignmentResolved);
                }
                if (!ReferenceEquals(column.BordersResolved, pattern.Borders))
                {
					if (CheckDefault(column.BordersResolved))
						SetAttribute("Borders", "Default");
					else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", column.BordersResolved);
                }
                if (!ReferenceEquals(column.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(column.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", column.MarginsResolved);
                }
                if (!ReferenceEquals(column.Paddings, pattern.Paddings))
                {
					if (CheckDefault(column.Paddings))
                        SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", column.Paddings);
                }
                if (!ReferenceEquals(column.Background, pattern.Background))
                {
                    if (CheckDefault(column.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", column.Background);
                }
            }
            else
            {
                SaveAlignmentAsAttribute("Alignment", column.AlignmentResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", column.BordersResolved);
                SaveMarginsAsAttribute("Margins", column.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", column.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", column.Background);
            }

			if (!bordersAsAttribute)
				SaveBorders("Borders", column.BordersResolved);
            if (!backgroundAsAttribute)
				SaveBackground("Background", column.Background);
		}

        public override void Process(FlowColumnBreak columnBreak)
        {
			// A column break writes only its element.
			_writer.WriteStartElement("ColumnBreak");
		}

        public override void Process(RowBreak rowBreak)
        {
			_writer.WriteStartElement("RowBreak");
		}
		#endregion //Flow

		#region List
        /// <summary>
        /// Bullets join the pattern comparison. StartNumber and Interval are compared by value,
        /// against the pattern or against the defaults 1 and 5.
        /// </summary>
        public override void Process(List.List list)
        {
			_writer.WriteStartElement("List");

            bool bulletsAsAttribute = true;
            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

            SaveAttachedProperties(list);

			if (list.Width.Type != WidthType.Max)
                SaveWidth(list.Width);

			if (list.Height.Type != HeightType.Auto)
                SaveHeight(list.Height);

            ListPattern pattern = list.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                if (!ReferenceEquals(list.Bullets, pattern.Bullets))
                {
					if (CheckDefault(list.Bullets))
                        SetAttribute("Bullets", "Default");
                    else
                        bulletsAsAttribute = SaveListBulletsAsAttribute("Bullets", list.Bullets);
                }
                if (!ReferenceEquals(list.Borders, pattern.Borders))
                {
					if (CheckDefault(list.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", list.Borders);
                }
                if (!ReferenceEquals(list.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(list.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", list.MarginsResolved);
                }
                if (!ReferenceEquals(list.Paddings, pattern.Paddings))
                {
                    if (CheckDefault(list.Paddings))
                        SetAttribute("Paddings", "Default");
                    else
                        SavePaddingsAsAttribute("Paddings", list.Paddings);
                }
                if (!ReferenceEquals(list.Background, pattern.Background))
                {
					if (CheckDefault(list.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", list.Background);
                }
                if (list.StartNumber != pattern.StartNumber)
                    SetAttribute("StartNumber", list.StartNumber);
                if (list.Interval != pattern.Interval)
                    SetAttribute("Interval", list.Interval);
            }
            else
            {
                bulletsAsAttribute = SaveListBulletsAsAttribute("Bullets", list.Bullets);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", list.Borders);
                SaveMarginsAsAttribute("Margins", list.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", list.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", list.Background);
                if (list.StartNumber != 1)
                    SetAttribute("StartNumber", list.StartNumber);
                if (list.Interval != 5)
                    SetAttribute("Interval", list.Interval);
            }

            if (list.KeepSolid && list.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);

            // The element forms follow in the order bullets, borders, background.
            if (!bulletsAsAttribute)
				SaveListBullets("Bullets", list.Bullets);
            if (!bordersAsAttribute)
				SaveBorders("Borders", list.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", list.Background);
		}

        /// <summary>
        /// A list item writes only its two keep flags.
        /// </summary>
        public override void Process(ListItem item)
        {
			_writer.WriteStartElement("Item");

			if (item.KeepSolid)
				SetAttribute("KeepSolid", true);
			if (item.KeepWithNext)
				SetAttribute("KeepWithNext", true);
		}
		#endregion //List

		#region Tree
        /// <summary>
        /// A tree compares borders, margins, paddings and background with its pattern.
        /// </summary>
        public override void Process(Tree.Tree tree)
        {
			_writer.WriteStartElement("Tree");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

            SaveAttachedProperties(tree);

			if (tree.Width.Type != WidthType.Max)
                SaveWidth(tree.Width);

			if (tree.Height.Type != HeightType.Auto)
                SaveHeight(tree.Height);

            TreePattern pattern = tree.Pattern;

            if (pattern != null)
            {
                SetAttribute("Pattern", pattern);

                if (!ReferenceEquals(tree.Borders, pattern.Borders))
                {
					if (CheckDefault(tree.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", tree.Borders);
                }
                if (!ReferenceEquals(tree.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(tree.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", tree.MarginsResolved);
                }
                if (!ReferenceEquals(tree.Paddings, pattern.Paddings))
                {
					if (CheckDefault(tree.Paddings))
						SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", tree.Paddings);
                }
                if (!ReferenceEquals(tree.Background, pattern.Background))
                {
					if (CheckDefault(tree.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", tree.Background);
                }
            }
            else
            {
                bordersAsAttribute = SaveBordersAsAttribute("Borders", tree.Borders);
                SaveMarginsAsAttribute("Margins", tree.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", tree.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", tree.Background);
            }

            if (tree.KeepSolid && tree.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);

            if (!bordersAsAttribute)
				SaveBorders("Borders", tree.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", tree.Background);
		}

        /// <summary>
        /// Lines are compared by reference with the pattern's lines, while Indent and Interval are
        /// compared by value, against the pattern or against 10 and 5.
        /// </summary>
        public override void Process(Node node)
        {
			_writer.WriteStartElement("Node");

            if (node.Tree.Pattern != null)
            {
                TreeNodePattern pattern = node.Tree.Pattern.Node;
                
                if (!ReferenceEquals(node.Lines, pattern.Lines))
                {
					if (CheckDefault(node.Lines))
                        SetAttribute("Lines", "Default");
                    else
                        SaveTreeLinesAsAttribute("Lines", node.Lines);
                }
                if (node.Indent != pattern.Indent)
                    SetAttribute("Indent", node.Indent);
                if (node.Interval != pattern.Interval)
                    SetAttribute("Interval", node.Interval);
            }
            else
            {
                SaveTreeLinesAsAttribute("Lines", node.Lines);
                if (node.Indent != 10f)
                    SetAttribute("Indent", node.Indent);
                if (node.Interval != 5f)
                    SetAttribute("Interval", node.Interval);
            }

            // KeepSolid is written only when true, with no height condition for nodes.
            if (node.KeepSolid)
                SetAttribute("KeepSolid", true);
		}

        /// <summary>
        /// A caption is compared with the tree pattern's node caption pattern, and Layout by value.
        /// </summary>
        public override void Process(Caption caption)
        {
			_writer.WriteStartElement("Caption");

            bool bordersAsAttribute = true;
            bool backgroundAsAttribute = true;

			if (caption.Width.Type != WidthType.Max)
                SaveWidth(caption.Width);

			if (caption.Height.Type != HeightType.Auto)
                SaveHeight(caption.Height);

            if (caption.Node.Tree.Pattern != null)
            {
                TreeCaptionPattern pattern = caption.Node.Tree.Pattern.Node.Caption;
                
                if (!ReferenceEquals(caption.AlignmentResolved, pattern.Alignment))
                {
                    if (CheckDefault(caption.AlignmentResolved))
                        SetAttribute("Alignment", "Default");
                    else
                        SaveAlignmentAsAttribute("Alignment", caption.AlignmentResolved);
                }
                if (!ReferenceEquals(caption.Borders, pattern.Borders))
                {
					if (CheckDefault(caption.Borders))
                        SetAttribute("Borders", "Default");
                    else
                        bordersAsAttribute = SaveBordersAsAttribute("Borders", caption.Borders);
                }
                if (!ReferenceEquals(caption.MarginsResolved, pattern.Margins))
                {
					if (CheckDefault(caption.MarginsResolved))
						SetAttribute("Margins", "Default");
					else
                        SaveMarginsAsAttribute("Margins", caption.MarginsResolved);
                }
                if (!ReferenceEquals(caption.Paddings, pattern.Paddings))
                {
					if (CheckDefault(caption.Paddings))
						SetAttribute("Paddings", "Default");
					else
                        SavePaddingsAsAttribute("Paddings", caption.Paddings);
                }
                if (!ReferenceEquals(caption.Background, pattern.Background))
                {
					if (CheckDefault(caption.Background))
                        SetAttribute("Background", "Default");
                    else
                        backgroundAsAttribute = SaveBackgroundAsAttribute("Background", caption.Background);
                }
                if (caption.Layout != pattern.Layout)
                    SetAttribute("Layout", caption.Layout.ToString());
            }
            else
            {
                SaveAlignmentAsAttribute("Alignment", caption.AlignmentResolved);
                bordersAsAttribute = SaveBordersAsAttribute("Borders", caption.Borders);
                SaveMarginsAsAttribute("Margins", caption.MarginsResolved);
                SavePaddingsAsAttribute("Paddings", caption.Paddings);
                backgroundAsAttribute = SaveBackgroundAsAttribute("Background", caption.Background);
                if (caption.Layout != Layout.Vertical)
                    SetAttribute("Layout", caption.Layout.ToString());
            }

            if (caption.KeepSolid && caption.Height.Type == HeightType.Auto)
                SetAttribute("KeepSolid", true);

            if (!bordersAsAttribute)
				SaveBorders("Borders", caption.Borders);
            if (!backgroundAsAttribute)
				SaveBackground("Background", caption.Background);
		}
		#endregion //Tree

		#region Shapes
		/// <summary>
		/// A site writes its resolved borders and margins along with its attached properties.
		/// </summary>
		public override void Process(Site site)
		{
			_writer.WriteStartElement("Site");

			SaveAttachedProperties(site);

			if (site.Width.Type != WidthType.Max)
				SaveWidth(site.Width);
			if (site.Height.Type != HeightType.Auto)
				SaveHeight(site.Height);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", site.BordersResolved);
			SaveMarginsAsAttribute("Margins", site.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", site.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", site.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", site.BordersResolved);
			if (!backgroundAsAttribute)
				SaveBackground("Background", site.Background);
		}

		public override void Process(Shapes.Label label)
		{
			_writer.WriteStartElement("Label");

			// X, Y and Text are always written; Angle only when non-zero.
			SetAttribute("X", label.X);
			SetAttribute("Y", label.Y);
			SetAttribute("Text", label.Text);
			if (label.Angle != 0)
				SetAttribute("Angle", label.Angle);
			bool fontAsAttribute = SaveFontAsAttribute("Font", label.Font, FontVariant.Normal, true);
			bool brushAsAttribute = SaveBrushAsAttribute("Brush", label.Brush, true);

			if (!fontAsAttribute)
				SaveFont("Font", label.Font, FontVariant.Normal, true);
			if (!brushAsAttribute)
				SaveBrush("Brush", label.Brush, true);
		}

        public override void Process(Shapes.Line line)
        {
			// Lines have no brush, and the pen is always in attribute form.
			_writer.WriteStartElement("Line");

			SetAttribute("X1", line.X1);
            SetAttribute("Y1", line.Y1);
            SetAttribute("X2", line.X2);
            SetAttribute("Y2", line.Y2);
			SavePenAsAttribute("Pen", line.Pen, true);
		}

        public override void Process(Shapes.Polyline polyline)
        {
			_writer.WriteStartElement("Polyline");

			// The points are turned into one string by Converter.ToString.
			SetAttribute("Points", Converter.ToString(polyline.Points));
			SavePenAsAttribute("Pen", polyline.Pen, true);
		}

		public override void Process(Shapes.Polygon polygon)
        {
			_writer.WriteStartElement("Polygon");

			SetAttribute("Points", Converter.ToString(polygon.Points));
			SavePenAsAttribute("Pen", polygon.Pen, true);
			// A brush that does not fit an attribute is written as a Brush child after the
			// attributes.
			bool result = SaveBrushAsAttribute("Brush", polygon.Brush, true);
			if (!result)
				SaveBrush("Brush", polygon.Brush, true);
		}

		public override void Process(Shapes.Rectangle rectangle)
        {
			_writer.WriteStartElement("Rectangle");

			SetAttribute("X", rectangle.X);
            SetAttribute("Y", rectangle.Y);
            SetAttribute("Width", rectangle.Width);
            SetAttribute("Height", rectangle.Height);
            // Radius is always written for rectangles, even when zero.
            SetAttribute("Radius", rectangle.Radius);
            if (rectangle.Angle != 0)
                SetAttribute("Angle", rectangle.Angle);
			SavePenAsAttribute("Pen", rectangle.Pen, true);
			bool result = SaveBrushAsAttribute("Brush", rectangle.Brush, true);
			if (!result)
				SaveBrush("Brush", rectangle.Brush, true);
		}

        public override void Process(Shapes.Ellipse ellipse)
        {
			_writer.WriteStartElement("Ellipse");

			SetAttribute("X", ellipse.X);
            SetAttribute("Y", ellipse.Y);
            SetAttribute("Width", ellipse.Width);
            SetAttribute("Height", ellipse.Height);
            if (ellipse.Angle != 0)
                SetAttribute("Angle", ellipse.Angle);
			SavePenAsAttribute("Pen", ellipse.Pen, true);
			bool result = SaveBrushAsAttribute("Brush", ellipse.Brush, true);
			if (!result)
				SaveBrush("Brush", ellipse.Brush, true);
		}

        public override void Process(Shapes.Arc arc)
        {
			_writer.WriteStartElement("Arc");

			SetAttribute("X", arc.X);
            SetAttribute("Y", arc.Y);
            SetAttribute("Width", arc.Width);
            SetAttribute("Height", arc.Height);
            // Start and end angles are always written; the rotation Angle only when non-zero.
            SetAttribute("StartAngle", arc.StartAngle);
            SetAttribute("EndAngle", arc.EndAngle);
            if (arc.Angle != 0)
                SetAttribute("Angle", arc.Angle);
			SavePenAsAttribute("Pen", arc.Pen, true);
		}

        public override void Process(Shapes.Pie pie)
        {
			_writer.WriteStartElement("Pie");

			SetAttribute("X", pie.X);
            SetAttribute("Y", pie.Y);
            SetAttribute("Width", pie.Width);
            SetAttribute("Height", pie.Height);
            SetAttribute("StartAngle", pie.StartAngle);
            SetAttribute("EndAngle", pie.EndAngle);
            if (pie.Angle != 0)
                SetAttribute("Angle", pie.Angle);
			SavePenAsAttribute("Pen", pie.Pen, true);
			bool result = SaveBrushAsAttribute("Brush", pie.Brush, true);
			if (!result)
				SaveBrush("Brush", pie.Brush, true);
        }

        /// <summary>
        /// The path's pen and brush are always child elements, followed by one child per path
        /// command, in order.
        /// </summary>
        public override void Process(Shapes.Path path)
        {
			_writer.WriteStartElement("Path");

			SavePen("Pen", path.Pen, true);
			SaveBrush("Brush", path.Brush, true);

            foreach (Graphics.IPathCommand command in path.Data.Commands)
            {
                // Only the four command types shown are written, each as an empty element carrying
                // its coordinates.
                switch (command.Type)
                {
                    case Graphics.CommandType.MoveTo:
                        Graphics.MoveToCommand mtc = (Graphics.MoveToCommand)command;
						_writer.WriteStartElement("MoveTo");
						SetAttribute("X", mtc.X);
						SetAttribute("Y", mtc.Y);
						_writer.WriteEndElement();
                        break;

                    case Graphics.CommandType.LineTo:
                        Graphics.LineToCommand ltc = (Graphics.LineToCommand)command;
						_writer.WriteStartElement("LineTo");
						SetAttribute("X", ltc.X);
						SetAttribute("Y", ltc.Y);
						_writer.WriteEndElement();
                        break;

                    case Graphics.CommandType.CurveTo:
                        Graphics.CurveToCommand ctc = (Graphics.CurveToCommand)command;
						_writer.WriteStartElement("CurveTo");
						SetAttribute("X1", ctc.X1);
						SetAttribute("Y1", ctc.Y1);
						SetAttribute("X2", ctc.X2);
						SetAttribute("Y2", ctc.Y2);
						SetAttribute("X3", ctc.X3);
						SetAttribute("Y3", ctc.Y3);
						_writer.WriteEndElement();
                        break;

                    case Graphics.CommandType.ClosePath:
						_writer.WriteStartElement("ClosePath");
						_writer.WriteEndElement();
                        break;
                }
            }
        }
		
		/// <summary>
		/// Writes the canvas box like other elements, then replays its recorded drawing stream as
		/// child elements. The stream is a sequence of one-byte command types, each followed by
		/// operands in a fixed order. Each case must read exactly those operands so the next byte
		/// read is the next command type.
		/// </summary>
		public override void Process(Canvas canvas)
        {
			_writer.WriteStartElement("Canvas");
      
			SaveAttachedProperties(canvas);

			if (canvas.Width.Type != WidthType.Max)
                SaveWidth(canvas.Width);
			if (canvas.Height.Type != HeightType.Auto)
                SaveHeight(canvas.Height);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", canvas.Borders);
			SaveMarginsAsAttribute("Margins", canvas.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", canvas.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", canvas.Background);

			if (!bordersAsAttribute)
                SaveBorders("Borders", canvas.Borders);
			if (!backgroundAsAttribute)
                SaveBackground("Background", canvas.Background);

            // The borders and background children above are written before the replayed commands,
            // so all canvas attributes are already closed.
            Canvas.Reader reader = new Canvas.Reader(canvas.Stream);
			// Rewound so the whole recorded stream is replayed, whatever position it was left at.
			reader.Stream.Position = 0;

			while (true)
			{
				int type = reader.ReadByte();

				// ReadByte returns -1 at the end of the stream, which ends the loop.
				if (type == -1)
					break;

				switch (type)
				{
                    // SetFont(int fontId)
                    case 1:
                        // The operand is an index into the report's font list. The font is then
                        // written as a Font child, or as a Reference when it is in the font table.
                        SaveFont("Font", _report.Fonts[reader.ReadInt()], FontVariant.Normal, true);
						break;

                    // ResetFont()
                    case 2:
						_writer.WriteStartElement("ResetFont");
						_writer.WriteEndElement();
						break;

                    // SetBrush(int brushId)
                    case 3:
                        // Brush and pen operands are indexes into the report's brush and pen lists
                        // and are written the same way as fonts.
                        SaveBrush("Brush", _report.Brushes[reader.ReadInt()], true);
						break;

                    // ResetBrush()
                    case 4:
						_writer.WriteStartElement("ResetBrush");
						_writer.WriteEndElement();
						break;

                    // SetPen(int penId)
                    case 5:
                        SavePen("Pen", _report.Pens[reader.ReadInt()], true);
						break;

                    // ResetPen()
                    case 6:
						_writer.WriteStartElement("ResetPen");
						_writer.WriteEndElement();
						break;

                    // SetTextPosition(float x, float y)
                    case 7:
						_writer.WriteStartElement("TextPosition");
						// Coordinates are read in the order they were recorded, x before y.
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // SetCharSpacing(float value)
                    case 8:
						_writer.WriteStartElement("CharSpacing");
						SetAttribute("Value", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // SetAlternateFill(bool value)
                    case 9:
						_writer.WriteStartElement("AlternateFill");
						// The boolean operand is written as True or False.
						SetAttribute("Value", reader.ReadBoolean());
						_writer.WriteEndElement();
						break;

                    // SaveClip(float x, float y, float width, float height)
                    case 10:
						_writer.WriteStartElement("SaveClip");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // RestoreClip()
                    case 11:
						_writer.WriteStartElement("RestoreClip");
						_writer.WriteEndElement();
						break;

                    // SaveState()
                    case 12:
						_writer.WriteStartElement("SaveState");
						_writer.WriteEndElement();
						break;

                    // RestoreState()
                    case 13:
						_writer.WriteStartElement("RestoreState");
						_writer.WriteEndElement();
						break;

                    // Transform(float m11, float m12, float m21, float m22, float offsetX, OffsetY)
                    case 14:
						_writer.WriteStartElement("Transform");
						SetAttribute("M11", reader.ReadFloat());
						SetAttribute("M12", reader.ReadFloat());
						SetAttribute("M21", reader.ReadFloat());
						SetAttribute("M22", reader.ReadFloat());
						SetAttribute("OffsetX", reader.ReadFloat());
						SetAttribute("OffsetY", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // StartHyperlink(string reference)
                    case 15:
						_writer.WriteStartElement("StartHyperlink");
						// This variant reads a string reference, whereas the next one reads a page
						// index and a position under the same element name.
						SetAttribute("Reference", reader.ReadString());
						_writer.WriteEndElement();
						break;

                    // StartHyperlink(int pageIndex, float x, float y)
                    case 16:
						_writer.WriteStartElement("StartHyperlink");
						SetAttribute("PageIndex", reader.ReadInt());
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // PauseHyperlink()
                    case 17:
						_writer.WriteStartElement("PauseHyperlink");
						_writer.WriteEndElement();
						break;

                    // ResumeHyperlink()
                    case 18:
						_writer.WriteStartElement("ResumeHyperlink");
						_writer.WriteEndElement();
						break;

                    // EndHyperlink()
                    case 19:
						_writer.WriteStartElement("EndHyperlink");
						_writer.WriteEndElement();
						break;

                    // StartHyperlinkTarget(float x, float y, float width, float height)
                    case 20:
						// The hyperlink target rectangle is written under the element name
						// HyperlinkArea.
						_writer.WriteStartElement("HyperlinkArea");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // DrawString(float x, float y, string text)
                    case 21:
						_writer.WriteStartElement("String");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Text", reader.ReadString());
						_writer.WriteEndElement();
						break;

                    // DrawString(float spacing)
                    case 22:
						_writer.WriteStartElement("Spacing");
						SetAttribute("Value", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // DrawRectangle(float x, float y, float width, float height, PaintMode mode)
                    case 23:
						_writer.WriteStartElement("Rectangle");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						// The paint mode is stored as one byte and written as the enum's name.
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
                        break;

                    // DrawRoundRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode)
                    case 24:
						_writer.WriteStartElement("RoundRect");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						SetAttribute("EW", reader.ReadFloat());
						SetAttribute("EH", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawLine(float x1, float y1, float x2, float y2)
                    case 25:
						_writer.WriteStartElement("Line");
						SetAttribute("X1", reader.ReadFloat());
						SetAttribute("Y1", reader.ReadFloat());
						SetAttribute("X2", reader.ReadFloat());
						SetAttribute("Y2", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // DrawLines(PointF[] points)
                    case 26:
						_writer.WriteStartElement("Lines");
						// Point arrays are read as one operand and written as one Points string.
						SetAttribute("Points", Converter.ToString(reader.ReadPoints()));
						_writer.WriteEndElement();
						break;

                    // DrawPolygon(PointF[] points, PaintMode mode)
                    case 27:
						_writer.WriteStartElement("Polygon");
						SetAttribute("Points", Converter.ToString(reader.ReadPoints()));
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawEllipse(float x, float y, float width, float height, PaintMode mode)
                    case 28:
						_writer.WriteStartElement("Ellipse");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
                    case 29:
						_writer.WriteStartElement("Arc");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						SetAttribute("StartAngle", reader.ReadFloat());
						SetAttribute("EndAngle", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
                    case 30:
						_writer.WriteStartElement("Pie");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						SetAttribute("StartAngle", reader.ReadFloat());
						SetAttribute("EndAngle", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode)
                    case 31:
						_writer.WriteStartElement("Chord");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						SetAttribute("StartAngle", reader.ReadFloat());
						SetAttribute("EndAngle", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawCurve(Point[] points, float tension)
                    case 32:
						_writer.WriteStartElement("Curve");
						SetAttribute("Points", Converter.ToString(reader.ReadPoints()));
						SetAttribute("Tension", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // DrawClosedCurve(Point[] points, float tension, PaintMode mode)
                    case 33:
						_writer.WriteStartElement("ClosedCurve");
						SetAttribute("Points", Converter.ToString(reader.ReadPoints()));
						SetAttribute("Tension", reader.ReadFloat());
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4)
                    case 34:
						_writer.WriteStartElement("Bezier");
						SetAttribute("X1", reader.ReadFloat());
						SetAttribute("Y1", reader.ReadFloat());
						SetAttribute("X2", reader.ReadFloat());
						SetAttribute("Y2", reader.ReadFloat());
						SetAttribute("X3", reader.ReadFloat());
						SetAttribute("Y3", reader.ReadFloat());
						SetAttribute("X4", reader.ReadFloat());
						SetAttribute("Y4", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // DrawBeziers(Point[] points, PaintMode mode)
                    case 35:
						_writer.WriteStartElement("Beziers");
						SetAttribute("Points", Converter.ToString(reader.ReadPoints()));
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // BeginShape(PaintMode mode)
                    case 36:
						// The shape-begin command is written under the element name StartShape.
						_writer.WriteStartElement("StartShape");
						SetAttribute("Mode", ((Graphics.PaintMode)reader.ReadByte()).ToString());
						_writer.WriteEndElement();
						break;

                    // Shape.MoveTo(float x, float y)
                    case 37:
						_writer.WriteStartElement("MoveTo");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // Shape.LineTo(float x, float y)
                    case 38:
						_writer.WriteStartElement("LineTo");
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // Shape.CurveTo(float x1, float y1, float x2, float y2, float x3, float y3)
                    case 39:
						_writer.WriteStartElement("CurveTo");
						SetAttribute("X1", reader.ReadFloat());
						SetAttribute("Y1", reader.ReadFloat());
						SetAttribute("X2", reader.ReadFloat());
						SetAttribute("Y2", reader.ReadFloat());
						SetAttribute("X3", reader.ReadFloat());
						SetAttribute("Y3", reader.ReadFloat());
						_writer.WriteEndElement();
						break;

                    // Shape.ClosePath()
                    case 40:
						_writer.WriteStartElement("ClosePath");
						_writer.WriteEndElement();
						break;

                    // EndShape()
                    case 41:
						_writer.WriteStartElement("EndShape");
						_writer.WriteEndElement();
						break;

                    // DrawImage(int imageId, float x, float y, float width, float height, bool hasTransparentColor, Color transparentColor, float alpha);
                    case 42:
						_writer.WriteStartElement("Image");
                        // The image operand is an index into the report's image list. SaveImage
                        // writes its Source and options onto this element before the position
                        // attributes.
                        SaveImage(_report.Images[reader.ReadInt()]);
						SetAttribute("X", reader.ReadFloat());
						SetAttribute("Y", reader.ReadFloat());
						SetAttribute("Width", reader.ReadFloat());
						SetAttribute("Height", reader.ReadFloat());
						// The transparent color is stored only when the preceding flag is true, so
						// it must be read only then to keep the stream aligned.
						if (reader.ReadBoolean())
							SetAttribute("TransparentColor", reader.ReadColor());
						// Alpha is always present in the stream and is always written.
						SetAttribute("Alpha", reader.ReadFloat());
						_writer.WriteEndElement();
						break;
				}
			}
		}

		public override void Process(Rotator rotator)
        {
			// A rotator writes Backward only when true, plus the usual box settings.
			_writer.WriteStartElement("Rotator");
            
			if (rotator.Width.Type != WidthType.Max)
                SaveWidth(rotator.Width);
			if (rotator.Height.Type != HeightType.Auto)
                SaveHeight(rotator.Height);
			if (rotator.Backward)
                SetAttribute("Backward", true);
			SaveAlignmentAsAttribute("Alignment", rotator.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", rotator.Borders);
			SaveMarginsAsAttribute("Margins", rotator.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", rotator.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", rotator.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", rotator.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", rotator.Background);
		}
		#endregion //Shapes

		#region Layout
        public override void Process(Container container)
        {
			_writer.WriteStartElement("Container");

            // The name is written so that Condition elements can refer to this container by it.
            SetAttribute("Name", container.Name);
			if (container.Width.Type != WidthType.Max)
                SaveWidth(container.Width);
			if (container.Height.Type != HeightType.Auto)
                SaveHeight(container.Height);
            SaveAlignmentAsAttribute("Alignment", container.AlignmentResolved);
			bool bordersAsAttribute = SaveBordersAsAttribute("Borders", container.Borders);
			SaveMarginsAsAttribute("Margins", container.MarginsResolved);
			SavePaddingsAsAttribute("Paddings", container.Paddings);
			bool backgroundAsAttribute = SaveBackgroundAsAttribute("Background", container.Background);

			if (!bordersAsAttribute)
				SaveBorders("Borders", container.Borders);
			if (!backgroundAsAttribute)
				SaveBackground("Background", container.Background);
		}

        public override void Process(Condition condition)
        {
			_writer.WriteStartElement("Condition");

            // The container is written by name, matching the Name attribute that
            // Process(Container) writes. Fit is always written.
            SetAttribute("Container", condition.Container.Name);
            SetAttribute("Fit", condition.Fit);
		}

		public override void Process(Stretcher stretcher)
		{
			_writer.WriteStartElement("Stretcher");

            // A clearance of 0 is the default.
            if (stretcher.Clearance != 0)
				SetAttribute("Clearance", stretcher.Clearance);
		}
		#endregion //Layout

		#region Miscellaneous
		public override void Process(Dummy dummy)
		{
			// Dummy and page break write only their element names.
			_writer.WriteStartElement("Dummy");
		}

		public override void Process(PageBreak pageBreak)
		{
			_writer.WriteStartElement("PageBreak");
		}
		#endregion //Miscellaneous

		#region TOC
        public override void Process(TOC.TOC toc)
        {
			_writer.WriteStartElement("TOC");

            // TOC levels are written as Level children of the still-open TOC element, and
            // Exit(TOC) closes it later.
            foreach (Level level in toc.Levels)
                SaveTOCLevel(level);
		}
        #endregion //TOC

        #region Index
        public override void Process(Index.Index index)
        {
			_writer.WriteStartElement("Index");

            // The alphabet settings come first, then each index level as a Level child.
            SaveIndexAlphabet(index.Alphabet);
            foreach (IndexLevel level in index.Levels)
                SaveIndexLevel(level);
		}
        #endregion //Index
		#endregion //Process
	}
}
