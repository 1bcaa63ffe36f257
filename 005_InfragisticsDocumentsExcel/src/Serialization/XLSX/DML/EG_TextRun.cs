/*
 * Holds one DrawingML text-run item: a regular run, a line break or a field. SetProperty stores a
 * child by id, and HasProperty claims the same three ids, so a parent can route ids to it. Save
 * writes whichever children are set, without a wrapper element of its own.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class EG_TextRun : ISupportSetProperty
	{
		#region CTOR

		public EG_TextRun()
		{
		}

		#endregion CTOR

		#region Properties

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/r")]
		public CT_RegularTextRun_DML R
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPR", typeof(CT_RegularTextRun_DML), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.R)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/br")]
		public CT_TextLineBreak Br
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPBr", typeof(CT_TextLineBreak), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.Br)]
			set;
		}

		[ElementMember("http://purl.oclc.org/ooxml/drawingml/main/fld")]
		public CT_TextField Fld
		{
			get;
			[MemberLoader(typeof(NamespaceDefinitions.DrawingMLMain), "LoadPFld", typeof(CT_TextField), new object[] { false })]
			[PropertyLoader(typeof(ElementPropertyIds), (int)ElementPropertyIds.Fld)]
			set;
		}

		#endregion Properties

		#region Save

		/// <summary>
		/// Writes whichever of the regular run, line break or field is set.
		/// </summary>
		public void Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer, string elementName)
		{
			// If more than one child is set, each one is written, in the order r, br, fld; the
			// elementName argument is not used.
			if (this.R != null)
				this.R.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/r");
			if (this.Br != null)
				this.Br.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/br");
			if (this.Fld != null)
				this.Fld.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/main/fld");
		}

		#endregion Save

		#region ISupportSetProperty Members

		/// <summary>
		/// Unknown ids are ignored, and a value of the wrong type becomes null through the as cast,
		/// which clears that child.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Br:
					this.Br = value as CT_TextLineBreak;
					break;
				case ElementPropertyIds.Fld:
					this.Fld = value as CT_TextField;
					break;
				case ElementPropertyIds.R:
					this.R = value as CT_RegularTextRun_DML;
					break;
			}
		}

		/// <summary>
		/// These ids must stay in step with the cases in SetProperty, or a parent that checks
		/// HasProperty would stop routing an id here.
		/// </summary>
		public bool HasProperty(ElementPropertyIds propId)
		{
			switch (propId)
			{
				case ElementPropertyIds.Br:
				case ElementPropertyIds.Fld:
				case ElementPropertyIds.R:
					return true;
				default:
					break;
			}

			return false;
		}

		#endregion ISupportSetProperty Members
	}
}
