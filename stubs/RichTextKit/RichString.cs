// Stand-in for Topten.RichTextKit (not served): a run of styled text measured with SkiaSharp,
// wrapped at word boundaries when MaxWidth is set.
using System;
using System.Collections.Generic;
using System.Text;
using SkiaSharp;

namespace Topten.RichTextKit
{
	public class RichString
	{
		private readonly StringBuilder _text = new StringBuilder();
		private string _fontFamily = "Calibri";
		private float _fontSize = 16;
		private bool _italic;
		private bool _bold;
		private UnderlineStyle _underline;
		private float? _maxWidth;
		private bool _measured;
		private float _measuredWidth;
		private float _measuredHeight;

		public RichString FontFamily(string fontFamily)
		{
			_fontFamily = fontFamily;
			_measured = false;
			return this;
		}

		public RichString FontSize(float fontSize)
		{
			_fontSize = fontSize;
			_measured = false;
			return this;
		}

		public RichString FontItalic(bool italic)
		{
			_italic = italic;
			_measured = false;
			return this;
		}

		public RichString Bold(bool bold)
		{
			_bold = bold;
			_measured = false;
			return this;
		}

		public RichString Underline(UnderlineStyle underline)
		{
			_underline = underline;
			return this;
		}

		public RichString Add(string text)
		{
			_text.Append(text);
			_measured = false;
			return this;
		}

		// The width lines are wrapped at; null leaves lines unwrapped.
		public float? MaxWidth
		{
			get { return _maxWidth; }
			set
			{
				_maxWidth = value;
				_measured = false;
			}
		}

		public float MeasuredWidth
		{
			get
			{
				this.Measure();
				return _measuredWidth;
			}
		}

		public float MeasuredHeight
		{
			get
			{
				this.Measure();
				return _measuredHeight;
			}
		}

		private void Measure()
		{
			if (_measured)
				return;

			// One style is applied to all of the text, using the last values set, whereas
			// RichTextKit styles each run by the settings in force when it was added.
			SKFontStyle style = new SKFontStyle(_bold ? SKFontStyleWeight.Bold : SKFontStyleWeight.Normal, SKFontStyleWidth.Normal, _italic ? SKFontStyleSlant.Italic : SKFontStyleSlant.Upright);
			using (SKTypeface typeface = SKTypeface.FromFamilyName(_fontFamily, style) ?? SKTypeface.Default)
			using (SKFont font = new SKFont(typeface, _fontSize))
			{
				SKFontMetrics metrics = font.Metrics;
				float lineHeight = metrics.Descent - metrics.Ascent + metrics.Leading;

				List<string> lines = new List<string>();
				foreach (string paragraph in _text.ToString().Replace("\r\n", "\n").Split('\n'))
					lines.AddRange(this.Wrap(paragraph, font));

				float width = 0;
				foreach (string line in lines)
					width = Math.Max(width, font.MeasureText(line));

				_measuredWidth = width;
				_measuredHeight = lines.Count * lineHeight;
				_measured = true;
			}
		}

		// The lines of a paragraph: words are moved to a new line once MaxWidth is passed.
		private IEnumerable<string> Wrap(string paragraph, SKFont font)
		{
			// Lines break only at spaces, where RichTextKit follows the Unicode line-breaking
			// rules.
			if (!_maxWidth.HasValue || font.MeasureText(paragraph) <= _maxWidth.Value)
			{
				yield return paragraph;
				yield break;
			}

			StringBuilder line = new StringBuilder();
			foreach (string word in paragraph.Split(' '))
			{
				string candidate = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && font.MeasureText(candidate) > _maxWidth.Value)
				{
					yield return line.ToString();
					line.Clear();
					line.Append(word);
				}
				else
				{
					line.Clear();
					line.Append(candidate);
				}
			}
			yield return line.ToString();
		}
	}
}
