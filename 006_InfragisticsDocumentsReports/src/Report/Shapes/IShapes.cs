/*
 * Declares the drawing primitives reached through the Shapes property of section headers, footers,
 * pages, stationery and decorations, together with IShapes, the factory that creates them. Each
 * Add method on IShapes returns a primitive whose geometry and styling the caller then sets
 * through properties. Pen-only shapes are arcs, lines and polylines; labels use a Font and Brush;
 * the rest take both Pen and Brush. Arcs, pies, ellipses, rectangles and labels have an Angle,
 * while lines, polylines, polygons and paths do not.
 */
using System;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Shapes
{
	public interface IArc
	{
		Pen Pen
		{
			get;
			set;
		}

		Single X
		{
			get;
			set;
		}

		Single Y
		{
			get;
			set;
		}

		Single Width
		{
			get;
			set;
		}

		Single Height
		{
			get;
			set;
		}

		Single StartAngle
		{
			get;
			set;
		}

		Single EndAngle
		{
			get;
			set;
		}

		Single Angle
		{
			get;
			set;
		}
	}

	public interface IEllipse
	{
		Pen Pen
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		Single X
		{
			get;
			set;
		}

		Single Y
		{
			get;
			set;
		}

		Single Width
		{
			get;
			set;
		}

		Single Height
		{
			get;
			set;
		}

		Single Angle
		{
			get;
			set;
		}
	}

	public interface ILabel
	{
		Font Font
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		Single X
		{
			get;
			set;
		}

		Single Y
		{
			get;
			set;
		}

		String Text
		{
			get;
			set;
		}

		Single Angle
		{
			get;
			set;
		}
	}

	public interface ILine
	{
		Pen Pen
		{
			get;
			set;
		}

		Single X1
		{
			get;
			set;
		}

		Single Y1
		{
			get;
			set;
		}

		Single X2
		{
			get;
			set;
		}

		Single Y2
		{
			get;
			set;
		}
	}

	public interface IPath
	{
		Pen Pen
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		/// <summary>
		/// Unlike the other shapes, a path is built by a sequence of calls rather than by setting
		/// properties, so the order of MoveTo, LineTo, CurveTo and ClosePath calls defines the
		/// outline.
		/// </summary>
		void MoveTo( Single x, Single y );
		void LineTo( Single x, Single y );
		void CurveTo( Single x1, Single y1, Single x2, Single y2, Single x3, Single y3 );
		void ClosePath();
	}

	public interface IPie
	{
		Pen Pen
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		Single X
		{
			get;
			set;
		}

		Single Y
		{
			get;
			set;
		}

		Single Width
		{
			get;
			set;
		}

		Single Height
		{
			get;
			set;
		}

		Single StartAngle
		{
			get;
			set;
		}

		Single EndAngle
		{
			get;
			set;
		}

		Single Angle
		{
			get;
			set;
		}
	}

	public interface IPolygon
	{
		Pen Pen
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		/// <summary>
		/// Points is a whole array and there is no method to add a single point, so changing the
		/// geometry means assigning a new array.
		/// </summary>
		Point[] Points
		{
			get;
			set;
		}
	}

	public interface IPolyline
	{
		Pen Pen
		{
			get;
			set;
		}

		Point[] Points
		{
			get;
			set;
		}
	}

	public interface IRectangle
	{
		Pen Pen
		{
			get;
			set;
		}

		Brush Brush
		{
			get;
			set;
		}

		Single X
		{
			get;
			set;
		}

		Single Y
		{
			get;
			set;
		}

		Single Width
		{
			get;
			set;
		}

		Single Height
		{
			get;
			set;
		}

		Single Radius
		{
			get;
			set;
		}

		Single Angle
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Each adder returns the new primitive's interface, and that returned object is the only
	/// handle for setting its properties.
	/// </summary>
	public interface IShapes
	{
		ILabel AddLabel();
		ILine AddLine();
		IPolyline AddPolyline();
		IPolygon AddPolygon();
		IRectangle AddRectangle();
		IEllipse AddEllipse();
		IArc AddArc();
		IPie AddPie();
		IPath AddPath();
	}
}
