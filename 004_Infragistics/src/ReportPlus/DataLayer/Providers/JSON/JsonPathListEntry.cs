/*
 * One step of a JSON path: the container kind plus the dictionary key or array index being
 * visited. The reset values, index -1 and key null, double as the any state that SetAsAny
 * produces.
 */
using System;
using Infragistics.ReportPlus.DataLayer.Engine.Util;


namespace Infragistics.ReportPlus.DataLayer.Providers.JSON {

public class JsonPathListEntry {

    public int index;
    public String key;
    public bool isArray;
    public bool isDictionary;

    public JsonPathListEntry () {
        Reset ();
    }

    public static JsonPathListEntry Dictionary () {
        return new JsonPathListEntry { isDictionary = true };
    }

    public static JsonPathListEntry Array () {
        return new JsonPathListEntry { isArray = true };
    }

    public void RecycleDictionary () {
        Reset ();
        isDictionary = true;
    }

    public void RecycleArray () {
        Reset ();
        isArray = true;
    }

    /// <summary>
    /// Keeps the container kind but clears the key or index; an entry marked as neither kind
    /// becomes an array.
    /// </summary>
    public void SetAsAny () {
        if ( isDictionary ) {
            RecycleDictionary ();
        }
        else {
            RecycleArray ();
        }
    }

    /// <summary>
    /// Dictionaries compare keys with ObjectsAreEqual. Anything else compares as an array by index,
    /// so two any array entries are equal since both hold -1.
    /// </summary>
    public bool AreEqual ( JsonPathListEntry other ) {
        if ( isDictionary ) {
            return other.isDictionary && EngineUtility.ObjectsAreEqual ( key, other.key );
        }
        else {
            return other.isArray && index == other.index;
        }
    }

    private void Reset () {
        index = -1;
        key = null;
        isArray = false;
        isDictionary = false;
    }

    public JsonPathListEntry ClonedMe () {
        return new JsonPathListEntry {isArray = isArray, isDictionary = isDictionary, index = index, key = key};
    }

    public bool SameContainer ( JsonPathListEntry other ) {
        return isDictionary ? other.isDictionary : other.isArray;
    }
}
}
