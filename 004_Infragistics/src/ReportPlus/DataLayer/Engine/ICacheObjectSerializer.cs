namespace Infragistics.ReportPlus.DataLayer.Engine
{
    using System;

    /// <summary>
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <seealso cref="CacheObjectSerializerBinary" />
    /// <seealso cref="CacheObjectSerializerJSON" />
    public interface ICacheObjectSerializer<T>
    {
        /// <summary>
        /// Serializes the specified o.
        /// </summary>
        /// <param name="o">The o.</param>
        /// <returns></returns>
        T Serialize(Object o);

        /// <summary>
        /// Deserializes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        Object Deserialize(T data);
    }
}
