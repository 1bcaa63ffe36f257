/*
 * Copies cached values as data tables through ClientDataTable.Copy, and throws an exception naming
 * the type for any argument that is not an IDataTable.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Engine
{
    public class CacheObjectCloner : ICacheObjectCloner
    {
        public CacheObjectCloner()
        {
        }

        public object Clone(object obj)
        {
            if (!(obj is IDataTable))
            {
                throw new Exception("Wrong argument type provided ("+obj.GetType().Name+").");
            }
            return ClientDataTable.Copy((IDataTable) obj);
        }
    }
}
