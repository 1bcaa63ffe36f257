namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
	
	using DML = Infragistics.Documents.OfficeOpenXml.Core;
	
    
	///<summary>
	///Alpha Modulate Effect
	///</summary>
	internal class CT_AlphaModulateEffect: DML.ISupportSetProperty
	{
		#region Constructors
		
		///<summary>
		///Construct a new CT_AlphaModulateEffect
		///</summary>
		public CT_AlphaModulateEffect()
		{
		}
		#endregion Constructors
		
		#region Public Methods and Properties
		
		///<summary>
		///Gets/sets the current value of the Cont member
		///</summary>
		public CT_EffectContainer Cont
		{
			get
			{
				return this.contField;
			}
		
			set
			{
				this.contField = value;
			}
		}

        #region ISupportSetProperty Members

        /// <summary>
        /// Only the effect container can be set; other ids are ignored and Cont stays unchanged.
        /// Passing a value that is not a CT_EffectContainer sets Cont to null.
        /// </summary>
        public void SetProperty(DML.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case DML.ElementPropertyIds.Cont_EffectContainer:
                    this.Cont = value as CT_EffectContainer;
                    break;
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
		
		private CT_EffectContainer contField;
		#endregion //Member Variables
}
}
