/*
 * Collects two things from the styles part: the number format id of each cell format, and the code
 * of each custom number format. Depth tracking limits matches to xf children of cellXfs and numFmt
 * children of numFmts. Both parent elements must sit directly under the root.
 */
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxStylesPushParser
	/// </summary>
public class XlsxStylesPushParser : XmlPushEventHandler
{
	#region Members & Methods

		/// <summary>
		/// One numFmtId string per xf under cellXfs, in document order, so a cell's style index is
		/// its position in this list.
		/// </summary>
		public CPList XfIndexToNumFmtId { get; private set; }
		public CPList NumFmts { get; private set; }
		public CPDictionary FormatCodes { get; private set; }

		private int _depth;

		private bool _readingNode_cellXfs;
		private bool _readingNode_numFmts;
		
		public XlsxStylesPushParser()
		{
			_depth = -1;

			this.XfIndexToNumFmtId = new CPList();
			this.NumFmts = new CPList();
			this.FormatCodes = new CPDictionary();
		}

		public override void StartElement (string name, CPDictionary attributes)
		{
			_depth++;
			if (_depth == 1)
			{
				if (name == "cellXfs")
				{
					_readingNode_cellXfs = true;
				}
				else if (name == "numFmts")
				{
					_readingNode_numFmts = true;
				}
			}

			if (_depth == 2)
			{
				if (_readingNode_cellXfs && name == "xf")
				{
					string numFmtId = (string)attributes.Get("numFmtId");
					if (numFmtId != null && numFmtId.Length > 0)
					{
						this.XfIndexToNumFmtId.Add(numFmtId);
					}
					else
					{
						// An xf without a numFmtId still takes a slot, given "0", so later indexes
						// do not shift.
						this.XfIndexToNumFmtId.Add("0");
					}
				}

				if (_readingNode_numFmts && name == "numFmt")
				{
					string numFmtId = (string)attributes.Get("numFmtId");
					string formatCode = (string)attributes.Get("formatCode");
					if (numFmtId != null && formatCode != null)
					{
						// A repeated numFmtId keeps the last code read.
						this.FormatCodes[numFmtId] = formatCode;
					}
				}
			}
		}

		public override void EndElement (string name)
		{
			if (_depth == 1)
			{
				if (name == "cellXfs")
				{
					_readingNode_cellXfs = false;
				}
				else if (name == "numFmts")
				{
					_readingNode_numFmts = false;
				}
			}

			_depth--;
		}

		public override void ReadTextValue (string text)
		{
		}
		#endregion // Members & Methods
}
}
