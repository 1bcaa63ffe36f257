/*
 * Declares JSON provider enums for how a mapping is expressed and which kinds of value a JSON node
 * can hold, plus a pluggable source that pushes a JSON tree into an event handler.
 */
using Infragistics.ReportPlus.DataLayer.Api;
using Infragistics.ReportPlus.DataLayer.Util;
using System;
using System.Collections.Generic;
using Antlr4.Runtime.Misc;
using Antlr4.Runtime.Tree;
using Newtonsoft.Json;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON
{
    public enum JSONMappingType
    {
        JSONMappingTypePath,
        JSONMappingTypeDictionaryKey,
        JSONMappingTypeDictionaryValue,
        JSONMappingTypeExpression
    }
}

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    /* pluggable source of json-tree objects */
    public interface JSONTreeSource
    {
        /// <summary>
        /// Returns nothing, so any data reaches the caller only through the events sent to the
        /// handler.
        /// </summary>
        void Feed(JsonPushEventHandler eventHandler);
    }
    
    public enum JSONDataType
    {
        String,
        Number,
        Boolean,
        Null,
        Array,
        Dictionary
    }

}
