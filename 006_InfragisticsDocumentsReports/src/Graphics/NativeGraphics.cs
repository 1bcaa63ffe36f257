/*
 * Defines the lowest drawing level that Graphics reaches: paths, text, images, clips, transforms
 * and a save and restore stack. Fonts, brushes and pens arrive as native objects built by Factory.
 * NativeGraphics restates every member as abstract, so concrete surfaces such as SkiaGraphics must
 * supply all of the behavior.
 */
namespace Infragistics.Documents.Reports.Graphics
{
	/// <summary>
	/// A drawing surface of a native graphics library, in points.
	/// </summary>
	internal interface INativeGraphics
	{
		/// <summary>
		/// SkiaGraphics casts the pen, brush and font it receives to its own Skia types, so those
		/// objects must come from this factory and not from another one.
		/// </summary>
		INativeGraphicsFactory Factory { get; }

		Matrix CreateTransform();

		void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha);

		void DrawPath(INativePen pen, Path path);

		void DrawString(string text, INativeFont font, INativeBrush brush, float x, float y);

		void FillPath(INativeBrush brush, Path path);

		void Flush();

		void IntersectClip(Path path);

		float MeasureString(string text, INativeFont font);

		void RestoreState();

		void SaveState();

		/// <summary>
		/// In SkiaGraphics both SetClip forms only intersect with the current clip, so a clip is
		/// undone only by RestoreState.
		/// </summary>
		void SetClip(Path path);

		void SetClip(float x, float y, float width, float height);

		/// <summary>
		/// SkiaGraphics replaces the whole canvas matrix here, while Transform concatenates onto
		/// it.
		/// </summary>
		void SetTransform(Matrix matrix);

		void Transform(Matrix matrix);
	}

	/// <summary>
	/// Base of the native drawing surfaces that Graphics draws on.
	/// </summary>
	internal abstract class NativeGraphics : INativeGraphics
	{
		/// <summary>
		/// The class holds no state and adds no behavior beyond the interface.
		/// </summary>
		public abstract INativeGraphicsFactory Factory { get; }

		public abstract Matrix CreateTransform();

		public abstract void DrawImage(Image image, float x, float y, float width, float height, Color transparentColor, float alpha);

		public abstract void DrawPath(INativePen pen, Path path);

		public abstract void DrawString(string text, INativeFont font, INativeBrush brush, float x, float y);

		public abstract void FillPath(INativeBrush brush, Path path);

		public abstract void Flush();

		public abstract void IntersectClip(Path path);

		public abstract float MeasureString(string text, INativeFont font);

		public abstract void RestoreState();

		public abstract void SaveState();

		public abstract void SetClip(Path path);

		public abstract void SetClip(float x, float y, float width, float height);

		public abstract void SetTransform(Matrix matrix);

		public abstract void Transform(Matrix matrix);
	}
}
