using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX
{
	/// <summary>
	/// Holds a list of extensions that is created only when first needed. Implicit conversions turn
	/// it into a plain List and back, and both directions map null to null. SetProperty adds each
	/// extension the reader reports under lstExtension.
	/// </summary>
	internal class CT_ExtensionList : ISupportSetProperty
	{
		#region CT_ExtensionList()

		public CT_ExtensionList()
		{
		}

		#endregion //CT_ExtensionList

		#region Fields
		
		private List<CT_Extension> _list; 
		#endregion Fields


		#region Properties
		public List<CT_Extension> List
		{
			get
			{
				if (_list == null)
					this._list = new List<CT_Extension>();


				return this._list;
			}
		}
		#endregion Properties
		#region Methods

		#region Implicit Operators
		public static implicit operator List<CT_Extension>(CT_ExtensionList instance)
		{
			// Reading List creates the list, so a non-null instance never converts to null.
			return instance == null ? null : instance.List;
		}

		public static implicit operator CT_ExtensionList(List<CT_Extension> list)
		{
			if (list == null)
				return null;

			// The list that is passed in is stored as it is and not copied.
			return new CT_ExtensionList { _list = list };
		}
		#endregion Implicit Operators
		#region Operators

		#region ISupportSetProperty Members

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.lstExtension:
					// A value that is not a CT_Extension is added as null.
					this.List.Add(value as CT_Extension);
					break;
				
			}
		}

		#endregion ISupportSetProperty Members

		#endregion Operators
		
		#region Misc

		public override string ToString()
		{
			Type t = this.GetType();
			return t != null ? t.Name : base.ToString();
		}
		#endregion Misc

		#endregion Methods
	}
}
