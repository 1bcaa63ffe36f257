using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	/// <summary>
	/// Class CT_GradientStopList. Complex Type <c>CT_GradientStopList</c> (xsd:complexType)
    /// </summary>
	internal class CT_GradientStopList : ISupportSetProperty
	{

		/// <summary>
        /// Constructor for CT_GradientStopList.
        /// </summary>
		/// <remarks><para class="body">Element &lt;gs&gt; is a collection. The expected item type of this collection is CT_GradientStop.</para></remarks>
		public CT_GradientStopList()
		{
		}

		/// <summary>
        /// Property Gs (Associated Element: <c>gs</c>) (required).
        /// </summary>
		public List<CT_GradientStop> Gs
		{
			// Gs is never created by this class, so it stays null until it is assigned or set
			// through the conversion operator.
			get { return this.gsField;}
			set { this.gsField = value; }
		}

		#region <<< Implementation Code>>>
		
		#region <<ISupportSetProperty Members>>
		/// <summary>
		/// Method that supports the setting of properties.
		/// </summary>
		/// <param name="propId">The xml element name id (<b>Enum ElementPropertyIds</b>)</param>
		/// <param name="value">The element value.</param>
		public void SetProperty(OfficeOpenXml.Core.ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// element gs is part of a collection that is represented as a List<T> within the object model
				case ElementPropertyIds.gs:
					// Each gs element is appended in the order it is read, so stop order follows
					// the document. This throws if Gs was never assigned. A value that is not a
					// CT_GradientStop is added as a null entry.
					this.Gs.Add(value as CT_GradientStop);
					break;
			}
		}
		#endregion <<ISupportSetProperty Members>>

		#region <<Object Methods>>
		/// <summary>
		/// Provides intelligible output for this object
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
		#endregion <<Object Methods>>


		#region <<Type Conversion Operators>>
		/// <summary>
		/// Auto conversion operator from object representing the element collection to List of objects
		/// </summary>
		/// <param name="instance">The instance of the object (<c>CT_GradientStopList</c>) from which to extract the collection object from.</param>
		/// <returns>Returns List&lt;CT_GradientStop&gt;</returns>
		public static implicit operator List<CT_GradientStop>(CT_GradientStopList instance)
		{
			// A null list object converts to a null list rather than an empty one.
			return instance == null ? null : instance.Gs;
		}
		/// <summary>
		/// Auto conversion operator from List of objects to object representing the element collection
		/// </summary>
		/// <param name="value">The object value to convert into a <c>CT_GradientStopList</c>.</param>
		/// <returns>Returns object representing the element collection.</returns>
		public static implicit operator CT_GradientStopList(List<CT_GradientStop> value)
		{
			// The list is shared, not copied, so later edits to the list show up in this object. A
			// null list gives an object whose Gs is null.
			return new CT_GradientStopList{ gsField = value };
		}
		#endregion <<Type Conversion Operators>>

		#endregion <<< Implementation Code>>>
		
		#region <<Backing Fields>>
		private List<CT_GradientStop> gsField;
		#endregion <<Backing Fields>>
		
	}
}
