/*
 * Event handler that rebuilds the shared string table from shared strings XML pushed element by
 * element. Each si child of the root becomes one entry, formed by joining the text of every t
 * element inside it, whether plain or split across runs. Phonetic text inside rPh is left out.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxSharedStringsPushParser
	/// </summary>
public class XlsxSharedStringsPushParser : XmlPushEventHandler
{
	#region Members & Methods

		public CPList Strings { get; private set; }

		/// <summary>
		/// Nesting level of the current element: -1 before the root, 0 for the root and 1 for an
		/// si.
		/// </summary>
		private int _depth;

		private bool _currentRootChildIsSI;

		private bool _gatheringText;

		private string _currentString;

		private bool _isPhoneticRun;

		public XlsxSharedStringsPushParser()
		{
			this.Strings = new CPList();
			_depth = -1;
			_currentRootChildIsSI = false;
			_currentString = "";
			_isPhoneticRun = false;
		}

		public override void StartElement(string name, CPDictionary attributes)
		{
			_depth++;
			if (_depth == 1)
			{
				if (name == "si")
				{
					_currentRootChildIsSI = true;
					_currentString = "";
				}
			}
			else if (_depth == 2 && name == "rPh")
			{
				_isPhoneticRun = true;
			}
			else if (_depth > 1 && name == "t")
			{
				_gatheringText = true;
			}
		}

		public override void EndElement(string name)
		{
			if (_depth == 1)
			{
				if (_currentRootChildIsSI)
				{
					_currentRootChildIsSI = false;
					// An si with no text still adds an empty string, which keeps list positions
					// equal to the indexes that cells use.
					this.Strings.Add(_currentString);
				}
			}
			else if (_depth == 2 && name == "rPh")
			{
				_isPhoneticRun = false;
			}
			else if (_depth > 1 && name == "t")
			{
				_gatheringText = false;
			}

			_depth--;
		}

		public override void ReadTextValue(string text)
		{
			// Text from several t runs is appended, so runs "Hel" and "lo" yield "Hello".
			if (_gatheringText && _isPhoneticRun == false)
			{
				_currentString += text;
			}
		}
		#endregion // Members & Methods
}
}
