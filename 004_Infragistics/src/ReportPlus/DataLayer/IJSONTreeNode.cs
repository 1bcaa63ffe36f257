/*
 * Node that serializes itself as a string-keyed JSON dictionary.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IJSONTreeNode {
        Dictionary<string, Object> ToJson();
    }
}
