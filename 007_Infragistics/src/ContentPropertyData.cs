/*
 * Pairs a string value with its ContentPropertyType and CloudProviderType; only the value and the
 * HasProgress flag can change after construction.
 */
namespace Infragistics
{
	public class ContentPropertyData
	{
        #region Fields
        
        private string _propertyValue;

		private ContentPropertyType _contentPropertyType;

		private CloudProviderType _propertyType;

		private bool _hasProgress;
        #endregion

        #region Methods
        
        /// <summary>
        /// The propertyType argument fills ContentPropertyType and cloudProviderType fills
        /// ProviderType, so the argument names and field names are crossed; HasProgress always
        /// starts false.
        /// </summary>
        public ContentPropertyData(string propertyValue, ContentPropertyType propertyType, CloudProviderType cloudProviderType)
		{
			_propertyValue = propertyValue;
			_contentPropertyType = propertyType;
			_propertyType = cloudProviderType;
			_hasProgress = false;
		}

		#endregion

		#region Properties

		public System.String PropertyValue { get { return _propertyValue; } set { _propertyValue = value; } }

		public ContentPropertyType ContentPropertyType { get { return _contentPropertyType; } }

		public CloudProviderType ProviderType { get { return _propertyType; } }

		public bool HasProgress { get { return _hasProgress; } set { _hasProgress = value; } }

		#endregion
	}
}
