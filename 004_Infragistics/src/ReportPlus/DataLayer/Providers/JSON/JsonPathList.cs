/*
 * Tracks the path of open containers during a JSON walk as a stack of JsonPathListEntry objects.
 * The live length is _count, kept apart from the backing list. Popping only lowers _count, and
 * later pushes recycle the stale entries instead of allocating. The other methods compare paths
 * entry by entry: keeping a common prefix, blanking differing steps, testing ancestry or matching
 * dictionary keys.
 */
using System;

namespace Infragistics.ReportPlus.DataLayer.Providers.JSON {
public class JsonPathList {

    /// <summary>
    /// _entries may hold more items than _count; the extras are spares for recycling.
    /// </summary>
    CPList _entries;
    int _count;

    public JsonPathList () {
        _entries = new CPList (); _count = 0;
    }

    public void AddDictionary () {
        _count++;
        JsonPathListEntry entry;
        if ( _count > _entries.Count ) {
            entry = JsonPathListEntry.Dictionary ();
            _entries.Add ( entry );
        }
        else {
            entry = (JsonPathListEntry)_entries [ _count - 1 ];
            entry.RecycleDictionary ();
        }
    }

    public void AddArray () {
        _count++;
        JsonPathListEntry entry;
        if ( _count > _entries.Count ) {
            entry = JsonPathListEntry.Array ();
            _entries.Add ( entry );
        }
        else {
            entry = (JsonPathListEntry)_entries [ _count - 1 ];
            entry.RecycleArray ();
        }
    }

    public JsonPathListEntry Get ( int index ) {
        return (JsonPathListEntry)_entries [ index ];
    }

    public JsonPathListEntry Last {
        get => _count > 0 ? (JsonPathListEntry)_entries [ _count - 1 ] : null;
    }

    public int Count {
        get => _count;
    }

    /// <summary>
    /// Unlike RemoveLast, drops entries from i onward and sets _count to what remains.
    /// </summary>
    public void TruncateAt ( int i ) {
        _entries.RemoveRange ( i, _entries.Count - i );
        _count = _entries.Count;
    }

    public void RemoveLast () {
        _count--;
    }

    /// <summary>
    /// Shrinks this path to the prefix it shares with other, stopping at the first mismatch or
    /// where other ends. Example: a/b/c against a/x gives a.
    /// </summary>
    public void Update ( JsonPathList other ) {
        for ( int i = 0; i < _count; i++ ) {
            JsonPathListEntry one = (JsonPathListEntry)_entries [ i ];
            if ( i >= other._count || !one.AreEqual ( (JsonPathListEntry)other._entries [ i ] ) ) {
                TruncateAt ( i );
                return;
            }
        }
    }

    /// <summary>
    /// Keeps the length but turns each step that differs from other into an any entry of the same
    /// container kind. other must hold at least _count entries.
    /// </summary>
    public void UpdateWithAnys ( JsonPathList other ) {
        for ( int i = 0; i < _count; i++ ) {
            JsonPathListEntry one = (JsonPathListEntry)_entries [ i ];
            JsonPathListEntry two = (JsonPathListEntry)other._entries [ i ];
            if ( !one.AreEqual ( two ) ) {
                one.SetAsAny ();
            }
        }
    }
    
    /// <summary>
    /// At each position up to the longer length, this list's entry is tested if present, else
    /// other's. When the tested entry is a dictionary, the other side must be a dictionary with the
    /// same key; array positions are not compared.
    /// </summary>
    public bool SameDictionaryKeys ( JsonPathList other ) {
        for ( int i = 0; i < System.Math.Max ( _count, other._count ); i++ ) {
            JsonPathListEntry one = i < _count ? (JsonPathListEntry)_entries [ i ] : null;
            JsonPathListEntry two = i < other._count ? (JsonPathListEntry)other._entries [ i ] : null;
            JsonPathListEntry nonNull = one != null ? one : two;
            JsonPathListEntry otherEntry = one != null ? two : null;
            if ( nonNull.isDictionary ) {
                if ( otherEntry == null || !otherEntry.isDictionary )
                    return false;
                if ( nonNull.key != otherEntry.key )
                    return false;
            }
        }
        return true;
    }

    public JsonPathList DeepClone () {
        JsonPathList clone = new JsonPathList ();
        for ( int i = 0; i < _count; i++ ) {
            JsonPathListEntry entry = (JsonPathListEntry)_entries[i];
            clone._entries.Add( entry.ClonedMe() );
        }
        clone._count = _count;
        return clone;
    }

    public void SetCount ( int n ) {
        _count = n;
    }
    
    /// <summary>
    /// True when this path is a prefix of other; an equal path counts as its own ancestor.
    /// </summary>
    public bool AncestorOf ( JsonPathList other ) {
        if ( _count > other._count ) 
            return false;
        for ( int i = 0; i < _count; i++ ) {
            var myEntry = Get ( i );
            var otherEntry = other.Get ( i );
            if ( !myEntry.AreEqual ( otherEntry ) ) 
                return false;
        }
        return true;
    }

}
}
