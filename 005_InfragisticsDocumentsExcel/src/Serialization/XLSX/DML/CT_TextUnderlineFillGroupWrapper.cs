/*
 * Pairs an untyped Item with a lazily created EG_FillProperties group and routes SetProperty calls
 * to that group.
 */
using Infragistics.Documents.OfficeOpenXml.Core;
using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;



namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    internal class CT_TextUnderlineFillGroupWrapper : ISupportSetProperty
    {
        #region Public Properties
        private object itemField;
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        private EG_FillProperties _group;
        /// <summary>
        /// The first get creates an empty EG_FillProperties, and later gets return that same one,
        /// so this getter never returns null.
        /// </summary>
        public EG_FillProperties Group
        {
            get
            {
                if (_group == null)
                {
                    _group = new EG_FillProperties();
                }
                return _group;
            }
        }

        #endregion //Public Properties
        #region Methods


        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Ids the group does not claim are ignored. Item is never set through this path.
            if (Group.HasProperty(propId))
                Group.SetProperty(propId, value);
        }
        #endregion //Methods
        #region ToString

        /// <summary>
        /// Returns the short class name, "CT_TextUnderlineFillGroupWrapper".
        /// </summary>
        public override string ToString()
        {
            Type typeInfo = this.GetType();
            return (typeInfo != null) ? typeInfo.Name : base.ToString();
        }

        #endregion //ToString

    }
}
