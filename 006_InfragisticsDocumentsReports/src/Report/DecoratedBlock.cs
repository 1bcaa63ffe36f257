/*
 * Holds the sizing and decoration settings of a block: width and height rules, paddings,
 * background and borders. Width starts as the MaxWidth singleton and height as AutoHeight, and
 * both setters reject null. Background, paddings and borders are created on first read. MaxHeight,
 * MaxWidth and AutoHeight are single shared instances that report only their kind through Type.
 */
using System;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Defines behavior of block element with background, paddings, and borders.
	/// </summary>
	internal abstract class DecoratedBlock : Block
	{
		protected Width _width;
		protected Height _height;

		protected Paddings _paddings;

		protected Background _background;

		#region Constructor

		public DecoratedBlock(Report report)
			: base(report)
		{
			_width = MaxWidth.Instance;
			_height = AutoHeight.Instance;
		}

		#endregion

		#region Fields

		private Borders _borders;

		/// <summary>
		/// One static instance serves all blocks. BordersResolved hands it out when no borders were
		/// set, so reading does not allocate per block, and a change to it would show in each such
		/// block.
		/// </summary>
		private static Borders DefaultBorders = new Borders();

		#endregion

		#region Properties

		public Background Background
		{
			get
			{
				if (_background == null)
				{
					_background = new Background();
				}
				return _background;
			}
			// The setter accepts null, and the next read then creates a fresh Background.
			set
			{
				_background = value;
			}
		}

		public Borders Borders
		{
			get
			{
				if (_borders == null)
				{
					_borders = new Borders();
				}
				return _borders;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_borders = value;
			}
		}

		/// <summary>
		/// Unlike Borders, this read leaves _borders null and falls back to the shared default.
		/// </summary>
		protected Borders BordersResolved
		{
			get
			{
				if (_borders == null)
				{
					return DefaultBorders;
				}
				return _borders;
			}
		}

		public Height Height
		{
			get
			{
				return _height;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_height = value;
			}
		}

		public Paddings Paddings
		{
			get
			{
				if (_paddings == null)
				{
					_paddings = new Paddings();
				}
				return _paddings;
			}
			// As with Background, null may be assigned and is replaced by new Paddings on the next
			// read.
			set
			{
				_paddings = value;
			}
		}

		public Width Width
		{
			get
			{
				return _width;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException();

				_width = value;
			}
		}

		#endregion
	}
	/// <summary>
	/// Defines a public class to maximize height.
	/// </summary>
	public sealed class MaxHeight : Height
	{
		#region Instance

		/// <summary>
		/// Created once in the static constructor; the private constructor keeps this the only
		/// instance.
		/// </summary>
		private static readonly MaxHeight instance;

		static MaxHeight()
		{
			instance = new MaxHeight();
		}

		private MaxHeight()
		{ }

		public static MaxHeight Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion

		internal override HeightType Type
		{
			get
			{
				return HeightType.Max;
			}
		}
	}
	/// <summary>
	/// Defines a public class to maximize width.
	/// </summary>
	public sealed class MaxWidth : Width
	{
		#region Instance

		private static readonly MaxWidth instance;

		static MaxWidth()
		{
			instance = new MaxWidth();
		}

		private MaxWidth()
		{ }

		public static MaxWidth Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion

		internal override WidthType Type
		{
			get
			{
				return WidthType.Max;
			}
		}
	}
	/// <summary>
	/// Defines a public class to set automatic height.
	/// </summary>
	public sealed class AutoHeight : Height
	{
		#region Instance

		private static readonly AutoHeight instance;

		static AutoHeight()
		{
			instance = new AutoHeight();
		}

		private AutoHeight()
		{ }

		public static AutoHeight Instance
		{
			get
			{
				return instance;
			}
		}

		#endregion

		internal override HeightType Type
		{
			get
			{
				return HeightType.Auto;
			}
		}
	}
}
