/*
 * Turns a small subset of HTML markup into runs added to a Text object, and also defines three
 * small data classes for hyperlinks, paragraph indents and line numbering. HTMLReader.Read walks
 * the elements that an HTML Reader yields from the content string. It tracks a current font name,
 * size, style flags, color and link, starting from the Text's resolved style. Recognized start
 * tags change that state and end tags undo it, with font tags saving the previous name, size and
 * color on a stack. Brushes, fonts and styles are cached per reader instance, so equal
 * combinations reuse the same objects across Read calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.HTML;
using Infragistics.Documents.Reports.Utils;

namespace Infragistics.Documents.Reports.Report.Text
{
	using Image = Infragistics.Documents.Reports.Graphics.Image;
	using Element = Infragistics.Documents.Reports.HTML.Element;
	using ElementType = Infragistics.Documents.Reports.HTML.ElementType;
	using Colors = Infragistics.Documents.Reports.Graphics.Colors;
	using Reader = Infragistics.Documents.Reports.HTML.Reader;
	internal class HTMLReader
	{
		/// <summary>
		/// Maps lowercase tag names to the numeric codes that Read switches on; any tag not listed
		/// here is skipped entirely.
		/// </summary>
		private static Dictionary<string, short> _symbols;
		/// <summary>
		/// Point sizes indexed by a normalized HTML font size from 0 to 7; for example, index 3
		/// gives 12 points.
		/// </summary>
		private static int[] _fontSizes;
		private Dictionary<Color, Brush> _brushHash;
		private Dictionary<FontHashKey, Font> _fontHash;
		private Dictionary<ShortStyleHashKey, Style> _styleHash;
		/// <summary>
		/// Relative sizes are applied to this value when normalizing, so "+2" gives 5, which maps
		/// to _fontSizes[5] = 18 points.
		/// </summary>
		private int _baseFontSize;

		static HTMLReader()
		{
			_fontSizes = new int[] {6, 8, 10, 12, 14, 18, 24, 36};

			_symbols = new Dictionary<string, short>(10);
			_symbols.Add("b", 1);
			_symbols.Add("i", 2);
			_symbols.Add("u", 3);
			_symbols.Add("font", 4);
			_symbols.Add("a", 5);
			_symbols.Add("br", 6);
			_symbols.Add("p", 7);
			_symbols.Add("img", 8);
		}

		public HTMLReader()
		{
			_brushHash = new Dictionary<Color, Brush>(25);
			_fontHash = new Dictionary<FontHashKey, Font>(25);
			_styleHash = new Dictionary<ShortStyleHashKey, Style>(25);

			_baseFontSize = 3;
		}

		/// <summary>
		/// With normalize true, the size attribute is read as an HTML size step mapped through
		/// _fontSizes. With normalize false, it is read as points: relative values are added to or
		/// subtracted from the current size.
		/// </summary>
		public void Read(Text text, string content, bool normalize)
		{
			Font style = text.StyleResolved.Font;
			Brush brush = text.StyleResolved.Brush;
			
			string name = style.Name;
			float size = style.Size;
			FontStyle fontStyle = style.Style;
			Color color = Colors.Black;
			// Only a color is tracked, so a brush that is not solid falls back to black.
			if (brush.Type == BrushType.Solid) color = ((SolidColorBrush)brush).Color;

			Style current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), GetBrush(color));
			Hyperlink currentLink = null;

			Stack<FontState> stack = new Stack<FontState>();

			StringReader stringReader = new StringReader(content);
			Reader reader = new Reader(stringReader);

			// Stays true at the start and after a whitespace, br or p, so leading whitespace is
			// dropped and runs of whitespace collapse into one space; for example, "a   b" yields
			// "a b".
			bool doLocateBreak = true;

			for (;;)
			{
				Element e = reader.Next();
				if (e == null) break;

				switch (e.Type)
				{
					case ElementType.Content:
						string s = ((Content)e).Text;
						if (string.IsNullOrEmpty(s))
						{
							// Empty content is skipped without clearing doLocateBreak.
							continue;
						}
						text.AddContent(s, current, currentLink);
						doLocateBreak = false;
						break;

					case ElementType.WhiteSpace:
						if (doLocateBreak) continue;
						text.AddContent(' ', current, currentLink);
						doLocateBreak = true;
						break;

					case ElementType.StartTag:
						StartTag startTag = (StartTag)e;
						string tagName = startTag.Name.ToLower();

						if (!_symbols.ContainsKey(tagName)) continue;
						int symbol = _symbols[tagName];

						switch (symbol)
						{
							case 1:
								// The style flags are not counted, so in "<b><b>x</b>y</b>" the
								// text y is not bold, because the first end tag clears the flag.
								fontStyle |= FontStyle.Bold;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 2:
								fontStyle |= FontStyle.Italic;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 3:
								fontStyle |= FontStyle.Underline;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 4:
								// The state is saved before any attribute is read, so the matching
								// end tag restores exactly this name, size and color.
								stack.Push(new FontState(name, size, color));
								name = startTag.GetAttribute("face", name);
								name = startTag.GetAttribute("name", name);
								// If both face and name are given, name wins; an empty face, or
								// Symbol or System, is replaced with Arial.
								if (string.IsNullOrEmpty(name) || name == "Symbol" || name == "System") name = "Arial";

								try
								{
									// Any parse failure here, including an empty attribute that
									// makes sizeAttr[0] throw, lands in the catch and leaves size
									// at its earlier value. The face and color are still applied.
									string sizeAttr = startTag.GetAttribute("size", null);
									if (sizeAttr != null)
									{
										switch (sizeAttr[0])
										{
											case '+':
												if (sizeAttr.Length > 1)
												{
													sizeAttr = sizeAttr.Substring(1, sizeAttr.Length - 1);
													if (normalize) size = _baseFontSize + (int)Convert.ToDouble(sizeAttr, Converter.NumberFormatInfo);
													else size += (float)Convert.ToDouble(sizeAttr, Converter.NumberFormatInfo);
												}
												break;

											case '-':
												if (sizeAttr.Length > 1)
												{
													sizeAttr = sizeAttr.Substring(1, sizeAttr.Length - 1);
													if (normalize) size = _baseFontSize - (int)Convert.ToDouble(sizeAttr, Converter.NumberFormatInfo);
													else size -= (float)Convert.ToDouble(sizeAttr, Converter.NumberFormatInfo);
												}
												break;

											default:
												size = (float)Convert.ToDouble(sizeAttr, Converter.NumberFormatInfo);
												break;
										}

										// Fractions are truncated and values are clamped first;
										// for example, size "9" becomes 7 and then 36 points, and
										// "-5" from base 3 becomes 0 and then 6 points.
										if (normalize)
										{
											if (size < 0) size = 0;
											if (size > 7) size = 7;
											size = _fontSizes[(int)size];
										}
										else if (size <= 0) size = 12;
									}
								}
								catch
								{
								}

								// The brush is rebuilt from the color even if only the face or
								// size changed.
								color = startTag.GetAttribute("color", color);
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), GetBrush(color));
								break;
							
							case 5:
								string href = startTag.GetAttribute("href", null);
								// An anchor without href is ignored, and any link that is already
								// open stays in effect.
								if (href == null)
								{
									continue;
								}
								// The link applies to all content until the next </a>; a nested
								// <a> replaces it, and the first </a> clears it.
								currentLink = new Hyperlink(href);
								break;
							case 6:
								// The end-tag switch has no case for br or p, so their closing
								// tags have no effect.
								text.AddContent("\n", current, currentLink);
								doLocateBreak = true;
								break;
							case 7:
								text.AddContent("\n", current, currentLink);
								doLocateBreak = true;
								break;
							case 8: {
								// If loading or measuring the image throws, the image is dropped
								// and reading continues.
								try {
									// http://www.w3.org/TR/REC-html40/struct/images.html
									string src = startTag.GetAttribute("src", null);
									if (src != null) {
										Image image = null;

										// When the report has a PathResolver, src is passed
										// through it before the image is loaded.
										if (text.Report.PathResolver is not null)
											image = new Image(text.Report.PathResolver.Resolve(src));
										else
											image = new Image(src);

										// Missing width or height attributes fall back to the
										// image's own Width and Height, and either value goes
										// through PixelsToPoints.
										float width  = Converter.PixelsToPoints(startTag.GetAttribute("width", image.Width));
										float height = Converter.PixelsToPoints(startTag.GetAttribute("height", image.Height));

										ImageAlignment align = ImageAlignment.Bottom;
										// The comparison is case-sensitive, and any unrecognized
										// value keeps Bottom.
										string imgAlign = startTag.GetAttribute("align", "bottom");
										if (imgAlign == "top") align = ImageAlignment.Top;
										if (imgAlign == "middle") align = ImageAlignment.Middle;
										if (imgAlign == "bottom") align = ImageAlignment.Bottom;
										if (imgAlign == "left") align = ImageAlignment.Left;
										if (imgAlign == "right") align = ImageAlignment.Right;

										// Images whose GetPhotoFactor is below 25 are switched to
										// Flate compression.
										if (image.GetPhotoFactor() < 25.0f) {
											image.Preferences.Compressor = ImageCompressors.Flate;
										}

										text.AddContent(image, new Size(width, height), align, currentLink);
									}
									// Cleared even when src is absent, so whitespace after an img
									// tag becomes a space.
									doLocateBreak = false;
								} catch {}
								break;
							}
						}
						break;
					
					
					case Infragistics.Documents.Reports.HTML.ElementType.EndTag:
					{
						EndTag endTag = (Infragistics.Documents.Reports.HTML.EndTag)e;
						string tagName2 = endTag.Name.ToLower();

						if (!_symbols.ContainsKey(tagName2)) continue;
						int symbol2 = _symbols[tagName2];

						switch (symbol2)
						{
							case 1:
								fontStyle &= ~FontStyle.Bold;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 2:
								fontStyle &= ~FontStyle.Italic;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 3:
								fontStyle &= ~FontStyle.Underline;
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), current.Brush);
								break;

							case 4:
								// A </font> with no matching open font tag is ignored.
								if (stack.Count <= 0) continue;
								FontState fontState = stack.Pop();
								name = fontState.Name;
								size = fontState.Size;
								color = fontState.Color;
								// The current bold, italic and underline flags are kept, because
								// the stack only stores name, size and color.
								current = GetStyle(GetFont(name, size, fontStyle, style.Preferences), GetBrush(color));
								break;

							case 5:
								currentLink = null;
								break;
						}
						break;
					}
				}
			}

			// Closes the reader once Next returns null, which ends the loop.
			stringReader.Close();
		}

		/// <summary>
		/// Returns one shared SolidColorBrush per color, creating and caching it on first request.
		/// </summary>
		private Brush GetBrush(Color color)
		{
			if (_brushHash.ContainsKey(color))
				return _brushHash[color];

			SolidColorBrush brush = new SolidColorBrush(color);
			_brushHash.Add(color, brush);

			return brush;
		}

		/// <summary>
		/// Caches fonts by name, size and style; it never sets preferences.
		/// </summary>
		private Font GetFont(string name, float size, FontStyle style)
		{
			FontHashKey key = new FontHashKey(name, size, style);
			if (_fontHash.ContainsKey(key))
				return _fontHash[key];

			Font font = new Font(name, size, style);
			_fontHash.Add(key, font);

			return font;
		}

		/// <summary>
		/// Preferences are set only when the font is first created. Because the key ignores
		/// preferences, a later call with different preferences returns the font built with the
		/// earlier ones.
		/// </summary>
		private Font GetFont(string name, float size, FontStyle style, FontPreferences fontPreferences)
		{
			FontHashKey key = new FontHashKey(name, size, style);
			if (_fontHash.ContainsKey(key))
				return _fontHash[key];

			Font font = new Font(name, size, style);
			if (fontPreferences != null)
				font.Preferences = fontPreferences;

			_fontHash.Add(key, font);

			return font;
		}

		/// <summary>
		/// Caches one Style per font and brush pair, so repeated runs share Style objects.
		/// </summary>
		private Style GetStyle(Font font, Brush brush)
		{
			ShortStyleHashKey key = new ShortStyleHashKey(font, brush);
			if (_styleHash.ContainsKey(key))
				return _styleHash[key];

			Style style = new Style(font, brush);
			_styleHash.Add(key, style);

			return style;
		}
	}

	/// <summary>
	/// Holds a link target that can never be null: both the constructor and the setter throw
	/// ArgumentNullException for null.
	/// </summary>
	public class Hyperlink
	{
		private string _reference;

		/// <summary>
		/// Inicjalizuje nowy obiekt <see cref="Hyperlink"/> uzywajac podanego
		/// adresu docelowego linka.
		/// </summary>
		/// <param name="reference">
		/// Addres docelowy linka.
		/// </param>
		public Hyperlink(string reference)
		{
			if (reference == null) throw new ArgumentNullException("reference");
			_reference = reference;
		}

		/// <summary>
		/// Pobiera lub ustawia adres linka.
		/// </summary>
		public string Reference
		{
			get {return _reference;}
			set 
			{ 
				if (value == null) throw new ArgumentNullException();
				_reference = value;
			}
		}
	}

	/// <summary>
	/// Obiekt definiujacy wciecia tekstu w paragrafie.
	/// </summary>
	public class Indents
	{
		/// <summary>
		/// With the parameterless constructor, all three indents stay at zero.
		/// </summary>
		private float _first;
		private float _left;
		private float _right;

		/// <summary>
		/// Inicjalizuje nowy obiekt <see cref="Indents"/>.
		/// </summary>
		public Indents()
		{
		}

		/// <summary>
		/// Inicjalizuje nowy obiekt <see cref="Indents"/> ustawiajac
		/// wszystkim wciecim podana wartosc.
		/// </summary>
		/// <param name="value">
		/// Wartosc dla wszystkich wciec.
		/// </param>
		public Indents(float value)
		{
			_first = value;
			_left = value;
			_right = value;
		}

		/// <summary>
		/// Inicjalizuje nowy obiekt <see cref="Indents"/> ustawiajac podane
		/// wartosci mu.
		/// </summary>
		/// <param name="first">
		/// Wciecie pierwszej linii paragrafu.
		/// </param>
		/// <param name="left">
		/// Wciecie z lewej strony pionowo linii zastosowane dla calego paragrafu.
		/// </param>
		/// <param name="right">
		/// Wciecie z prawwej strony pionowo linii zastosowane dla calego paragrafu.
		/// </param>
		public Indents(float first, float left, float right)
		{
			_first = first;
			_left = left;
			_right = right;
		}

		/// <summary>
		/// Pobiera lub ustawia wciecie pierwszej linii paragrafu.
		/// </summary>
		public float First
		{
			get {return _first;}
			set {_first = value;}
		}

		/// <summary>
		/// Pobiera lub ustawia wciecie z lewej strony pionowo linii zastosowane
		/// dla calego paragrafu.
		/// </summary>
		public float Left
		{
			get {return _left;}
			set {_left = value;}
		}

		/// <summary>
		/// Pobiera lub ustawia wciecie z prawwej strony pionowo linii zastosowane
		/// dla calego paragrafu.
		/// </summary>
		public float Right
		{
			get {return _right;}
			set {_right = value;}
		}
	}

	/// <summary>
	/// Starts numbering at 1 with Text.DefaultStyle, and both offsets are zero by default. The
	/// Style setter rejects null.
	/// </summary>
	public class TextLineNumbering
	{
		private Style _style;
		private int _first;
		private float _offsetX;
		private float _offsetY;

		public TextLineNumbering()
		{
			_style = Text.DefaultStyle;
			_first = 1;
		}

		public int First
		{
			get {return _first;}
			set {_first = value;}
		}

		public float OffsetX
		{
			get {return _offsetX;}
			set {_offsetX = value;}
		}

		public float OffsetY
		{
			get {return _offsetY;}
			set {_offsetY = value;}
		}

		public Style Style
		{
			get {return _style;}
			set 
			{
				if (value == null) throw new ArgumentNullException();
				_style = value;
			}
		}
	}
}
