/*
 * Holds a drawing-markup text paragraph filled by calls to SetProperty: paragraph and
 * end-of-paragraph properties are stored directly, while each run, break or field is wrapped in
 * its own EG_TextRun and appended in call order.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TextParagraph_DML : ISupportSetProperty
	{
		private CT_TextParagraphProperties_DML pPrField;
		private CT_TextCharacterProperties_DML endParaRPrField;
		private System.Collections.Generic.List<EG_TextRun> _runs;
		public CT_TextParagraph_DML()
		{
		}

		public CT_TextParagraphProperties_DML PPr
		{
			get { return pPrField; }
			set { pPrField = value; }
		}

		public CT_TextCharacterProperties_DML EndParaRPr
		{
			get { return endParaRPrField; }
			set { endParaRPrField = value; }
		}

		/// <summary>
		/// Created on first read, so callers always get a non-null list even for a paragraph with
		/// no runs.
		/// </summary>
		public System.Collections.Generic.List<EG_TextRun> Runs
		{
			get
			{
				if (this._runs == null)
				{
					this._runs = new System.Collections.Generic.List<EG_TextRun>();
				}

				return this._runs;
			}
		}

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.a_pPr:
					// A value of another type is stored as null, replacing any earlier value.
					this.PPr = value as CT_TextParagraphProperties_DML;
					break;
				case ElementPropertyIds.a_endParaRPr:
					this.EndParaRPr = value as CT_TextCharacterProperties_DML;
					break;
				case ElementPropertyIds.a_r:
				case ElementPropertyIds.a_br:
				case ElementPropertyIds.a_fld:
					{
						// A new run per call keeps two a_r elements as two entries in arrival
						// order.
						EG_TextRun run = new EG_TextRun();
						run.SetProperty(propId, value);

						this.Runs.Add(run);

						break;
					}
				// Ids not listed above are ignored.
				default: 
					break;
			}
		}

		public override string ToString()
		{
			Type type = GetType();
			return (type != null ? type.Name : base.ToString());
		}
	}
}
