namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using System;

    /// <summary>
    /// 
    /// </summary>
    /// <seealso cref="CacheObjectCloneBinary" />
    /// <seealso cref="CacheObjectCloneDefault" />
    /// <seealso cref="CacheObjectCloneJSON" />
    public interface ICacheObjectCloner
    {
        /// <summary>
        /// Clones the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        Object Clone(Object obj);
    }
}
