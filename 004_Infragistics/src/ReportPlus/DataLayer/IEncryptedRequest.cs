/*
 * Serializes the request to a JSON dictionary, passing data through the given encriptor block.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer {
    public interface IEncryptedRequest {
        Dictionary<string, Object> ToJsonWithEncriptedData(StringForObjectBlock encriptor);
    }
}
