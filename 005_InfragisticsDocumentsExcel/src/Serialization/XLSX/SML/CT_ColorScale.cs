/*
 * Collects the ordered children of one color scale element. Each SetProperty call with the
 * matching id appends either a value object or a color in arrival order, so list positions follow
 * the document order.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{
    internal class CT_ColorScale : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        public CT_ColorScale()
        {
            this.Cfvo = new global::System.Collections.Generic.List<CT_Cfvo>();
            this.Color = new global::System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo>();
        }

        public global::System.Collections.Generic.List<CT_Cfvo> Cfvo
        {
            get;
            private set;
        }

        public global::System.Collections.Generic.List<Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo> Color
        {
            get;
            private set;
        }


        /// <summary>
        /// Values are added with as, so a value of another type is appended as null. Ids other than
        /// the two handled here are ignored, and nothing is ever removed or replaced.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
			switch (propId)
			{
			case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)252:  // cfvo
				this.Cfvo.Add(value as CT_Cfvo);
				break;
			case (Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds)302:  // color
				this.Color.Add(value as Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo);
				break;
			}

        }

		/// <summary>
		/// Returns a <see cref="string"/> that represents the class name.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the class name.</returns>
		public override string ToString()
		{
			System.Type thisType = this.GetType();

			if (thisType != null)
				return thisType.Name;

			return base.ToString();
		}
    }
}
