using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.RTF
{
	/// <summary>
	/// Receives what the RTF reader finds, in document order: the start, each character of text,
	/// each control word, the document information, each picture, and the end.
	/// </summary>
	public interface ICallback
	{
		void OnStart();

		void OnChar(char ch);

		void OnKeyword(Keyword keyword);

		void OnInfo(Info info);

		/// <summary>
		/// A picture with its size (picw, pich) as the RTF states it.
		/// </summary>
		void OnImage(Image image, int width, int height);

		void OnEnd();
	}
}
