/*
 * Declares the drawing contract that page content is rendered through, so layout code makes the
 * same calls whatever an implementation outputs. Font, Brush, CharSpacing and TextPosition are
 * state that text drawing reads, so they must be set before DrawString. Shapes come in Draw, Fill
 * and Clip families and in a lower-level path form (MoveTo, LineTo, CurveTo, ClosePath with
 * StartShape and EndShape). Transforms, paired save and restore calls for state and clip, and
 * hyperlink bracketing complete the contract.
 */
namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// The drawing surface a report page is drawn on: one implementation each for PDF, XPS, a
	/// native surface (images, printing) and measuring. Shapes are painted by PaintMode; text is
	/// drawn at TextPosition with Font, Brush and CharSpacing; hyperlink areas are collected while
	/// a hyperlink is started.
	/// </summary>
	public interface IGraphics
	{
		bool AlternateFill { get; set; }
		Brush Brush { get; set; }
		float CharSpacing { get; set; }
		Font Font { get; set; }
		FontMetrics FontMetrics { get; }
		/// <summary>
		/// Both hyperlink flags are read-only here; through IGraphics they can change only by way
		/// of the StartHyperlink, PauseHyperlink, ResumeHyperlink and EndHyperlink calls.
		/// </summary>
		bool HyperlinkPaused { get; }
		bool HyperlinkStarted { get; }
		Pen Pen { get; set; }
		Point TextPosition { get; set; }
		/// <summary>
		/// No setter is declared, so a caller holding only an IGraphics cannot replace the matrix
		/// directly and has to go through Rotate, Scale, Shear, Skew, Translate or Transform.
		/// </summary>
		Matrix Transformation { get; }
		void AddHyperlinkArea(float x, float y, float width, float height);
		float GetCharWidth(char ch);
		/// <summary>
		/// Each Clip method takes exactly the geometry arguments of the Draw and Fill methods for
		/// the same shape name, and none of them takes a PaintMode.
		/// </summary>
		void ClipArc(float x, float y, float width, float height, float startAngle, float endAngle);
		void ClipBeziers(params Point[] points);
		void ClipChord(float x, float y, float width, float height, float startAngle, float endAngle);
		void ClipClosedCurve(Point[] points, float tension);
		void ClipEllipse(float x, float y, float width, float height);
		void ClipPie(float x, float y, float width, float height, float startAngle, float endAngle);
		void ClipPolygon(Point[] points);
		void ClipRectangle(float x, float y, float width, float height);
		void ClipRoundedRect(float x, float y, float width, float height, float ew, float eh);
		void ClosePath();
		void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);
		void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle);
		/// <summary>
		/// Nine shapes (arc, beziers, chord, closed curve, ellipse, pie, polygon, rectangle,
		/// rounded rectangle) have an extra overload that takes a PaintMode; DrawBezier, DrawCurve,
		/// DrawLine and DrawLines have none.
		/// </summary>
		void DrawArc(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		void DrawBezier(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4);
		void DrawBeziers(params Point[] points);
		/// <summary>
		/// A params array must be the last parameter, so the overload that adds a PaintMode takes a
		/// plain Point array instead.
		/// </summary>
		void DrawBeziers(Point[] points, PaintMode mode);
		void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle);
		void DrawChord(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		void DrawClosedCurve(Point[] points, float tension);
		void DrawClosedCurve(Point[] points, float tension, PaintMode mode);
		void DrawCurve(Point[] points, float tension);
		void DrawEllipse(float x, float y, float width, float height);
		void DrawEllipse(float x, float y, float width, float height, PaintMode mode);
		/// <summary>
		/// The four DrawImage overloads cover every mix of an optional transparent color and alpha;
		/// INativeGraphics.DrawImage takes both at once, so the native level has a single form.
		/// </summary>
		void DrawImage(Image image, float x, float y, float width, float height);
		void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor);
		void DrawImage(Image image, float x, float y, float width, float height, float alpha);
		void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha);
		void DrawLine(float x1, float y1, float x2, float y2);
		void DrawLines(Point[] points);
		void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle);
		void DrawPie(float x, float y, float width, float height, float startAngle, float endAngle, PaintMode mode);
		void DrawPolygon(Point[] points);
		void DrawPolygon(Point[] points, PaintMode mode);
		void DrawRectangle(float x, float y, float width, float height);
		void DrawRectangle(float x, float y, float width, float height, PaintMode mode);
		void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh);
		void DrawRoundedRect(float x, float y, float width, float height, float ew, float eh, PaintMode mode);
		void DrawSpacing(float width);
		void DrawString(string text);
		/// <summary>
		/// The overload without coordinates draws at TextPosition; this one gives the position
		/// explicitly.
		/// </summary>
		void DrawString(float x, float y, string text);
		void EndHyperlink();
		void EndShape();
		void FillArc(float x, float y, float width, float height, float startAngle, float endAngle);
		void FillBeziers(params Point[] points);
		void FillChord(float x, float y, float width, float height, float startAngle, float endAngle);
		void FillClosedCurve(Point[] points, float tension);
		void FillEllipse(float x, float y, float width, float height);
		void FillPie(float x, float y, float width, float height, float startAngle, float endAngle);
		void FillPolygon(Point[] points);
		void FillRectangle(float x, float y, float width, float height);
		void FillRoundedRect(float x, float y, float width, float height, float ew, float eh);
		void Flush();
		void LineTo(float x, float y);
		void MoveTo(float x, float y);
		void PauseHyperlink();
		void RestoreClip();
		void RestoreState();
		void ResumeHyperlink();
		void Rotate(float centerX, float centerY, float angle);
		void SaveClip(float x, float y, float width, float height);
		void SaveState();
		void Scale(float scaleX, float scaleY);
		void Shear(float shearX, float shearY);
		void Skew(float skewX, float skewY);
		void StartHyperlink(string reference);
		/// <summary>
		/// A hyperlink target is either a string reference or a page index with an x, y point on
		/// that page.
		/// </summary>
		void StartHyperlink(int pageIndex, float x, float y);
		void StartShape(PaintMode mode);
		void StartShape(PaintMode mode, bool clipToBounds);
		float GetStringWidth(string text);
		void Transform(Matrix matrix);
		void Translate(float offsetX, float offsetY);
	}
}
