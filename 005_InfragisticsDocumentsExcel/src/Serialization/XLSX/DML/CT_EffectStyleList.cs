/*
 * Wraps a list of effect style items and converts to and from a bare List<CT_EffectStyleItem>
 * through implicit operators. SetProperty appends each EffectStyle child to the list. The
 * constructor does not create the list, so one has to be supplied through the property or the
 * conversion from a list before children are added.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using System.Collections.Generic;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_EffectStyleList
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private List<CT_EffectStyleItem> effectStyleField;
        public CT_EffectStyleList()
        {
        }
        public List<CT_EffectStyleItem> EffectStyle { get { return effectStyleField; } set { effectStyleField = value; } }
        /// <summary>
        /// Appends in arrival order and ignores other ids. A value of the wrong type is appended as
        /// null.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.EffectStyle:
                    this.EffectStyle.Add(value as CT_EffectStyleItem);
                break;
                                    
            }
        }

        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
        /// <summary>
        /// A null wrapper converts to null. Otherwise the result is the wrapped list itself, so
        /// adding to it also changes the wrapper's list.
        /// </summary>
        public static implicit operator List<CT_EffectStyleItem>(CT_EffectStyleList instance)
        {
            if(instance == null)
            {
                return null;
            }
            
            return instance.EffectStyle;
        }

        /// <summary>
        /// Wraps the given list without copying it. A null list gives a wrapper whose list is null.
        /// </summary>
        public static implicit operator CT_EffectStyleList(List<CT_EffectStyleItem> value)
        {
            CT_EffectStyleList newInst = new CT_EffectStyleList();
            newInst.effectStyleField = value;
            return newInst;
        }

    }
}
