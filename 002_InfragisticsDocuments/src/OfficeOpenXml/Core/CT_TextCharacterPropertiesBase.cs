/*
 * Base run formatting: three font slots plus nullable values and strings, where null means not
 * specified, so an unset value stays distinct from false or zero.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class CT_TextCharacterPropertiesBase
	{
		#region Public Properties

		/// <summary>
		/// Latin, Ea and Cs are CT_TextFont references, so a shallow clone of a derived instance
		/// shares these objects with its source.
		/// </summary>
		public CT_TextFont Latin { get; set; }

		public CT_TextFont Ea { get; set; }

		public CT_TextFont Cs { get; set; }

		public bool? Kumimoji { get; set; }

		public string Lang { get; set; }

		public string AltLang { get; set; }

		public int? Sz { get; set; }

		public bool? B { get; set; }

		public bool? I { get; set; }

		public ST_TextUnderlineType? U { get; set; }

		public ST_TextStrikeType? Strike { get; set; }

		public int? Kern { get; set; }

		public ST_TextCapsType? Cap { get; set; }

		public ST_TextPoint? Spc { get; set; }

		public bool? NormalizeH { get; set; }

		public ST_Percentage? Baseline { get; set; }

		public bool? NoProof { get; set; }

		public bool? Dirty { get; set; }

		public bool? Err { get; set; }

		public bool? SmtClean { get; set; }

		public uint? SmtId { get; set; }

		public string Bmk { get; set; }

		#endregion // Public Properties
	}
}
