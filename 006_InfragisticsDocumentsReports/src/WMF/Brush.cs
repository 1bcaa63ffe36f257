using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.WMF
{
	/// <summary>
	/// A metafile brush (LOGBRUSH16 of META_CREATEBRUSHINDIRECT, or the bitmap of
	/// META_DIBCREATEPATTERNBRUSH); a new brush is solid white, as the device context starts.
	/// </summary>
	internal class Brush : Object
	{
		private short _style;
		private Color _color;
		private short _hatch;
		private Image _pattern;

		public Brush()
		{
			_style = Defs.BrushStyle.Solid;
			_color = Colors.White;
		}

		public override ObjectType Type
		{
			get { return ObjectType.Brush; }
		}

		public override void Load(Reader reader)
		{
			_style = reader.ReadShort();
			if (_style == Defs.BrushStyle.DIBPattern || _style == Defs.BrushStyle.DIBPatternPt || _style == Defs.BrushStyle.Pattern)
			{
				reader.ReadShort(); // color usage
				_pattern = new Image();
				_pattern.Load(reader);
				return;
			}
			_color = reader.ReadRGBColor();
			_hatch = reader.ReadShort();
		}

		/// <summary>
		/// The report brush for the current state, or null for BS_NULL.
		/// </summary>
		public Infragistics.Documents.Reports.Graphics.Brush GetBrush(State state)
		{
			switch (_style)
			{
				case Defs.BrushStyle.Null:
					return null;
				case Defs.BrushStyle.Hatched:
					HatchStyle style = HatchStyle.Horizontal;
					switch (_hatch)
					{
						case Defs.HatchStyle.Vertical: style = HatchStyle.Vertical; break;
						case Defs.HatchStyle.ForwardDiagonal: style = HatchStyle.ForwardDiagonal; break;
						case Defs.HatchStyle.BackwardDiagonal: style = HatchStyle.BackwardDiagonal; break;
						case Defs.HatchStyle.Cross: style = HatchStyle.Cross; break;
						case Defs.HatchStyle.DiagonalCross: style = HatchStyle.DiagonalCross; break;
					}
					return new HatchBrush(style, _color, state.BackColor);
				case Defs.BrushStyle.Pattern:
				case Defs.BrushStyle.DIBPattern:
				case Defs.BrushStyle.DIBPatternPt:
					return new TextureBrush(_pattern.GetImage());
			}
			return new SolidColorBrush(_color);
		}
	}
}
