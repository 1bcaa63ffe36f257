/*
 * Rebuilds report objects from XML. Read creates fresh per-read dictionaries, then walks the
 * reader's nodes and hands Report and Fragment elements to their loaders. The attribute helpers
 * read typed values from the current element and fall back to a default when the attribute is
 * absent. The property getters take a category prefix and a PropertyCollection, build keys as
 * category + "." + name, and return null when none of the keys they test are present. Fonts, pens,
 * solid brushes, images and metafiles are cached so that equal definitions within one read share
 * one instance, which is why Read must run before any getter.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;
using Infragistics.Documents.Reports.Report.Table;
using Infragistics.Documents.Reports.Report.Grid;
using Infragistics.Documents.Reports.Report.Flow;
using Infragistics.Documents.Reports.Report.List;
using Infragistics.Documents.Reports.Report.Tree;
using Infragistics.Documents.Reports.Report.Index;
using Infragistics.Documents.Reports.Report.Section;
using ShortStyleHashKey = Infragistics.Documents.Reports.Report.Text.ShortStyleHashKey;



namespace Infragistics.Documents.Reports.Report.IO.XML
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Metafile = Infragistics.Documents.Reports.Graphics.Metafile;
	internal partial class Reader
	{
		/// <summary>
		/// The report supplies the FontLoader, ImageLoader, MetafileLoader and PathResolver that
		/// the font, image and metafile getters use to resolve sources.
		/// </summary>
		public Reader(Report report)
		{
			this._report = report;
		}

		/// <summary>
		/// Chains to the report-only constructor first, so _report is set before the container is
		/// stored.
		/// </summary>
		public Reader(Report report, Container container) : this(report)
		{
			this._container = container;
		}

		/// <summary>
		/// Every call replaces all caches and linked-object tables, so nothing resolved in an
		/// earlier Read is reused or looked up by id in a later one.
		/// </summary>
		public void Read(XmlTextReader reader)
		{
			this._reader = reader;
			// The capacity of 25 is only an initial size; each dictionary grows as entries are
			// added.
			_resources = new Dictionary<string, byte[]>(25);
			_linkedColors = new Dictionary<string, Color>(25);
			_linkedPens = new Dictionary<string, Pen>(25);
			_linkedBrushes = new Dictionary<string, Brush>(25);
			_linkedFonts = new Dictionary<string, Font>(25);
			_inlineStyles = new Dictionary<ShortStyleHashKey, Text.Style>(25);
			_fonts = new Dictionary<FontHashKey, Font>(25);
			_brushes = new Dictionary<Color, Brush>(25);
			_pens = new Dictionary<Pen.HashKey, Pen>(25);
			_images = new Dictionary<Image.HashKey, Image>(25);
			_metafiles = new Dictionary<string, Metafile>(25);
			_containers = new Dictionary<string, IContainer>(25);
			_styles = new Dictionary<string, Text.Style>(25);
			_textPatterns = new Dictionary<string, TextPattern>(25);
			_tablePatterns = new Dictionary<string, TablePattern>(25);
			_gridPatterns = new Dictionary<string, GridPattern>(25);
			_flowPatterns = new Dictionary<string, FlowPattern>(25);
			_listPatterns = new Dictionary<string, List.ListPattern>(25);
			_treePatterns = new Dictionary<string, TreePattern>(25);

			// The loop ends only when Next returns false. Elements with other names are stepped
			// over without action.
			while (true)
			{
				if (!Next()) return;

				// The two tests are separate ifs, not else-if. The second one reads _reader.Name
				// after LoadReport returns, so a Fragment element the reader is left on is loaded
				// in the same pass.
				if (_reader.Name == "Report") LoadReport();
				if (_reader.Name == "Fragment") LoadFragment();
			}
		}

		/// <summary>
		/// An attribute written with an empty value still counts as present, because only a null
		/// result from the reader means absent.
		/// </summary>
		private bool ContainsAttribute(string name)
		{
			string found = _reader.GetAttribute(name);
			if (found != null) return true;
			return false;
		}

		/// <summary>
		/// Passing null as value matches a missing attribute, because the reader returns null for
		/// absent names.
		/// </summary>
		private bool ContainsAttribute(string name, string value)
		{
			if (value == _reader.GetAttribute(name)) return true;
			return false;
		}

		private string GetAttribute(string name)
		{
			return _reader.GetAttribute(name);
		}

		/// <summary>
		/// The priority attribute makes this overload win when a call's arguments also fit another
		/// overload, as a null default could.
		/// </summary>
		[System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
		private string GetAttribute(string name, string defaultValue)
		{
			string found = _reader.GetAttribute(name);
			if (found != null) return found;
			return defaultValue;
		}

		/// <summary>
		/// Convert.ToInt32 throws on non-numeric text, so a present but malformed attribute raises
		/// an exception instead of returning the default.
		/// </summary>
		private int GetAttribute(string name, int defaultValue)
		{
			string found = _reader.GetAttribute(name);
			if (found != null) return Convert.ToInt32(found);
			return defaultValue;
		}

		/// <summary>
		/// The text is converted with Utils.Converter.ToPoints instead of a plain float parse, so
		/// it is read as a measurement.
		/// </summary>
		private float GetAttribute(string name, float defaultValue)
		{
			string found = _reader.GetAttribute(name);
			if (found != null) return Utils.Converter.ToPoints(found);
			return defaultValue;
		}

		/// <summary>
		/// Convert.ToBoolean accepts "true" or "false" in any letter case; any other text throws
		/// instead of using the default.
		/// </summary>
		private bool GetAttribute(string name, bool defaultValue)
		{
			string found = _reader.GetAttribute(name);
			if (found != null) return Convert.ToBoolean(found);
			return defaultValue;
		}

		private DateTime GetAttribute(string name, DateTime defaultValue)
		{
			string found = _reader.GetAttribute(name);
			// Dates are parsed with Utils.Converter.DateTimeFormatInfo rather than the current
			// culture, so the same text reads the same way on every machine.
			if (found != null) return Convert.ToDateTime(found, Utils.Converter.DateTimeFormatInfo);
			return defaultValue;
		}

		private Color GetAttribute(string name, Color defaultValue)
		{
			string found = _reader.GetAttribute(name);
			if (found != null)
			{
				// A value starting with '#' is first treated as a linked color id; for example
				// "#c1" returns _linkedColors["c1"]. If no color has that id, the full text, '#'
				// included, goes to Color.Parse.
				if (found[0] == '#')
				{
					string id = found.Substring(1);
					if (_linkedColors.ContainsKey(id)) return _linkedColors[id];
				}
				Color parsed = Color.Parse(found);
				// When Color.Parse yields null, the default is returned.
				if (parsed != null) return parsed;
			}
			return defaultValue;
		}

		/// <summary>
		/// Returns null when GetBrush finds no brush keys under the category, so callers can leave
		/// the background unset.
		/// </summary>
		private Background GetBackground(string category, PropertyCollection properties)
		{
			Brush brush = GetBrush(category, properties);
			if (brush != null) return new Background(brush);
			return null;
		}

		private Border GetBorder(string category, PropertyCollection properties)
		{
			Pen pen = GetPen(category, properties);
			if (pen != null) return new Border(pen);
			return null;
		}

		/// <summary>
		/// Side keys nest under the category: for "Cell.Border" the left color is read from
		/// "Cell.Border.Left.Color", because GetBorder passes "Cell.Border.Left" to GetPen, which
		/// adds its own dot. Sides that are not found keep the values the Borders constructor gave
		/// them. The result is null only when no side and no corner was found.
		/// </summary>
		private Borders GetBorders(string category, PropertyCollection properties)
		{
			category += ".";

			Border left = GetBorder(category + "Left", properties);
			Border right = GetBorder(category + "Right", properties);
			Border top = GetBorder(category + "Top", properties);
			Border bottom = GetBorder(category + "Bottom", properties);
			Corners corners = GetCorners(category + "Corners", properties);
			if (left != null || right != null || top != null || bottom != null || corners != null)
			{
				Borders borders = new Borders();
				if (left != null) borders.Left = left;
				if (right != null) borders.Right = right;
				if (top != null) borders.Top = top;
				if (bottom != null) borders.Bottom = bottom;
				if (corners != null) borders.Corners = corners;
				return borders;
			}
			return null;
		}

		/// <summary>
		/// Solid brushes are shared per Color value for the rest of the read, so two elements with
		/// the same color receive the same instance.
		/// </summary>
		private Brush GetBrush(Color color)
		{
			if (_brushes.ContainsKey(color)) return _brushes[color];
			SolidColorBrush brush = new SolidColorBrush(color);
			_brushes.Add(color, brush);
			return brush;
		}

		/// <summary>
		/// An Id key takes precedence over every other key, and an id missing from _linkedBrushes
		/// throws KeyNotFoundException. Without Id, a Type key is required: a bare Color key with
		/// no Type yields null. Type names are parsed case-sensitively, and an unknown name throws.
		/// </summary>
		private Brush GetBrush(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Id"))
			{
				string id = properties.GetValue(category + "Id", null);
				return _linkedBrushes[id];
			}

			if (properties.ContainsKey(category + "Type"))
			{
				string type = properties.GetValue(category + "Type", "SolidColor");
				bool seal = properties.GetValue(category + "Sealed", false);

				switch ((BrushType)Enum.Parse(typeof(BrushType), type, false))
				{
				case BrushType.SolidColor:
					Color color = properties.GetValue(category + "Color", Colors.Black);
					Brush linked = null;
					// Only a sealed solid brush is looked up in Brushes by the color's name. If
					// that lookup returns null, or the brush is unsealed, the shared cached brush
					// is returned, and Seal is not called on it.
					if (seal) linked = Brushes.GetBrush(color.Name);
					if (linked != null) return linked;
					return GetBrush(color);
				case BrushType.Hatch:
					// Both hatch colors default to black, so a hatch given no colors draws black
					// on black.
					HatchStyle style = (HatchStyle)Enum.Parse(typeof(HatchStyle), properties.GetValue(category + "Style", "Cross"), false);
					Color foreColor = properties.GetValue(category + "ForeColor", Colors.Black);
					Color backColor = properties.GetValue(category + "BackColor", Colors.Black);
					HatchBrush hatch = new HatchBrush(style, foreColor, backColor);
					if (seal) hatch.Seal();
					return hatch;
				case BrushType.LinearGradient:
				{
					float angle = properties.GetValue(category + "Angle", 0.0f);
					// Blend is read as an object and cast. When present, it replaces the
					// StartColor/EndColor pair.
					ColorBlend cb = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
					if (cb == null)
					{
						Color startColor = properties.GetValue(category + "StartColor", Colors.Black);
						Color endColor = properties.GetValue(category + "EndColor", Colors.Black);
						LinearGradientBrush linear = new LinearGradientBrush(startColor, endColor, angle);
						if (seal) linear.Seal();
						return linear;
					}
					else
					{
						LinearGradientBrush linear = new LinearGradientBrush(cb, angle);
						if (seal) linear.Seal();
						return linear;
					}
				}
				// The direct gradient needs a Blend; without one, the break leaves the switch and
				// the method returns null.
				case BrushType.LinearGradientDirect:
				{
					ColorBlend cb = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
					if (cb != null)
					{
						Rectangle rectangle = GetRectangle(category + "Rectangle", properties);
						Matrix transform = GetMatrix(category + "Transform", properties);
						LinearGradientDirectBrush linear = new LinearGradientDirectBrush(cb, rectangle, transform);
						if (seal) linear.Seal();
						return linear;
					}
					break;
				}
				case BrushType.RadialGradient:
				{
					bool circular = properties.GetValue(category + "Circular", false);
					float angle = properties.GetValue(category + "Angle", 0.0f);

					RadialGradientBrush radial;
					ColorBlend cb = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
					if (cb == null)
					{
						Color startColor = properties.GetValue(category + "StartColor", Colors.Black);
						Color endColor = properties.GetValue(category + "EndColor", Colors.Black);
						radial = new RadialGradientBrush(startColor, endColor, angle);
					}
					else
					{
						radial = new RadialGradientBrush(cb, angle);
					}
					// A missing Center or Focus becomes (0,0) through GetPoint, while missing
					// radii default to 0.5.
					radial.Center = GetPoint(category + "Center", properties);
					radial.RadiusX = properties.GetValue(category + "RadiusX", 0.5f);
					radial.RadiusY = properties.GetValue(category + "RadiusY", 0.5f);
					radial.Focus = GetPoint(category + "Focus", properties);
					radial.Circular = circular;
					if (seal) radial.Seal();
					return radial;
				}
				// As with the direct linear gradient, this type is built only when a Blend exists;
				// otherwise the method falls through to null.
				case BrushType.RadialGradientDirect:
				{
					ColorBlend cb = (ColorBlend)properties.GetValue(category + "Blend", (object)null);
					if (cb != null)
					{
						Point center = GetPoint(category + "Center", properties);
						float radiusX = properties.GetValue(category + "RadiusX", 0.5f);
						float radiusY = properties.GetValue(category + "RadiusY", 0.5f);
						Point focus = GetPoint(category + "Focus", properties);
						Matrix transform = GetMatrix(category + "Transform", properties);
						RadialGradientDirectBrush radial = new RadialGradientDirectBrush(cb, center, radiusX, radiusY, focus, transform);
						bool circular = properties.GetValue(category + "Circular", false);
						radial.Circular = circular;
						if (seal) radial.Seal();
						return radial;
					}
					break;
				}
				case BrushType.Texture:
				{
					string source = properties.GetValue(category + "Source", null);
					// The Converter and Compressor strings are split by Utils.Converter.Split and
					// loaded before GetImage. They are part of the image cache key, so the same
					// source with different settings gives separate images.
					ImageConverter converter = LoadImageConverter(Utils.Converter.Split(properties.GetValue(category + "Converter", null)));
					ImageCompressor compressor = LoadImageCompressor(Utils.Converter.Split(properties.GetValue(category + "Compressor", null)));
					Image image = GetImage(source, converter, compressor);

					// With no keys, the texture is unrotated (angle 0), at scale 1 on both axes,
					// with no offset.
					float angle = properties.GetValue(category + "Angle", 0.0f);
					float scaleX = properties.GetValue(category + "ScaleX", 1.0f);
					float scaleY = properties.GetValue(category + "ScaleY", 1.0f);
					float offsetX = properties.GetValue(category + "OffsetX", 0.0f);
					float offsetY = properties.GetValue(category + "OffsetY", 0.0f);
					TextureBrush texture = new TextureBrush(image, angle, scaleX, scaleY, offsetX, offsetY);
					if (seal) texture.Seal();
					return texture;
				}
				case BrushType.TextureDirect:
				{
					string source = properties.GetValue(category + "Source", null);
					ImageConverter converter = LoadImageConverter(Utils.Converter.Split(properties.GetValue(category + "Converter", null)));
					ImageCompressor compressor = LoadImageCompressor(Utils.Converter.Split(properties.GetValue(category + "Compressor", null)));
					Image image = GetImage(source, converter, compressor);

					Matrix transform = GetMatrix(category + "Transform", properties);
					TextureDirectBrush texture = new TextureDirectBrush(image, transform);
					if (seal) texture.Seal();
					return texture;
				}
				}
			}
			// Reached when neither Id nor Type is present, or when a direct gradient has no Blend.
			return null;
		}

		/// <summary>
		/// Either key alone is enough; the missing axis defaults to Left or Top. For example,
		/// Vertical="Bottom" alone gives (Left, Bottom).
		/// </summary>
		private static ContentAlignment GetContentAlignment(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Horizontal") || properties.ContainsKey(category + "Vertical"))
			{
				Alignment horizontal = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Horizontal", "Left"), false);
				Alignment vertical = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Vertical", "Top"), false);
				return new ContentAlignment(horizontal, vertical);
			}
			return null;
		}

		/// <summary>
		/// A corner exists if a pen or a Radius is given. A radius-only corner gets Pens.Black, and
		/// a pen-only corner gets radius 0.
		/// </summary>
		private Corner GetCorner(string category, PropertyCollection properties)
		{
			Pen pen = GetPen(category, properties);

			// The dot is appended only after GetPen has run, because GetPen adds its own separator
			// to the category.
			category += ".";
			if (pen == null && !properties.ContainsKey(category + "Radius"))
			{
				return null;
			}

			if (pen == null) pen = Pens.Black;
			float radius = properties.GetValue(category + "Radius", 0.0f);

			return new Corner(pen, radius);
		}

		/// <summary>
		/// Corners not found keep the Corners constructor's values. Null is returned only when all
		/// four are absent.
		/// </summary>
		private Corners GetCorners(string category, PropertyCollection properties)
		{
			category += ".";

			Corner topLeft = GetCorner(category + "TopLeft", properties);
			Corner topRight = GetCorner(category + "TopRight", properties);
			Corner bottomLeft = GetCorner(category + "BottomLeft", properties);
			Corner bottomRight = GetCorner(category + "BottomRight", properties);
			if (topLeft != null || topRight != null || bottomLeft != null || bottomRight != null)
			{
				Corners corners = new Corners();
				if (topLeft != null) corners.TopLeft = topLeft;
				if (topRight != null) corners.TopRight = topRight;
				if (bottomLeft != null) corners.BottomLeft = bottomLeft;
				if (bottomRight != null) corners.BottomRight = bottomRight;
				return corners;
			}
			return null;
		}

		/// <summary>
		/// Unlike the other getters, this never returns null: with no keys it yields a regular
		/// 12-point Arial. Style flags are ORed, so Bold and Underline both true give Bold |
		/// Underline.
		/// </summary>
		private Font GetFont(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Id"))
			{
				string id = properties.GetValue(category + "Id", null);
				return _linkedFonts[id];
			}

			string source = properties.GetValue(category + "Source", null);
			string name = properties.GetValue(category + "Name", "Arial");
			float size = properties.GetValue(category + "Size", 12.0f);
			FontStyle style = FontStyle.Regular;
			if (properties.GetValue(category + "Bold", false)) style |= FontStyle.Bold;
			if (properties.GetValue(category + "Italic", false)) style |= FontStyle.Italic;
			if (properties.GetValue(category + "Strikeout", false)) style |= FontStyle.Strikeout;
			if (properties.GetValue(category + "DoubleStrikeout", false)) style |= FontStyle.DoubleStrikeout;
			if (properties.GetValue(category + "Underline", false)) style |= FontStyle.Underline;
			if (properties.GetValue(category + "DoubleUnderline", false)) style |= FontStyle.DoubleUnderline;
			// The returned font may be a cached instance already handed to earlier callers. The
			// Embed, Subset, EnableCIDFontRendering and Sealed settings below are applied to that
			// shared instance.
			Font font = GetFont(name, size, style, source);
			if (properties.ContainsKey(category + "Embed")) font.Preferences.Embed = properties.GetValue(category + "Embed", false);
			if (properties.ContainsKey(category + "Subset")) font.Preferences.Subset = properties.GetValue(category + "Subset", false);
			if (properties.ContainsKey(category + "EnableCIDFontRendering")) font.Preferences.EnableCIDFontRendering = properties.GetValue(category + "EnableCIDFontRendering", false);
			bool seal = properties.GetValue(category + "Sealed", false);
			if (seal) font.Seal();
			return font;
		}

		/// <summary>
		/// The cache key holds only name, size and style, so a later request that differs only by
		/// source gets the first font loaded. Sources are resolved in order: a '#' id from
		/// _resources, a "Loader:" prefix with its 7 characters stripped for FontLoader, the
		/// PathResolver, and finally the raw path. The loader branch ignores name, size and style.
		/// </summary>
		private Font GetFont(string name, float size, FontStyle style, string source)
		{
			FontHashKey key = new FontHashKey(name, size, style);
			if (_fonts.ContainsKey(key)) return _fonts[key];
			Font font;
			if (source != null)
			{
				if (source[0] == '#')
					font = new Font(name, size, style, _resources[source.Substring(1)]);
				else if (_report.FontLoader != null && source.StartsWith("Loader:"))
					font = _report.FontLoader.Load(source.Substring(7));
				else if (_report.PathResolver != null)
					font = new Font(name, size, style, _report.PathResolver.Resolve(source));
				else
					font = new Font(name, size, style, source);
			}
			else
				font = new Font(name, size, style);

			_fonts.Add(key, font);
			return font;
		}

		/// <summary>
		/// Either side alone is enough to build margins; the other side defaults to 0.
		/// </summary>
		private static HorizontalMargins GetHorizontalMargins(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right"))
			{
				float left = properties.GetValue(category + "Left", 0.0f);
				float right = properties.GetValue(category + "Right", 0.0f);
				return new HorizontalMargins(left, right);
			}
			return null;
		}

		/// <summary>
		/// Sources are resolved in the same order as fonts: '#' resource, "Loader:" prefix,
		/// PathResolver, then the raw path. Converter and compressor are written onto the image's
		/// preferences even when a loader produced it, and the result is cached under all three
		/// values.
		/// </summary>
		private Image GetImage(string source, ImageConverter converter, ImageCompressor compressor)
		{
			Image.HashKey key = new Image.HashKey(source, converter, compressor);
			if (_images.ContainsKey(key)) return _images[key];
			Image image;
			if (source[0] == '#')
				image = new Image(new MemoryStream(_resources[source.Substring(1)]));
			else if (_report.ImageLoader != null && source.StartsWith("Loader:"))
				image = _report.ImageLoader.Load(source.Substring(7));
			else if (_report.PathResolver != null)
				image = new Image(_report.PathResolver.Resolve(source));
			else
				image = new Image(source);
			image.Preferences.Converter = converter;
			image.Preferences.Compressor = compressor;

			_images.Add(key, image);
			return image;
		}

		/// <summary>
		/// Any one of the four sides triggers creation; the others default to 0.
		/// </summary>
		private static Indents GetIndents(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
			{
				float left = properties.GetValue(category + "Left", 0.0f);
				float right = properties.GetValue(category + "Right", 0.0f);
				float top = properties.GetValue(category + "Top", 0.0f);
				float bottom = properties.GetValue(category + "Bottom", 0.0f);
				return new Indents(left, right, top, bottom);
			}
			return null;
		}

		/// <summary>
		/// Any of the seven keys triggers creation. Style is looked up by id through GetStyle, so a
		/// missing or unknown id gives Text.Text.DefaultStyle. Each remaining property falls back
		/// to the value the Bullets constructor set, so absent keys leave those values unchanged.
		/// </summary>
		private Bullets GetListBullets(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Type") || properties.ContainsKey(category + "Style") || properties.ContainsKey(category + "Template") || properties.ContainsKey(category + "Glyph") || properties.ContainsKey(category + "Indent") || properties.ContainsKey(category + "OffsetX") || properties.ContainsKey(category + "OffsetY"))
			{
				BulletType type = (BulletType)Enum.Parse(typeof(BulletType), properties.GetValue(category + "Type", "BlackCircle"), false);
				Text.Style style = GetStyle(properties.GetValue(category + "Style", null));

				Bullets bullets = new Bullets(type, style);
				bullets.Template = properties.GetValue(category + "Template", bullets.Template);
				bullets.Glyph = properties.GetValue(category + "Glyph", bullets.Glyph);
				bullets.Indent = properties.GetValue(category + "Indent", bullets.Indent);
				bullets.OffsetX = properties.GetValue(category + "OffsetX", bullets.OffsetX);
				bullets.OffsetY = properties.GetValue(category + "OffsetY", bullets.OffsetY);
				return bullets;
			}
			return null;
		}

		/// <summary>
		/// Always returns a matrix. Missing entries default to the identity (M11 = M22 = 1, all
		/// others 0), so a category with no keys gives no transform effect.
		/// </summary>
		private static Matrix GetMatrix(string category, PropertyCollection properties)
		{
			category += ".";

			float m11 = properties.GetValue(category + "M11", 1.0f);
			float m12 = properties.GetValue(category + "M12", 0.0f);
			float m21 = properties.GetValue(category + "M21", 0.0f);
			float m22 = properties.GetValue(category + "M22", 1.0f);
			float offsetX = properties.GetValue(category + "OffsetX", 0.0f);
			float offsetY = properties.GetValue(category + "OffsetY", 0.0f);
			return new Matrix(m11, m12, m21, m22, offsetX, offsetY);
		}

		/// <summary>
		/// Cached by source text alone, and resolved in the same order as fonts and images, with
		/// MetafileLoader handling the "Loader:" prefix.
		/// </summary>
		private Metafile GetMetafile(string source)
		{
			if (_metafiles.ContainsKey(source)) return _metafiles[source];
			Metafile metafile;
			if (source[0] == '#')
				metafile = new Metafile(new MemoryStream(_resources[source.Substring(1)]));
			else if (_report.MetafileLoader != null && source.StartsWith("Loader:"))
				metafile = _report.MetafileLoader.Load(source.Substring(7));
			else if (_report.PathResolver != null)
				metafile = new Metafile(_report.PathResolver.Resolve(source));
			else
				metafile = new Metafile(source);

			_metafiles.Add(source, metafile);
			return metafile;
		}

		/// <summary>
		/// Any one side triggers creation; missing sides default to 0.
		/// </summary>
		private static Paddings GetPaddings(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
			{
				float left = properties.GetValue(category + "Left", 0.0f);
				float right = properties.GetValue(category + "Right", 0.0f);
				float top = properties.GetValue(category + "Top", 0.0f);
				float bottom = properties.GetValue(category + "Bottom", 0.0f);
				return new Paddings(left, right, top, bottom);
			}
			return null;
		}

		/// <summary>
		/// The defaults differ from GetContentAlignment: a missing axis becomes Right or Bottom
		/// rather than Left or Top.
		/// </summary>
		private static PageNumberAlignment GetPageNumberAlignment(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Horizontal") || properties.ContainsKey(category + "Vertical"))
			{
				Alignment horizontal = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Horizontal", "Right"), false);
				Alignment vertical = (Alignment)Enum.Parse(typeof(Alignment), properties.GetValue(category + "Vertical", "Bottom"), false);
				return new PageNumberAlignment(horizontal, vertical);
			}
			return null;
		}

		/// <summary>
		/// A missing dimension comes from PageSizes.Letter. For example, a Width alone gives that
		/// width with Letter's height.
		/// </summary>
		private static PageSize GetPageSize(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Width") || properties.ContainsKey(category + "Height"))
			{
				float width = properties.GetValue(category + "Width", PageSizes.Letter.Width);
				float height = properties.GetValue(category + "Height", PageSizes.Letter.Height);
				return new PageSize(width, height);
			}
			return null;
		}

		/// <summary>
		/// Id wins, and a missing id throws KeyNotFoundException. Otherwise any of the six keys
		/// builds a pen, with defaults of black, width 1, Solid, Flat cap, Miter join and miter
		/// limit 10. Style, cap and join names are parsed case-sensitively.
		/// </summary>
		private Pen GetPen(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Id"))
			{
				string id = properties.GetValue(category + "Id", null);
				return _linkedPens[id];
			}

			if (properties.ContainsKey(category + "Color") || properties.ContainsKey(category + "Width") || properties.ContainsKey(category + "Style") || properties.ContainsKey(category + "Cap") || properties.ContainsKey(category + "Join") || properties.ContainsKey(category + "MiterLimit"))
			{
				Color color = properties.GetValue(category + "Color", Colors.Black);
				float width = properties.GetValue(category + "Width", 1.0f);
				DashStyle style = (DashStyle)Enum.Parse(typeof(DashStyle), properties.GetValue(category + "Style", "Solid"), false);
				LineCap cap = (LineCap)Enum.Parse(typeof(LineCap), properties.GetValue(category + "Cap", "Flat"), false);
				LineJoin join = (LineJoin)Enum.Parse(typeof(LineJoin), properties.GetValue(category + "Join", "Miter"), false);
				float miterLimit = properties.GetValue(category + "MiterLimit", 10.0f);
				Pen pen = GetPen(color, width, style, cap, join, miterLimit);
				bool seal = properties.GetValue(category + "Sealed", false);
				// The pen comes from the shared cache, so Seal acts on the instance every other
				// user of this definition also holds.
				if (seal) pen.Seal();
				return pen;
			}
			return null;
		}

		/// <summary>
		/// All six values form the key, so pens that differ in any one of them are kept separate.
		/// </summary>
		private Pen GetPen(Color color, float width, DashStyle style, LineCap cap, LineJoin join, float miterLimit)
		{
			Pen.HashKey key = new Pen.HashKey(color, width, style, cap, join, miterLimit);
			if (_pens.ContainsKey(key)) return _pens[key];
			Pen pen = new Pen(color, width, style, cap, join, miterLimit);
			_pens.Add(key, pen);
			return pen;
		}

		/// <summary>
		/// Always returns a point; missing coordinates are 0, so an absent category yields (0,0).
		/// </summary>
		private static Point GetPoint(string category, PropertyCollection properties)
		{
			category += ".";

			float x = properties.GetValue(category + "X", 0.0f);
			float y = properties.GetValue(category + "Y", 0.0f);
			return new Point(x, y);
		}

		/// <summary>
		/// Always returns a rectangle; with no keys it is empty at the origin.
		/// </summary>
		private static Rectangle GetRectangle(string category, PropertyCollection properties)
		{
			category += ".";

			float x = properties.GetValue(category + "X", 0.0f);
			float y = properties.GetValue(category + "Y", 0.0f);
			float width = properties.GetValue(category + "Width", 0.0f);
			float height = properties.GetValue(category + "Height", 0.0f);
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Any one side triggers creation; missing sides default to 0.
		/// </summary>
		private static Margins GetMargins(string category, PropertyCollection properties)
		{
			category += ".";

			if (properties.ContainsKey(category + "Left") || properties.ContainsKey(category + "Right") || properties.ContainsKey(category + "Top") || properties.ContainsKey(category + "Bottom"))
			{
				float left = properties.GetValue(category + "Left", 0.0f);
				float right = properties.GetValue(category + "Right", 0.0f);
				float top = properties.GetValue(category + "Top", 0.0f);
				float bottom = properties.GetValue(category + "Bottom", 0.0f);
				return new Margins(left, right, top, bottom);
			}
			return null;
		}

		/// <summary>
		/// A null id and an unknown id both give the shared Text.Text.DefaultStyle rather than
		/// null.
		/// </summary>
		private Text.Style GetStyle(string id)
		{
			if (id != null && _styles.ContainsKey(id)) return _styles[id];
			else return Text.Text.DefaultStyle;
		}
	}
}
