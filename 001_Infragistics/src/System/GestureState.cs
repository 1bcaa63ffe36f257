/*
 * Lists a gesture's possible states, numbered explicitly from zero through five.
 */
using Newtonsoft.Json;

namespace System
{
    public enum GestureState
    {
        Possible = 0,
        Began = 1,
        Changed = 2,
        Ended = 3,
        Cancelled = 4,
        Failed = 5
    }
}
