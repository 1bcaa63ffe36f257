/*
 * Accumulates one XPS page. Its markup bytes go into a memory stream through the Graphics object
 * made in the constructor, and the fonts, images and link targets it uses are fetched from the
 * owning XpsDocument and listed once per page. Attach moves the markup into the document's
 * FileBuffer as a length-prefixed block and drops the stream; Detach reads it back. FixContent
 * therefore needs the stream present, meaning the page was never attached or has been detached
 * again. FixContent splices invisible target and hyperlink paths in before the last </Canvas>.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.XPS
{
	internal class XpsPage : IXpsPage
	{
		private XpsDocument _document;
		private float _width;
		private float _height;
		private System.IO.MemoryStream _stream;
		private Graphics _graphics;
		private Infragistics.Documents.Reports.Graphics.Image _thumbnail;
		private Infragistics.Documents.Reports.Utils.HashSet<Font> _fonts;
		private Infragistics.Documents.Reports.Utils.HashSet<Image> _images;
		private Infragistics.Documents.Reports.Utils.HashSet<Target> _targets;
		private List<Hyperlink> _hyperlinks;
		/// <summary>
		/// The most recently created hyperlink, the only one AddHyperlink tries to merge into.
		/// </summary>
		private Hyperlink _hyperlink;
		/// <summary>
		/// Non-null only while the markup lives in the FileBuffer instead of in _stream.
		/// </summary>
		private IMarker _marker;

		public XpsPage(XpsDocument document, float width, float height)
		{
			// Initialize
			_document = document;
			_width = width;
			_height = height;

			// Process
			_stream = new System.IO.MemoryStream();

			_fonts = new Infragistics.Documents.Reports.Utils.HashSet<Font>();
			_images = new Infragistics.Documents.Reports.Utils.HashSet<Image>();
			_targets = new Infragistics.Documents.Reports.Utils.HashSet<Target>();
			_hyperlinks = new List<Hyperlink>();

			_graphics = new Graphics(this);
		}

		public XpsDocument Document
		{
			get
			{
				return _document;
			}
		}

		public List<Font> Fonts
		{
			get
			{
				return _fonts.Items;
			}
		}

		public IXpsGraphics Graphics
		{
			get
			{
				return _graphics;
			}
		}

		public float Height
		{
			get
			{
				return _height;
			}
		}

		public List<Image> Images
		{
			get
			{
				return _images.Items;
			}
		}

		public System.IO.MemoryStream Stream
		{
			get
			{
				return _stream;
			}
		}

		public List<Target> Targets
		{
			get
			{
				return _targets.Items;
			}
		}

		public Infragistics.Documents.Reports.Graphics.Image Thumbnail
		{
			get
			{
				return _thumbnail;
			}
		}

		public float Width
		{
			get
			{
				return _width;
			}
		}

		public void Attach()
		{
			// Skips when there is no FileBuffer or the page is already attached, so repeated calls
			// write the block only once.
			if (_document.FileBuffer != null && _marker == null)
			{
				// Write
				IWriter writer = _document.FileBuffer.GetWriter();
				byte[] buffer = _stream.ToArray();
				writer.WriteInt(buffer.Length);
				writer.WriteBlock(buffer);
				// The stream is dropped here, and Stream returns null until Detach runs.
				_stream = null;

				// Close
				_marker = writer.Close();
			}
		}

		public void AttachThumbnail(Infragistics.Documents.Reports.Graphics.Image image)
		{
			_thumbnail = image;
		}

		public void AddHyperlink(Infragistics.Documents.Reports.Graphics.Rectangle rectangle, Action action)
		{
			// Only the last hyperlink is tried. If it cannot absorb the rectangle and action, a
			// new hyperlink is started and becomes the next merge candidate.
			if (_hyperlink == null || !_hyperlink.TryMerge(rectangle, action))
			{
				_hyperlink = new Hyperlink(rectangle, action);
				_hyperlinks.Add(_hyperlink);
			}
		}

		/// <summary>
		/// Releases all per-page data; afterwards Graphics, Stream and the Fonts, Images and
		/// Targets lists are no longer usable.
		/// </summary>
		public void Cleanup()
		{
			_stream = null;
			_graphics = null;
			_thumbnail = null;

			_fonts = null;
			_images = null;
			_targets = null;
			_hyperlinks = null;
		}

		public void Detach()
		{
			// Reads back the int length and block that Attach wrote. The rebuilt stream is left
			// positioned at its end, so new writes append.
			if (_marker != null)
			{
				IReader reader = _marker.FileBuffer.GetReader(_marker);
				int length = reader.ReadInt();
				byte[] buffer = reader.ReadBlock(length);
				_stream = new System.IO.MemoryStream();
				_stream.Write(buffer, 0, buffer.Length);
				_marker = null;
			}
		}

		public void FixContent()
		{
			// With no targets and no hyperlinks, the page bytes are left untouched.
			if (_targets.Count == 0 && _hyperlinks.Count == 0)
			{
				return;
			}

			// Create Xml
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			Writer writer = WriterFactory.CreateWriter(stream);
			// The A and B wrapper elements give the writer a single root; only the text between
			// "<B>" and the last "</B>" is kept below.
			writer.StartElement("A");
			writer.StartElement("B");
			foreach (Target target in _targets.Items)
			{
				// Each target becomes a 1 by 1 square at its point with a fully transparent
				// stroke. It is named by target.ResourceName(), the same name Goto links append
				// after "#".
				Infragistics.Documents.Reports.Graphics.Path path = new Infragistics.Documents.Reports.Graphics.Path();
				path.MoveTo(target.X, target.Y);
				path.LineTo(target.X + 1, target.Y);
				path.LineTo(target.X + 1, target.Y + 1);
				path.LineTo(target.X, target.Y + 1);
				path.ClosePath();

				writer.StartElement("Path");
				writer.SetAttribute("Name", target.ResourceName());
				writer.SetAttribute("Data", Converter.ToString(path));
				writer.SetAttribute("Stroke", "#00000000");
				writer.SetAttribute("StrokeThickness", "1");
				writer.EndElement();
			}

			foreach (Hyperlink hyperlink in _hyperlinks)
			{
				Infragistics.Documents.Reports.Graphics.Path path = new Infragistics.Documents.Reports.Graphics.Path();

				Infragistics.Documents.Reports.Graphics.Rectangle rect = hyperlink.Rectangle;
				Action action = hyperlink.Action;

				path.MoveTo(rect.X, rect.Y);
				path.LineTo(rect.X + rect.Width, rect.Y);
				path.LineTo(rect.X + rect.Width, rect.Y + rect.Height);
				path.LineTo(rect.X, rect.Y + rect.Height);
				path.ClosePath();

				writer.StartElement("Path");
				// Goto actions point into the fixed document by the target's name; any other
				// action type is cast to URIAction and its URI used as is.
				if (action.Type == ActionType.Goto)
				{
					writer.SetAttribute("FixedPage.NavigateUri", "../FixedDocument.fdoc#" + ((GotoAction)hyperlink.Action).Target.ResourceName());
				}
				else
				{
					writer.SetAttribute("FixedPage.NavigateUri", ((URIAction)action).URI);
				}

				writer.SetAttribute("Data", Converter.ToString(path));
				writer.SetAttribute("Fill", "#00000000");
				writer.EndElement();
			}
			writer.EndElement();
			writer.EndElement();
			writer.Flush();

			// Fix tail: the paths go before the page's last </Canvas>
			int position = _stream.ToArray().AsSpan().LastIndexOf("</Canvas>"u8);
			// Saves everything from the last </Canvas> to the end, writes the inner paths at that
			// position, then writes the saved tail after them. E.g. a 1000-byte stream with
			// </Canvas> at 978 keeps a 22-byte tail, and inserting 300 bytes gives 1322 bytes.
			// Because the stream only grows, no stale bytes remain past the end.
			int headerLength = (int)_stream.Length - position;
			byte[] header = new byte[headerLength];
			_stream.Position = position;
			_stream.Read(header, 0, headerLength);
			_stream.Position = position;
			// Only the inner elements are inserted, without the wrapper elements.
			byte[] inner = stream.ToArray();
			// Adding 3 skips the three bytes of "<B>" itself.
			int start = inner.AsSpan().IndexOf("<B>"u8) + 3;
			_stream.Write(inner, start, inner.AsSpan().LastIndexOf("</B>"u8) - start);
			_stream.Write(header, 0, headerLength);
		}

		public Font GetFont(Infragistics.Documents.Reports.Graphics.Font font)
		{
			// The document returns its shared Font, and the Contains check lists each font only
			// once on this page.
			Font xpsFont = _document.GetFont(font);
			if (!_fonts.Contains(xpsFont))
			{
				_fonts.Add(xpsFont);
			}

			return xpsFont;
		}

		public Image GetImage(Infragistics.Documents.Reports.Graphics.Image image, Infragistics.Documents.Reports.Graphics.Color transparentColor)
		{
			// Same pattern as GetFont: the shared document image is listed once per page.
			Image xpsImage = _document.GetImage(image, transparentColor);
			if (!_images.Contains(xpsImage))
			{
				_images.Add(xpsImage);
			}

			return xpsImage;
		}

		public Target GetTarget(float x, float y)
		{
			// The target comes from the document for this page and point, and is listed once per
			// page.
			Target target = _document.GetTarget(this, x, y);
			if (!_targets.Contains(target))
			{
				_targets.Add(target);
			}

			return target;
		}
	}
}
