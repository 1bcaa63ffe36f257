using System;

using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// Specifies the background of a <see cref="AbstractDisplayBlock&lt;T&gt;"/>.
	/// </summary>
	public class Background
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Background"/> class.
		/// </summary>
		public Background()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Background"/> class with the specified <paramref name="color"/>.
		/// </summary>
		/// <param name="color">The fill color of the background.</param>
		public Background( Color color )
		{
			// Null is rejected here, while the brush constructors accept a null brush.
			if ( color == null )
				throw new ArgumentNullException( "color" );

			_brush = new SolidColorBrush( color );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Background"/> class with the specified <paramref name="brush"/>.
		/// </summary>
		/// <param name="brush">The fill brush of the background.</param>
		public Background( Brush brush )
		{
			_brush = brush;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Background"/> class with the specified <paramref name="brush"/> and <paramref name="drawing"/>.
		/// </summary>
		/// <param name="brush">The fill brush of the background.</param>
		/// <param name="drawing">The <see cref="IDrawing"/> to draw the background.</param>
		public Background( Brush brush, IDrawing drawing )
		{
			_brush = brush;
			_drawing = drawing;
		}

		/// <summary>
		/// The fill brush of the background.
		/// </summary>
		public Brush Brush
		{
			get { return _brush; }
		}
		private Brush _brush;

		/// <summary>
		/// The <see cref="IDrawing"/> to draw the background.
		/// </summary>
		public IDrawing Drawing
		{
			get { return _drawing; }
		}
		private IDrawing _drawing;
	}
}
