/*
 * Extracts three things from the workbook part: the list of sheets, the defined names not marked
 * hidden, and whether dates use the 1904 system. Flags set on the depth-1 sheets and definedNames
 * elements let their depth-2 children be recognised. A defined name is built across StartElement,
 * ReadTextValue and EndElement.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxWorkbookPushParser
	/// </summary>
public class XlsxWorkbookPushParser : XmlPushEventHandler
{
	#region Members & Methods

			public CPList Sheets { get; private set; }

		public bool IsDate1904Based { get; private set; }

		public CPList DefinedNames { get; private set; }

		private int _depth;

		private bool _readingNode_sheets;
		private bool _readingNode_definedNames;

		private static readonly string BuiltInNamePrefix = "_xlnm.";

		private XlsxDefinedName _currentDefinedName;

		public XlsxWorkbookPushParser()
		{
			_depth = -1;
			this.Sheets = new CPList();
			this.DefinedNames = new CPList();
		}

		public override void StartElement(string name, CPDictionary attributes)
		{
			_depth++;
			if (_depth == 1)
			{
				if (name == "sheets")
				{
					_readingNode_sheets = true;
				}
				else if (name == "definedNames")
				{
					_readingNode_definedNames = true;
				}
				else if (name == "workbookPr")
				{
					string date1904 = (string)attributes.Get("date1904");
					if (date1904 != null)
					{
						// Accepts "true" in any case, or "1"; any other value, such as "0", means
						// the 1900 system.
						this.IsDate1904Based = (date1904.ToLower() == "true" || date1904 == "1");
					}
					else
					{
						this.IsDate1904Based = false;
					}
				}
			}

			if (_depth == 2)
			{
				if (_readingNode_sheets && name == "sheet")
				{
					XlsxSheet newSheet = new XlsxSheet();
					newSheet.Name = (string)attributes.Get("name");
					newSheet.SheetId = (string)attributes.Get("sheetId");
					// The relationship id is read by its prefixed attribute name "r:id".
					newSheet.RelationshipId = (string)attributes.Get("r:id");
					this.Sheets.Add(newSheet);
				}

				if (_readingNode_definedNames && name == "definedName")
				{
					string hiddenAttributeValue = (string)attributes.Get("hidden");
					// Only the value "1" marks a name hidden. A hidden name gets no
					// _currentDefinedName, so it is never given text or added.
					if (hiddenAttributeValue == null || hiddenAttributeValue != "1")
					{
						_currentDefinedName = new XlsxDefinedName();

						string definedNameName = (string)attributes.Get("name");
						if (NativeStringUtility.StartsWith(definedNameName, BuiltInNamePrefix))
							definedNameName =  definedNameName.SubstringToIndex(BuiltInNamePrefix.Length, definedNameName.Length);
						_currentDefinedName.Name = definedNameName;
                    }
				}
			}
		}

		public override void EndElement(string name)
		{
			if (_depth == 1)
			{
				if (name == "sheets")
				{
					_readingNode_sheets = false;
				}
				else if (name == "definedNames")
				{
					_readingNode_definedNames = false;
				}
			}

			// The name is added when its element closes, after its text has been read.
			if (_depth == 2 && _readingNode_definedNames && name == "definedName" && _currentDefinedName != null)
			{	
				this.DefinedNames.Add(_currentDefinedName);
				_currentDefinedName = null;
			}

			_depth--;
		}

		public override void ReadTextValue(string text)
		{	
			// Text is taken as the formula of the open defined name; a later text event replaces
			// an earlier one.
			if (_currentDefinedName != null)
			{
				_currentDefinedName.Expresion = text;
			}
		}
		#endregion // Members & Methods
}
}
