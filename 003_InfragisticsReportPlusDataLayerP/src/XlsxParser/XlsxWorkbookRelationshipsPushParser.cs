/*
 * Turns the workbook relationships part into a dictionary of XlsxWorkbookRelationship keyed by Id.
 * XlsxBook uses it to find each sheet's part path.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser;

namespace Infragistics.ReportPlus.DataLayer.Providers.Excel.XlsxParser
{
	/// <summary>
	/// XlsxWorkbookRelationshipsPushParser
	/// </summary>
public class XlsxWorkbookRelationshipsPushParser : XmlPushEventHandler
{
	#region Members & Methods
		public CPDictionary Relationships { get; private set; }

		private int _depth;

		public XlsxWorkbookRelationshipsPushParser()
		{
			_depth = -1;
			this.Relationships = new CPDictionary();
		}

		public override void StartElement (string name, CPDictionary attributes)
		{
			_depth++;
			// Only Relationship elements directly under the root are read.
			if (_depth == 1 && name == "Relationship")
			{
				XlsxWorkbookRelationship newItem = new XlsxWorkbookRelationship();
				newItem.Id = (string)attributes.Get("Id");
				newItem.Type = (string)attributes.Get("Type");
				newItem.Target = (string)attributes.Get("Target");
				// A repeated Id keeps the last entry read.
				this.Relationships[newItem.Id] = newItem;
			}
		}

		public override void EndElement (string name)
		{
			_depth--;
		}

		public override void ReadTextValue (string text)
		{
		}
		#endregion // Members & Methods
}
}
