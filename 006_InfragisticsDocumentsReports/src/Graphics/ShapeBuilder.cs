using System;

namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// Builds the outlines of arcs, ellipses, rounded rectangles and cardinal curves as Bezier
	/// segments of a Path, for the output graphics that draw paths only.
	/// </summary>
	internal static class ShapeBuilder
	{
		/// <summary>
		/// Appends an elliptic arc from startAngle to endAngle (degrees, clockwise in y-down space),
		/// cut into Bezier pieces of at most 90 degrees. With moveTo the path moves to the arc start,
		/// otherwise it draws a line to it.
		/// </summary>
		public static void AddArc(Path path, float x, float y, float width, float height, float startAngle, float endAngle, bool moveTo)
		{
			while (endAngle < startAngle)
				endAngle += 360f;

			float xr = width / 2f;
			float yr = height / 2f;
			float xc = x + xr;
			float yc = y + yr;
			bool first = true;

			do
			{
				float from = startAngle;
				float to = Math.Min(endAngle, startAngle + 90f);
				double f = from * Math.PI / 180.0;
				double t = to * Math.PI / 180.0;
				float a = (float)(4.0 * (1.0 - Math.Cos((t - f) / 2.0)) / Math.Sin((t - f) / 2.0) / 3.0);
				if (t == f)
					a = 0f;

				float cosF = (float)Math.Cos(f), sinF = (float)Math.Sin(f);
				float cosT = (float)Math.Cos(t), sinT = (float)Math.Sin(t);

				if (first)
				{
					if (moveTo)
						path.MoveTo(xc + xr * cosF, yc + yr * sinF);
					else
						path.LineTo(xc + xr * cosF, yc + yr * sinF);
					first = false;
				}

				path.CurveTo(
					xc + xr * (cosF - a * sinF), yc + yr * (sinF + a * cosF),
					xc + xr * (cosT + a * sinT), yc + yr * (sinT - a * cosT),
					xc + xr * cosT, yc + yr * sinT);

				startAngle += 90f;
			}
			while (startAngle < endAngle);
		}

		public static void AddRoundedRect(Path path, float x, float y, float width, float height, float ew, float eh)
		{
			ew = Math.Min(ew, width);
			eh = Math.Min(eh, height);
			path.MoveTo(x + ew / 2f, y);
			AddArc(path, x + width - ew, y, ew, eh, 270f, 360f, false);
			AddArc(path, x + width - ew, y + height - eh, ew, eh, 0f, 90f, false);
			AddArc(path, x, y + height - eh, ew, eh, 90f, 180f, false);
			AddArc(path, x, y, ew, eh, 180f, 270f, false);
			path.ClosePath();
		}

		/// <summary>
		/// Appends a cardinal spline through the points; closed joins the last point to the first.
		/// </summary>
		public static void AddCurve(Path path, Point[] points, float tension, bool closed)
		{
			int n = points.Length;
			if (n < 2)
				return;

			float k = tension / 3f;
			path.MoveTo(points[0].X, points[0].Y);
			int segments = closed ? n : n - 1;
			for (int i = 0; i < segments; i++)
			{
				Point p0 = points[closed ? (i - 1 + n) % n : Math.Max(i - 1, 0)];
				Point p1 = points[i];
				Point p2 = points[(i + 1) % n];
				Point p3 = points[closed ? (i + 2) % n : Math.Min(i + 2, n - 1)];
				path.CurveTo(
					p1.X + k * (p2.X - p0.X), p1.Y + k * (p2.Y - p0.Y),
					p2.X - k * (p3.X - p1.X), p2.Y - k * (p3.Y - p1.Y),
					p2.X, p2.Y);
			}
			if (closed)
				path.ClosePath();
		}
	}
}
