/*
 * Static entry points that give callers an IDbUtility backed by NativeDbUtility, forwarding each
 * call unchanged. File-backed instances are cached per path there; in-memory ones are not.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer.Engine.Db
{
    public class NativeDbUtilityFactory
    {
        public static IDbUtility GetNewInstance(IDataLayerContext context, string path, bool overwrite, List<Object> tables, DataLayerErrorBlock errorHandler)
        {
            return NativeDbUtility.GetNewInstance(context, path, overwrite, tables, errorHandler);
        }

        public static IDbUtility GetNewInMemoryInstance(IDataLayerContext context, List<Object> tables, DataLayerErrorBlock errorHandler)
        {
            return NativeDbUtility.GetNewInMemoryInstance(context, tables, errorHandler);
        }

        /// <summary>
        /// Always true, whatever the context.
        /// </summary>
        public static Boolean SupportsInMemory(IDataLayerContext context)
        {
            return true;
        }
    }
}
