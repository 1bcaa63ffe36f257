/*
 * One font: the Typeface name, an ST_Panose, and optional signed-byte PitchFamily and Charset
 * values, where null means not given.
 */
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextFont
	{
		#region Public Properties

		public string Typeface { get; set; }

		public ST_Panose Panose { get; set; }

		public sbyte? PitchFamily { get; set; }

		public sbyte? Charset { get; set; }
		#endregion // Public Properties
	}
}
