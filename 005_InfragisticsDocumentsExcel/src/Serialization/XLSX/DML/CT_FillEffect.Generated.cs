namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	using Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Fill Effect
	///</summary>
	internal class CT_FillEffect: ISupportSetProperty
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_FillEffect
		///</summary>
		public CT_FillEffect()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets the current value of the Group member
		///</summary>
		///<seealso cref="EG_FillProperties"/>
		public EG_FillProperties Group
		{
			// Created on first access, so Group is never null for callers.
			get
			{
				if ( _group == null )
				{
					_group = new EG_FillProperties(); 
	}
				return this._group;
			}
		
		}

        #region ISupportSetProperty Members

        /// <summary>
        /// Ids the fill group does not recognise are silently ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            if ( this.Group.HasProperty(propId))
            {
                this.Group.SetProperty(propId, value);
                return;
            }
        }
        #endregion 
		/// <summary>
		/// Returns the string representation of object.
		/// </summary>
		/// <returns>The class name.</returns>
		public override string ToString( )
		{
		    System.Type type = GetType();
			return type == null ? base.ToString() : type.Name;
		}
		#endregion // Public Methods and Properties
		#region Member Variables
		private EG_FillProperties _group;
		#endregion //Member Variables
}
}
