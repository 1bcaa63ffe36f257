/*
 * Represents a PDF graphics-state object that sets stroke opacity (CA) and fill opacity (ca). It
 * is written as an indirect-object dictionary and named in resources as GS plus its index. The
 * nested HashKey compares the same two opacities by value, so it can serve as a dictionary key for
 * finding a state again when the same pair repeats.
 */
#region Using directives

using systemNS = global::System;
using Graphics = Infragistics.Documents.Reports.Graphics;
using Atoms    = Infragistics.Documents.Reports.PDF.Atoms;

#endregion // Using directives

namespace Infragistics.Documents.Reports.PDF
{
    internal class ExtGState : Object
    {
        /// <summary>
        /// Used only to form the resource name; index 3 gives "GS3".
        /// </summary>
        private int   _index;
        private float _strokeOpacity;
        private float _fillOpacity;

        public ExtGState(int index, float strokeOpacity, float fillOpacity)
        {
            _index         = index;
            _strokeOpacity = strokeOpacity;
            _fillOpacity   = fillOpacity;
        }

        public string ResourceName
        {
            get
            {
                return ("GS" + _index);
            }
        }

        public override void Write(Writer writer)
        {
            writer.Write            (_id);
            writer.Write            (" 0 obj");
            writer.Write            ((byte)10);

            Atoms.Dictionary dictionary = new Atoms.Dictionary();

            dictionary.WrapBound = 1;
            dictionary                  .Add(new Atoms.Name("Type"), new Atoms.Name("ExtGState"));
            dictionary .Add(new Atoms.Name("CA")  , new Atoms.Real(_strokeOpacity));
            dictionary .Add(new Atoms.Name("ca")  , new Atoms.Real(_fillOpacity));
            dictionary.Write(writer);

            writer.Write            ((byte)10);
            writer.Write            ("endobj");
            writer.Write            ((byte)10);
        }

        /// <summary>
        /// Holds only the opacities and not the index, so two states with equal opacities produce
        /// equal keys.
        /// </summary>
        public class HashKey
        {
            private float _strokeOpacity;
            private float _fillOpacity;

            public HashKey(float strokeOpacity, float fillOpacity)
            {
                _strokeOpacity = strokeOpacity;
                _fillOpacity   = fillOpacity;
            }

            public float FillOpacity
            {
                get
                {
                    return _fillOpacity;
                }
            }

            public float StrokeOpacity
            {
                get
                {
                    return _strokeOpacity;
                }
            }

            public override bool Equals(object key)
            {
                if (key == null)
                {
                    return false;
                }

                if (key == this)
                {
                    return true;
                }

                if (key is HashKey)
                {
                    HashKey k = (HashKey)key;

                    // This is exact float comparison, so 0.5f and 0.5000001f make different keys.
                    if (_strokeOpacity == k.StrokeOpacity &&
                        _fillOpacity   == k.FillOpacity)
                    {
                        return true;
                    }
                }

                return false;
            }

            public override int GetHashCode()
            {
                // Equal opacities give equal hashes. Shifting the fill hash right by 3 keeps a
                // swapped pair such as (0.2, 0.8) and (0.8, 0.2) from always hashing alike, as a
                // plain XOR would.
                return _strokeOpacity.GetHashCode() ^ (_fillOpacity.GetHashCode() >> 3);
            }
        }
    }
}
