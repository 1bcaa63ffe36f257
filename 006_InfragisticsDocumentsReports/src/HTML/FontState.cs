/*
 * Mutable font settings of name, size and color, defaulting to Arial, 12 and black. Both the
 * constructor and the setters keep size above zero and color non-null, while the name may be null.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.HTML
{
	public class FontState
	{
		private string _name;
		private float _size;
		private Color _color;

		public FontState()
			: this("Arial", 12.0f, Graphics.Colors.Black)
		{
		}

		public FontState(string name, float size, Color color)
		{
			// Zero and negative sizes throw; the message shows the allowed range, open at zero.
			if (size <= 0)
				throw new ArgumentOutOfRangeException("size", "(0.0, ...]");

			if (color == null)
				throw new ArgumentNullException("color");

			_name = name;
			_size = size;
			_color = color;
		}

		public Color Color
		{
			get { return _color; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_color = value;
			}
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public float Size
		{
			get { return _size; }
			set
			{
				if (value <= 0)
					throw new ArgumentOutOfRangeException(null, "(0.0, ...]");

				_size = value;
			}
		}
	}
}
