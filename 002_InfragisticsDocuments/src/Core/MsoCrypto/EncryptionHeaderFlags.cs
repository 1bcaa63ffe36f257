/*
 * Wraps a 32-bit flag word and exposes four named bits as boolean properties while keeping every
 * other bit as read. The constructor casts the whole uint and ValuesRaw casts it back, so unnamed
 * bits survive a read-write round trip and also take part in equality.
 */
using System;

namespace Infragistics.Documents.Core.MsoCrypto
{
  struct EncryptionHeaderFlags
  {
    [Flags]
    enum Values : uint
    {
      fCryptoAPI = 0x4,
      fDocProps = 0x8,
      fExternal = 0x10,
      fAES = 0x20,
    }

    Values _values;
    public EncryptionHeaderFlags(uint values) { _values = (Values)values; }

    public bool fCryptoAPI { get => _values.HasFlag(Values.fCryptoAPI); set => SetFlags(Values.fCryptoAPI, value); }
    public bool fDocProps { get => _values.HasFlag(Values.fDocProps); set => SetFlags(Values.fDocProps, value); }
    public bool fExternal { get => _values.HasFlag(Values.fExternal); set => SetFlags(Values.fExternal, value); }
    public bool fAES { get => _values.HasFlag(Values.fAES); set => SetFlags(Values.fAES, value); }

    // uint version of value for storing in the header
    public uint ValuesRaw => (uint)_values;

    public override bool Equals(object obj)
    {
      var eth = obj as EncryptionHeaderFlags?;
      return eth.HasValue && _values == eth.Value._values;
    }
    /// <summary>
    /// Sets or clears only the given bit and leaves the others as they were.
    /// </summary>
    private void SetFlags(Values value, bool set)
    {
      if (set)
        _values |= value;
      else
        _values &= ~value;
    }

    public override int GetHashCode() { return _values.GetHashCode(); }

    public static bool operator ==(EncryptionHeaderFlags a, EncryptionHeaderFlags b)
    {
      return a._values == b._values;
    }
    public static bool operator !=(EncryptionHeaderFlags a, EncryptionHeaderFlags b)
    {
      return a._values != b._values;
    }

    /// <summary>
    /// Lets a raw uint, such as a value from a reader, be assigned directly.
    /// </summary>
    public static implicit operator EncryptionHeaderFlags(uint values)
    {
      return new EncryptionHeaderFlags(values);
    }
  }
}
