using System.Security.Cryptography;
using Newtonsoft.Json;

namespace Infragistics
{
    /// <summary>
    /// A Block that will return a number.  Used in determining size.
    /// </summary>
    [DontTranslate]
    public delegate double SizeListenerBlock();
    /// <summary>
    /// A Block that will return a string given an object.
    /// </summary>
    [DontTranslate]
    public delegate string StringForObjectBlock(object obj);
    /// <summary>
    /// A Block that will take a string and return a string.
    /// </summary>
    [DontTranslate]
    public delegate string StringForStringBlock(string value);
    /// <summary>
    /// A Block that will return a string given a number.
    /// </summary>
    [DontTranslate]
    public delegate string StringForLayoutNumberBlock(double value);
    /// <summary>
    /// A Block that will return a string.
    /// </summary>
    [DontTranslate]
    public delegate string StringExecutionBlock();
    /// <summary>
    /// A Block to hanlde a string.
    /// </summary>
    [DontTranslate]
    public delegate void StringBlock(string item);
    /// <summary>
    /// A Block to hanlde a string and object.
    /// </summary>
    [DontTranslate]
    public delegate void StringObjectBlock(string item, object obj);
    /// <summary>
    /// A Block to hanlde a string and bool.
    /// </summary>
    [DontTranslate]
    public delegate void StringBoolBlock(string item, bool val);
    /// <summary>
    /// A Block to hanlde a string and callback
    /// </summary>
    [DontTranslate]
    public delegate void StringListCallbackBlock(string val, ListBlock callback);
    /// <summary>
    /// A Block to hanlde a string and callback
    /// </summary>
    [DontTranslate]
    public delegate void StringStringCallbackBlock(string val, StringBlock callback);
    /// <summary>
    /// A block to take in 3 objects.
    /// </summary>
    [DontTranslate]
    public delegate void TripleObjectBlock(object item1, object item2, object item3);
    /// <summary>
    /// A Block to take in 2 objects.
    /// </summary>
    [DontTranslate]
    public delegate object TwoObjectsBlock(object item1, object item2);
    /// <summary>
    /// A Block that will take a number and return a number.
    /// </summary>
    [DontTranslate]
    public delegate double UpdateValueBlock(double item);
}
