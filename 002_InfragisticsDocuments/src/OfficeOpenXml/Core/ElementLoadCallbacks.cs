using System;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    /// <summary>
    /// Represents callbacks that should be invoked after an element's attributes are loaded and its children are loaded.
    /// </summary>
    internal struct ElementLoadCallbacks
    {
        /// <summary>
        /// The callback that should be invoked after an element's attributes are loaded.
        /// </summary>
        public readonly Action<XmlPartManagerBase> OnElementLoaded;

        /// <summary>
        /// The callback that should be invoked after an element's attributes are loaded and its children are loaded.
        /// </summary>
        public readonly Action<XmlPartManagerBase> OnChildrenLoaded;

        /// <summary>
        /// Initializes a new instance of <see cref="ElementLoadCallbacks"/>.
        /// </summary>
        /// <param name="onElementLoaded">The callback that should be invoked after an element's attributes are loaded.</param>
        /// <param name="onChildrenLoaded">The callback that should be invoked after an element's attributes are loaded and its children are loaded.</param>
        public ElementLoadCallbacks(Action<XmlPartManagerBase> onElementLoaded, Action<XmlPartManagerBase> onChildrenLoaded)
        {
            // Either argument may be null, and the constructor does no null check. The fields are
            // readonly, so they cannot change after construction.
            OnElementLoaded = onElementLoaded;
            // A default(ElementLoadCallbacks) leaves both fields null, and IsEmpty reports true
            // for it.
            OnChildrenLoaded = onChildrenLoaded;
        }

        /// <summary>
        /// Indicates whether this instance is a default instance that contains no assigned callbacks.
        /// </summary>
        public bool IsEmpty { get { return OnElementLoaded == null && OnChildrenLoaded == null; } }
    }
}
