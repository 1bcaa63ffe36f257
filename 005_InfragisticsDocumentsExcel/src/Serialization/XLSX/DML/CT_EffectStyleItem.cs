/*
 * Holds one effect style: an optional 3-D scene and 3-D shape, plus an EG_EffectProperties group
 * for the other effect children. SetProperty sets the two 3-D fields directly and sends any other
 * id to the group, so the group is the fallback for every id not matched by name.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_EffectStyleItem
        : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
    {
        private CT_Scene3D scene3dField;
        private CT_Shape3D sp3dField;
        /// <summary>
        /// Created by the Group getter on first read; it stays null until then.
        /// </summary>
        private EG_EffectProperties _group;
        public CT_EffectStyleItem()
        {
        }
        public CT_Scene3D Scene3d { get { return scene3dField; } set { scene3dField = value; } }
        public CT_Shape3D Sp3d { get { return sp3dField; } set { sp3dField = value; } }
        public EG_EffectProperties Group
        {
            get
            {
                if (this._group == null)
                {
                    this._group = new EG_EffectProperties();
                }
                
                return _group; 
            }
        }
        
        /// <summary>
        /// Scene3d and Sp3d are checked first, and only other ids reach the default branch. There,
        /// reading Group creates the group even if HasProperty then rejects the id, in which case
        /// the value is discarded.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Scene3d:
                    this.Scene3d = value as CT_Scene3D;
                break;
                                        
                case ElementPropertyIds.Sp3d:
                    this.Sp3d = value as CT_Shape3D;
                break;
                
                default:
                    if(this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                    }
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

    }
}
