using System;

using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using System.Globalization;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.ChartEx
{
	/// <summary>
	/// This class represents the CT_ValueColorPositions class defined by the ChartExextended schema
	/// </summary>
	/// <remarks>
	/// <p class="body">Positions of the value colors.</p>
	/// </remarks>
	internal class CT_ValueColorPositions : ISupportSetProperty
	{
		/// <summary>
		/// The default number of colors, matching a two-color scale with no Mid.
		/// </summary>
		internal const int DefaultCount = 2;

		#region Private Members

		private CT_ValueColorEndPosition minField;
		private CT_ValueColorMiddlePosition midField;
		private CT_ValueColorEndPosition maxField;
		/// <summary>
		/// Nullable so that a count missing from the file stays missing on save instead of becoming
		/// DefaultCount.
		/// </summary>
		private Nullable<int> countField;
		#endregion Private Members

		#region Constructor
		/// <summary>
		/// Creates an instance of the <see cref="CT_ValueColorPositions"/> class.
		/// </summary>
		public CT_ValueColorPositions() : base()
		{
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// <p class="body">Gets or sets the value of the Min.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Position of the minimum value color.</p>
		/// </remarks>/
		public CT_ValueColorEndPosition Min
		{
			// The same end-position type serves both Min and Max.
			get { return this.minField; }
			set { this.minField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Mid.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Position of the mid value color - in case of three color scale.</p>
		/// </remarks>/
		public CT_ValueColorMiddlePosition Mid
		{
			// Mid is expected only for a three-color scale; nothing here ties it to Count.
			get { return this.midField; }
			set { this.midField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Max.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">Position of the maximum value color.</p>
		/// </remarks>/
		public CT_ValueColorEndPosition Max
		{
			get { return this.maxField; }
			set { this.maxField = value; }
		}
		/// <summary>
		/// <p class="body">Gets or sets the value of the Count.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The number of colors.</p>
		/// </remarks>/
		public Nullable<int> Count
		{
			get { return this.countField; }
			set { this.countField = value; }
		}

		#endregion Properties

		#region Methods
		internal static void Read(XmlPartManagerBase partManager, out Nullable<int> count)
		{
			// count stays null when the attribute is absent.
			count = default(Nullable<int>);

			var list = partManager.XmlReadManager.CurrentElementAttributes;

			foreach (AttributeValue a in list)
			{
				string attrName;
				QualifiedNameInfo attrQName = a.AttributeName;

				attrName = attrQName.GetStrictQualifiedName(partManager.DocumentManager);

				switch (attrName)
				{
					case "count":
						// int.Parse throws on a non-numeric value. A negative or zero count is
						// accepted as it stands.
						count = int.Parse(a.Value, CultureInfo.InvariantCulture);
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// count is written only when it has a value. The element is started but not ended here.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, Nullable<int> count = null)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "cx");

			string value = null;
			string attributeName = null;

			if (count != null)
			{
				attributeName = "count";
				value = count.Value.ToString(CultureInfo.InvariantCulture);
				partManager.XmlWriteManager.WriteAttribute(attributeName, value);
			}

		}

		/// <summary>
		/// Sets the property with the specified Id to the specified value.
		/// </summary>
		/// <param name="propId">The id of the property.</param>
		/// <param name="value">The new value of the property.</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Min, Mid and Max are each replaced by the last value given; mismatched types become
			// null.
			switch (propId)
			{
				case ElementPropertyIds.ValueColors_ChartEx_Mid:
					this.Mid = value as CT_ValueColorMiddlePosition;
					break;

				case ElementPropertyIds.ValueColors_ChartEx_Max:
					this.Max = value as CT_ValueColorEndPosition;
					break;

				case ElementPropertyIds.ValueColors_ChartEx_Min:
					this.Min = value as CT_ValueColorEndPosition;
					break;
			}
		}
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type type = this.GetType();
			return (type != null)
				? type.Name
				: base.ToString();
		}

		#endregion Methods
	}
}
