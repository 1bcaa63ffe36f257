/*
 * Holds a DrawingML text list style: a default set of paragraph properties, nine per-level sets
 * and an extension list. Each is a separate slot that is filled as child elements are parsed.
 * SetProperty maps each element id to exactly one slot, casts the value with as and ignores ids it
 * does not list. Nothing here reads or writes attributes; the slots are only stored and handed
 * back.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	internal class CT_TextListStyle_DML : ISupportSetProperty
	{




		#region defPPrField

		/// <summary>
		/// Every slot stays null until SetProperty or its setter assigns it, so null means that no
		/// value of the expected type was supplied.
		/// </summary>
		private CT_TextParagraphProperties_DML defPPrField;

		// remarks
		/// <summary>
		/// (Default Paragraph Properties) This element contains a set of text formatting properties that define the default run properties that shall be defined across any run of text within the shape that does not have run properties of its own.
		/// </summary>
		public CT_TextParagraphProperties_DML DefPPr
		{
			get
			{
				return this.defPPrField;
			}
			set
			{
				this.defPPrField = value;
			}

		}

		#endregion // defPPrField

		#region lvl1pPrField

		/// <summary>
		/// The nine level slots share one type but are independent fields; storing the same object
		/// in two levels makes both refer to one instance, so a change made through one is seen
		/// through the other.
		/// </summary>
		private CT_TextParagraphProperties_DML lvl1pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 1)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl1pPr
		{
			get
			{
				return this.lvl1pPrField;
			}
			set
			{
				this.lvl1pPrField = value;
			}

		}

		#endregion // lvl1pPrField

		#region lvl2pPrField

		private CT_TextParagraphProperties_DML lvl2pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 2)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl2pPr
		{
			get
			{
				return this.lvl2pPrField;
			}
			set
			{
				this.lvl2pPrField = value;
			}

		}

		#endregion // lvl2pPrField

		#region lvl3pPrField

		private CT_TextParagraphProperties_DML lvl3pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 3)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl3pPr
		{
			get
			{
				return this.lvl3pPrField;
			}
			set
			{
				this.lvl3pPrField = value;
			}

		}

		#endregion // lvl3pPrField

		#region lvl4pPrField

		private CT_TextParagraphProperties_DML lvl4pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 4)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl4pPr
		{
			get
			{
				return this.lvl4pPrField;
			}
			set
			{
				this.lvl4pPrField = value;
			}

		}

		#endregion // lvl4pPrField

		#region lvl5pPrField

		private CT_TextParagraphProperties_DML lvl5pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 5)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl5pPr
		{
			get
			{
				return this.lvl5pPrField;
			}
			set
			{
				this.lvl5pPrField = value;
			}

		}

		#endregion // lvl5pPrField

		#region lvl6pPrField

		private CT_TextParagraphProperties_DML lvl6pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 6)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl6pPr
		{
			get
			{
				return this.lvl6pPrField;
			}
			set
			{
				this.lvl6pPrField = value;
			}

		}

		#endregion // lvl6pPrField

		#region lvl7pPrField

		private CT_TextParagraphProperties_DML lvl7pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 7)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl7pPr
		{
			get
			{
				return this.lvl7pPrField;
			}
			set
			{
				this.lvl7pPrField = value;
			}

		}

		#endregion // lvl7pPrField

		#region lvl8pPrField

		private CT_TextParagraphProperties_DML lvl8pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 8)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl8pPr
		{
			get
			{
				return this.lvl8pPrField;
			}
			set
			{
				this.lvl8pPrField = value;
			}

		}

		#endregion // lvl8pPrField

		#region lvl9pPrField

		private CT_TextParagraphProperties_DML lvl9pPrField;

		// remarks
		/// <summary>
		/// (Paragraph Properties Level 9)
		/// </summary>
		public CT_TextParagraphProperties_DML Lvl9pPr
		{
			get
			{
				return this.lvl9pPrField;
			}
			set
			{
				this.lvl9pPrField = value;
			}

		}

		#endregion // lvl9pPrField

		#region extLstField

		/// <summary>
		/// Unlike the paragraph slots, this one takes a CT_OfficeArtExtensionList, so passing
		/// paragraph properties with the extLst id stores null.
		/// </summary>
		private CT_OfficeArtExtensionList extLstField;

		// remarks
		/// <summary>
		/// (Extension List with Modification Flag)
		/// </summary>
		public CT_OfficeArtExtensionList ExtLst
		{
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}

		}

		#endregion // extLstField
		/// <summary>
		/// Assigning replaces any earlier value in the slot, so if the same id arrives twice the
		/// later object wins.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch ( propId )
			{
				// Unlisted ids leave every slot untouched and raise no error.
				default:
					break;
				case ElementPropertyIds.defPPr:
				
					this.DefPPr = value as CT_TextParagraphProperties_DML;
					break;

				// Ids map one to one by number, from lvl1pPr to Lvl1pPr through lvl9pPr to
				// Lvl9pPr; a mismatched case would store a level's properties in the wrong slot
				// without any error.
				case ElementPropertyIds.lvl1pPr:
				
					this.Lvl1pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl2pPr:
				
					this.Lvl2pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl3pPr:
				
					this.Lvl3pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl4pPr:
				
					this.Lvl4pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl5pPr:
				
					this.Lvl5pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl6pPr:
				
					this.Lvl6pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl7pPr:
				
					this.Lvl7pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl8pPr:
				
					this.Lvl8pPr = value as CT_TextParagraphProperties_DML;
					break;

				case ElementPropertyIds.lvl9pPr:
				
					this.Lvl9pPr = value as CT_TextParagraphProperties_DML;
					break;

				// The order of the cases has no effect, because matching is by id value alone.
				case ElementPropertyIds.extLst:
				
					this.ExtLst = value as CT_OfficeArtExtensionList;
					break;
			}
		}

		#region ToString

		/// <summary>
		/// Returns the class name, "CT_TextListStyle_DML", which is what debugger views and logs
		/// show for this object.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			if ( type == null )
				return base.ToString();

			return type.Name;
		} 

		#endregion // ToString
	}
}
