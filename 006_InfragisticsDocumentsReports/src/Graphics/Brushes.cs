/*
 * Provides 138 named solid brushes, each built from the matching Colors value. Each brush is
 * created once and shared, and callers reach it through a static property or by string name. The
 * static constructor works in a fixed order: it creates each brush into its private field,
 * registers that same object in a dictionary keyed by name, and then calls Seal on every
 * registered brush. The properties and GetBrush only read this shared state, so a property and a
 * lookup by its name return the identical object. Nothing in the class adds, removes or replaces a
 * brush after the constructor finishes.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
    /// Declared static, so there are no instances and all state lives in static fields. The runtime
    /// runs the static constructor once per application domain, under its own lock, before any
    /// property or GetBrush is first used. Because of that, no reader can observe a half-filled
    /// dictionary or an unassigned field.
    /// </summary>
    public static class Brushes
    {
        /// <summary>
        /// Maps each color name to the same object held in that color's field; for example "Red"
        /// maps to the object in _brushRed. No comparer is passed, so keys compare by the default
        /// case-sensitive ordinal rules. The dictionary is not written after the static
        /// constructor, so concurrent reads from GetBrush need no locking.
        /// </summary>
        private static Dictionary<string, SolidColorBrush> _brushes;
        /// <summary>
        /// Runs in three ordered phases: create every brush into its field, add each field's brush
        /// to the dictionary under its name, then seal them. The order matters. Adding an entry
        /// before its field is assigned would store null under that name. Sealing before the adds
        /// would reach nothing, because the sealing loop walks the dictionary, not the fields.
        /// </summary>
        static Brushes()
        {
            // A capacity of 250 is above the 138 entries added below, so the dictionary never has
            // to grow and rehash while it is filled. More names would still fit past 250, at the
            // cost of one internal resize.
            _brushes = new Dictionary<string, SolidColorBrush>(250);

            // Phase one: each color gets its own new SolidColorBrush wrapping the matching Colors
            // value. Because every line calls the constructor separately, any two differently
            // named properties hold distinct objects, and a reference comparison between them is
            // false.
            _brushAliceBlue = new SolidColorBrush(Colors.AliceBlue);
            _brushAntiqueWhite = new SolidColorBrush(Colors.AntiqueWhite);
            _brushAquamarine = new SolidColorBrush(Colors.Aquamarine);
            _brushAzure = new SolidColorBrush(Colors.Azure);
            _brushBeige = new SolidColorBrush(Colors.Beige);
            _brushBisque = new SolidColorBrush(Colors.Bisque);
            // _brushBlack is filled like every other field; common colors get no special order.
            // The whole alphabetical list is assigned before the first dictionary entry is made,
            // which is what keeps every stored value non-null.
            _brushBlack = new SolidColorBrush(Colors.Black);
            _brushBlanchedAlmond = new SolidColorBrush(Colors.BlanchedAlmond);
            _brushBlue = new SolidColorBrush(Colors.Blue);
            _brushBlueViolet = new SolidColorBrush(Colors.BlueViolet);
            _brushBrown = new SolidColorBrush(Colors.Brown);
            _brushBurlyWood = new SolidColorBrush(Colors.BurlyWood);
            _brushCadetBlue = new SolidColorBrush(Colors.CadetBlue);
            _brushChartreuse = new SolidColorBrush(Colors.Chartreuse);
            _brushChocolate = new SolidColorBrush(Colors.Chocolate);
            _brushCoral = new SolidColorBrush(Colors.Coral);
            _brushCornflowerBlue = new SolidColorBrush(Colors.CornflowerBlue);
            _brushCornsilk = new SolidColorBrush(Colors.Cornsilk);
            _brushCrimson = new SolidColorBrush(Colors.Crimson);
            _brushCyan = new SolidColorBrush(Colors.Cyan);
            _brushDarkBlue = new SolidColorBrush(Colors.DarkBlue);
            _brushDarkCyan = new SolidColorBrush(Colors.DarkCyan);
            _brushDarkGoldenrod = new SolidColorBrush(Colors.DarkGoldenrod);
            _brushDarkGray = new SolidColorBrush(Colors.DarkGray);
            _brushDarkGreen = new SolidColorBrush(Colors.DarkGreen);
            _brushDarkKhaki = new SolidColorBrush(Colors.DarkKhaki);
            _brushDarkMagenta = new SolidColorBrush(Colors.DarkMagenta);
            _brushDarkOliveGreen = new SolidColorBrush(Colors.DarkOliveGreen);
            _brushDarkOrange = new SolidColorBrush(Colors.DarkOrange);
            _brushDarkOrchid = new SolidColorBrush(Colors.DarkOrchid);
            _brushDarkRed = new SolidColorBrush(Colors.DarkRed);
            _brushDarkSalmon = new SolidColorBrush(Colors.DarkSalmon);
            _brushDarkSeaGreen = new SolidColorBrush(Colors.DarkSeaGreen);
            _brushDarkSlateBlue = new SolidColorBrush(Colors.DarkSlateBlue);
            _brushDarkSlateGray = new SolidColorBrush(Colors.DarkSlateGray);
            _brushDarkTurquoise = new SolidColorBrush(Colors.DarkTurquoise);
            _brushDarkViolet = new SolidColorBrush(Colors.DarkViolet);
            _brushDeepPink = new SolidColorBrush(Colors.DeepPink);
            _brushDeepSkyBlue = new SolidColorBrush(Colors.DeepSkyBlue);
            _brushDimGray = new SolidColorBrush(Colors.DimGray);
            _brushDodgerBlue = new SolidColorBrush(Colors.DodgerBlue);
            _brushFirebrick = new SolidColorBrush(Colors.Firebrick);
            _brushFloralWhite = new SolidColorBrush(Colors.FloralWhite);
            _brushForestGreen = new SolidColorBrush(Colors.ForestGreen);
            _brushGainsboro = new SolidColorBrush(Colors.Gainsboro);
            _brushGhostWhite = new SolidColorBrush(Colors.GhostWhite);
            _brushGold = new SolidColorBrush(Colors.Gold);
            _brushGoldenrod = new SolidColorBrush(Colors.Goldenrod);
            _brushGray = new SolidColorBrush(Colors.Gray);
            _brushGreen = new SolidColorBrush(Colors.Green);
            _brushGreenYellow = new SolidColorBrush(Colors.GreenYellow);
            _brushHoneydew = new SolidColorBrush(Colors.Honeydew);
            _brushHotPink = new SolidColorBrush(Colors.HotPink);
            _brushIndianRed = new SolidColorBrush(Colors.IndianRed);
            _brushIndigo = new SolidColorBrush(Colors.Indigo);
            _brushIvory = new SolidColorBrush(Colors.Ivory);
            _brushKhaki = new SolidColorBrush(Colors.Khaki);
            _brushLavender = new SolidColorBrush(Colors.Lavender);
            _brushLavenderBlush = new SolidColorBrush(Colors.LavenderBlush);
            _brushLawnGreen = new SolidColorBrush(Colors.LawnGreen);
            _brushLemonChiffon = new SolidColorBrush(Colors.LemonChiffon);
            _brushLightBlue = new SolidColorBrush(Colors.LightBlue);
            _brushLightCoral = new SolidColorBrush(Colors.LightCoral);
            _brushLightCyan = new SolidColorBrush(Colors.LightCyan);
            _brushLightGoldenrodYellow = new SolidColorBrush(Colors.LightGoldenrodYellow);
            _brushLightGray = new SolidColorBrush(Colors.LightGray);
            _brushLightGreen = new SolidColorBrush(Colors.LightGreen);
            _brushLightPink = new SolidColorBrush(Colors.LightPink);
            _brushLightSalmon = new SolidColorBrush(Colors.LightSalmon);
            _brushLightSeaGreen = new SolidColorBrush(Colors.LightSeaGreen);
            _brushLightSkyBlue = new SolidColorBrush(Colors.LightSkyBlue);
            _brushLightSlateGray = new SolidColorBrush(Colors.LightSlateGray);
            _brushLightSteelBlue = new SolidColorBrush(Colors.LightSteelBlue);
            _brushLightYellow = new SolidColorBrush(Colors.LightYellow);
            _brushLime = new SolidColorBrush(Colors.Lime);
            _brushLimeGreen = new SolidColorBrush(Colors.LimeGreen);
            _brushLinen = new SolidColorBrush(Colors.Linen);
            _brushMagenta = new SolidColorBrush(Colors.Magenta);
            _brushMaroon = new SolidColorBrush(Colors.Maroon);
            _brushMediumAquamarine = new SolidColorBrush(Colors.MediumAquamarine);
            _brushMediumBlue = new SolidColorBrush(Colors.MediumBlue);
            _brushMediumOrchid = new SolidColorBrush(Colors.MediumOrchid);
            _brushMediumPurple = new SolidColorBrush(Colors.MediumPurple);
            _brushMediumSeaGreen = new SolidColorBrush(Colors.MediumSeaGreen);
            _brushMediumSlateBlue = new SolidColorBrush(Colors.MediumSlateBlue);
            _brushMediumSpringGreen = new SolidColorBrush(Colors.MediumSpringGreen);
            _brushMediumTurquoise = new SolidColorBrush(Colors.MediumTurquoise);
            _brushMediumVioletRed = new SolidColorBrush(Colors.MediumVioletRed);
            _brushMidnightBlue = new SolidColorBrush(Colors.MidnightBlue);
            _brushMintCream = new SolidColorBrush(Colors.MintCream);
            _brushMistyRose = new SolidColorBrush(Colors.MistyRose);
            _brushMoccasin = new SolidColorBrush(Colors.Moccasin);
            _brushNavajoWhite = new SolidColorBrush(Colors.NavajoWhite);
            _brushNavy = new SolidColorBrush(Colors.Navy);
            _brushOldLace = new SolidColorBrush(Colors.OldLace);
            _brushOlive = new SolidColorBrush(Colors.Olive);
            _brushOliveDrab = new SolidColorBrush(Colors.OliveDrab);
            _brushOrange = new SolidColorBrush(Colors.Orange);
            _brushOrangeRed = new SolidColorBrush(Colors.OrangeRed);
            _brushOrchid = new SolidColorBrush(Colors.Orchid);
            _brushPaleGoldenrod = new SolidColorBrush(Colors.PaleGoldenrod);
            _brushPaleGreen = new SolidColorBrush(Colors.PaleGreen);
            _brushPaleTurquoise = new SolidColorBrush(Colors.PaleTurquoise);
            _brushPaleVioletRed = new SolidColorBrush(Colors.PaleVioletRed);
            _brushPapayaWhip = new SolidColorBrush(Colors.PapayaWhip);
            _brushPeachPuff = new SolidColorBrush(Colors.PeachPuff);
            _brushPeru = new SolidColorBrush(Colors.Peru);
            _brushPink = new SolidColorBrush(Colors.Pink);
            _brushPlum = new SolidColorBrush(Colors.Plum);
            _brushPowderBlue = new SolidColorBrush(Colors.PowderBlue);
            _brushPurple = new SolidColorBrush(Colors.Purple);
            _brushRed = new SolidColorBrush(Colors.Red);
            _brushRosyBrown = new SolidColorBrush(Colors.RosyBrown);
            _brushRoyalBlue = new SolidColorBrush(Colors.RoyalBlue);
            _brushSaddleBrown = new SolidColorBrush(Colors.SaddleBrown);
            _brushSalmon = new SolidColorBrush(Colors.Salmon);
            _brushSandyBrown = new SolidColorBrush(Colors.SandyBrown);
            _brushSeaGreen = new SolidColorBrush(Colors.SeaGreen);
            _brushSeaShell = new SolidColorBrush(Colors.SeaShell);
            _brushSienna = new SolidColorBrush(Colors.Sienna);
            _brushSilver = new SolidColorBrush(Colors.Silver);
            _brushSkyBlue = new SolidColorBrush(Colors.SkyBlue);
            _brushSlateBlue = new SolidColorBrush(Colors.SlateBlue);
            _brushSlateGray = new SolidColorBrush(Colors.SlateGray);
            _brushSnow = new SolidColorBrush(Colors.Snow);
            _brushSpringGreen = new SolidColorBrush(Colors.SpringGreen);
            _brushSteelBlue = new SolidColorBrush(Colors.SteelBlue);
            _brushTan = new SolidColorBrush(Colors.Tan);
            _brushTeal = new SolidColorBrush(Colors.Teal);
            _brushThistle = new SolidColorBrush(Colors.Thistle);
            _brushTomato = new SolidColorBrush(Colors.Tomato);
            _brushTurquoise = new SolidColorBrush(Colors.Turquoise);
            _brushViolet = new SolidColorBrush(Colors.Violet);
            _brushWheat = new SolidColorBrush(Colors.Wheat);
            _brushWhite = new SolidColorBrush(Colors.White);
            _brushWhiteSmoke = new SolidColorBrush(Colors.WhiteSmoke);
            _brushYellow = new SolidColorBrush(Colors.Yellow);
            _brushYellowGreen = new SolidColorBrush(Colors.YellowGreen);

            // Phase two: each key must be spelled exactly as GetBrush callers will pass it, since
            // lookups are case-sensitive; for example "Firebrick" has a lower-case b and
            // "SeaShell" a capital S. Add throws ArgumentException on a repeated key. Inside a
            // static constructor that becomes a TypeInitializationException on the first use of
            // Brushes, so a new name must not repeat one already here.
            _brushes.Add("AliceBlue", _brushAliceBlue);
            _brushes.Add("AntiqueWhite", _brushAntiqueWhite);
            _brushes.Add("Aquamarine", _brushAquamarine);
            _brushes.Add("Azure", _brushAzure);
            _brushes.Add("Beige", _brushBeige);
            _brushes.Add("Bisque", _brushBisque);
            _brushes.Add("Black", _brushBlack);
            _brushes.Add("BlanchedAlmond", _brushBlanchedAlmond);
            _brushes.Add("Blue", _brushBlue);
            _brushes.Add("BlueViolet", _brushBlueViolet);
            _brushes.Add("Brown", _brushBrown);
            // The key "BurlyWood" keeps the capital W of the field name, so GetBrush("Burlywood")
            // misses and returns null.
            _brushes.Add("BurlyWood", _brushBurlyWood);
            _brushes.Add("CadetBlue", _brushCadetBlue);
            _brushes.Add("Chartreuse", _brushChartreuse);
            _brushes.Add("Chocolate", _brushChocolate);
            _brushes.Add("Coral", _brushCoral);
            _brushes.Add("CornflowerBlue", _brushCornflowerBlue);
            _brushes.Add("Cornsilk", _brushCornsilk);
            _brushes.Add("Crimson", _brushCrimson);
            _brushes.Add("Cyan", _brushCyan);
            _brushes.Add("DarkBlue", _brushDarkBlue);
            _brushes.Add("DarkCyan", _brushDarkCyan);
            _brushes.Add("DarkGoldenrod", _brushDarkGoldenrod);
            _brushes.Add("DarkGray", _brushDarkGray);
            _brushes.Add("DarkGreen", _brushDarkGreen);
            _brushes.Add("DarkKhaki", _brushDarkKhaki);
            _brushes.Add("DarkMagenta", _brushDarkMagenta);
            _brushes.Add("DarkOliveGreen", _brushDarkOliveGreen);
            _brushes.Add("DarkOrange", _brushDarkOrange);
            _brushes.Add("DarkOrchid", _brushDarkOrchid);
            _brushes.Add("DarkRed", _brushDarkRed);
            _brushes.Add("DarkSalmon", _brushDarkSalmon);
            _brushes.Add("DarkSeaGreen", _brushDarkSeaGreen);
            _brushes.Add("DarkSlateBlue", _brushDarkSlateBlue);
            _brushes.Add("DarkSlateGray", _brushDarkSlateGray);
            _brushes.Add("DarkTurquoise", _brushDarkTurquoise);
            _brushes.Add("DarkViolet", _brushDarkViolet);
            _brushes.Add("DeepPink", _brushDeepPink);
            _brushes.Add("DeepSkyBlue", _brushDeepSkyBlue);
            _brushes.Add("DimGray", _brushDimGray);
            _brushes.Add("DodgerBlue", _brushDodgerBlue);
            _brushes.Add("Firebrick", _brushFirebrick);
            _brushes.Add("FloralWhite", _brushFloralWhite);
            _brushes.Add("ForestGreen", _brushForestGreen);
            // "Gainsboro" and the Goldenrod family keys below use a lower-case r in "rod"
            // ("Goldenrod", "DarkGoldenrod", "PaleGoldenrod", "LightGoldenrodYellow"). A caller
            // passing "GoldenRod" gets null.
            _brushes.Add("Gainsboro", _brushGainsboro);
            _brushes.Add("GhostWhite", _brushGhostWhite);
            _brushes.Add("Gold", _brushGold);
            _brushes.Add("Goldenrod", _brushGoldenrod);
            _brushes.Add("Gray", _brushGray);
            _brushes.Add("Green", _brushGreen);
            _brushes.Add("GreenYellow", _brushGreenYellow);
            _brushes.Add("Honeydew", _brushHoneydew);
            _brushes.Add("HotPink", _brushHotPink);
            _brushes.Add("IndianRed", _brushIndianRed);
            _brushes.Add("Indigo", _brushIndigo);
            _brushes.Add("Ivory", _brushIvory);
            _brushes.Add("Khaki", _brushKhaki);
            _brushes.Add("Lavender", _brushLavender);
            _brushes.Add("LavenderBlush", _brushLavenderBlush);
            _brushes.Add("LawnGreen", _brushLawnGreen);
            _brushes.Add("LemonChiffon", _brushLemonChiffon);
            _brushes.Add("LightBlue", _brushLightBlue);
            _brushes.Add("LightCoral", _brushLightCoral);
            _brushes.Add("LightCyan", _brushLightCyan);
            _brushes.Add("LightGoldenrodYellow", _brushLightGoldenrodYellow);
            _brushes.Add("LightGray", _brushLightGray);
            _brushes.Add("LightGreen", _brushLightGreen);
            _brushes.Add("LightPink", _brushLightPink);
            _brushes.Add("LightSalmon", _brushLightSalmon);
            _brushes.Add("LightSeaGreen", _brushLightSeaGreen);
            _brushes.Add("LightSkyBlue", _brushLightSkyBlue);
            _brushes.Add("LightSlateGray", _brushLightSlateGray);
            _brushes.Add("LightSteelBlue", _brushLightSteelBlue);
            _brushes.Add("LightYellow", _brushLightYellow);
            _brushes.Add("Lime", _brushLime);
            _brushes.Add("LimeGreen", _brushLimeGreen);
            _brushes.Add("Linen", _brushLinen);
            _brushes.Add("Magenta", _brushMagenta);
            _brushes.Add("Maroon", _brushMaroon);
            _brushes.Add("MediumAquamarine", _brushMediumAquamarine);
            _brushes.Add("MediumBlue", _brushMediumBlue);
            _brushes.Add("MediumOrchid", _brushMediumOrchid);
            _brushes.Add("MediumPurple", _brushMediumPurple);
            _brushes.Add("MediumSeaGreen", _brushMediumSeaGreen);
            _brushes.Add("MediumSlateBlue", _brushMediumSlateBlue);
            _brushes.Add("MediumSpringGreen", _brushMediumSpringGreen);
            _brushes.Add("MediumTurquoise", _brushMediumTurquoise);
            _brushes.Add("MediumVioletRed", _brushMediumVioletRed);
            _brushes.Add("MidnightBlue", _brushMidnightBlue);
            _brushes.Add("MintCream", _brushMintCream);
            _brushes.Add("MistyRose", _brushMistyRose);
            _brushes.Add("Moccasin", _brushMoccasin);
            _brushes.Add("NavajoWhite", _brushNavajoWhite);
            _brushes.Add("Navy", _brushNavy);
            _brushes.Add("OldLace", _brushOldLace);
            _brushes.Add("Olive", _brushOlive);
            _brushes.Add("OliveDrab", _brushOliveDrab);
            _brushes.Add("Orange", _brushOrange);
            _brushes.Add("OrangeRed", _brushOrangeRed);
            _brushes.Add("Orchid", _brushOrchid);
            _brushes.Add("PaleGoldenrod", _brushPaleGoldenrod);
            _brushes.Add("PaleGreen", _brushPaleGreen);
            _brushes.Add("PaleTurquoise", _brushPaleTurquoise);
            _brushes.Add("PaleVioletRed", _brushPaleVioletRed);
            _brushes.Add("PapayaWhip", _brushPapayaWhip);
            _brushes.Add("PeachPuff", _brushPeachPuff);
            _brushes.Add("Peru", _brushPeru);
            _brushes.Add("Pink", _brushPink);
            _brushes.Add("Plum", _brushPlum);
            _brushes.Add("PowderBlue", _brushPowderBlue);
            _brushes.Add("Purple", _brushPurple);
            _brushes.Add("Red", _brushRed);
            _brushes.Add("RosyBrown", _brushRosyBrown);
            _brushes.Add("RoyalBlue", _brushRoyalBlue);
            _brushes.Add("SaddleBrown", _brushSaddleBrown);
            _brushes.Add("Salmon", _brushSalmon);
            _brushes.Add("SandyBrown", _brushSandyBrown);
            _brushes.Add("SeaGreen", _brushSeaGreen);
            _brushes.Add("SeaShell", _brushSeaShell);
            _brushes.Add("Sienna", _brushSienna);
            _brushes.Add("Silver", _brushSilver);
            _brushes.Add("SkyBlue", _brushSkyBlue);
            _brushes.Add("SlateBlue", _brushSlateBlue);
            _brushes.Add("SlateGray", _brushSlateGray);
            _brushes.Add("Snow", _brushSnow);
            _brushes.Add("SpringGreen", _brushSpringGreen);
            _brushes.Add("SteelBlue", _brushSteelBlue);
            _brushes.Add("Tan", _brushTan);
            _brushes.Add("Teal", _brushTeal);
            _brushes.Add("Thistle", _brushThistle);
            _brushes.Add("Tomato", _brushTomato);
            _brushes.Add("Turquoise", _brushTurquoise);
            _brushes.Add("Violet", _brushViolet);
            _brushes.Add("Wheat", _brushWheat);
            _brushes.Add("White", _brushWhite);
            _brushes.Add("WhiteSmoke", _brushWhiteSmoke);
            _brushes.Add("Yellow", _brushYellow);
            _brushes.Add("YellowGreen", _brushYellowGreen);
            // Phase three: Seal is called once on each dictionary value. All 138 fields were added
            // above, so every brush exposed by a property is sealed too. The loop reads values
            // through the indexer and replaces no entry, so enumerating Keys while it runs does
            // not throw. A brush created in phase one but left out of phase two would stay
            // unsealed.
            foreach (string key in _brushes.Keys)
                _brushes[key].Seal();
        }

        /// <summary>
        /// Resolves a color name to its shared, sealed brush, or returns null when the name is null
        /// or is not a key, so callers must test the result for null. Matching is exact: "Red"
        /// returns the same object as the Red property, while "red", " Red" and "RED" all return
        /// null.
        /// </summary>
        public static SolidColorBrush GetBrush(string name)
        {
            // This guard is required because Dictionary.ContainsKey throws ArgumentNullException
            // for a null key. With it, GetBrush(null) yields null like any unknown name.
            if (name == null)
                return null;

            // ContainsKey and the indexer use the same comparer, so a name that passes the check
            // is always found by the indexer. The dictionary is never written after construction,
            // so the entry cannot disappear between the two lookups, even across threads.
            if (_brushes.ContainsKey(name))
                return _brushes[name];

            // Reached for any name outside the 138 keys, for example "Grey", "DarkGrey" or
            // "Transparent". Only the "Gray" spellings are registered.
            return null;
        }


        /// <summary>
        /// Each backing field like this one is private and assigned only in the static constructor,
        /// so code outside the class cannot replace the brush reference. The getter below hands out
        /// this single object on every call.
        /// </summary>
        private static SolidColorBrush _brushAliceBlue;
        /// <summary>
        /// Returns the same reference on every call, so Brushes.AliceBlue == Brushes.AliceBlue
        /// holds by reference, and so does Brushes.AliceBlue == GetBrush("AliceBlue"). Seal has
        /// already been called on it before any caller can read it.
        /// </summary>
        public static SolidColorBrush AliceBlue
        {
            get { return _brushAliceBlue; }
        }


        private static SolidColorBrush _brushAntiqueWhite;
        public static SolidColorBrush AntiqueWhite
        {
            get { return _brushAntiqueWhite; }
        }

        private static SolidColorBrush _brushAquamarine;
        public static SolidColorBrush Aquamarine
        {
            get { return _brushAquamarine; }
        }


        private static SolidColorBrush _brushAzure;
        public static SolidColorBrush Azure
        {
            get { return _brushAzure; }
        }

        private static SolidColorBrush _brushBeige;
        public static SolidColorBrush Beige
        {
            get { return _brushBeige; }
        }

        private static SolidColorBrush _brushBisque;
        public static SolidColorBrush Bisque
        {
            get { return _brushBisque; }
        }
        
        private static SolidColorBrush _brushBlack;
        /// <summary>
        /// If no other member of Brushes has been used yet, reading this property triggers the
        /// static constructor first. After that, the getter only returns the stored field, which
        /// the constructor always assigns, so it does not return null.
        /// </summary>
        public static SolidColorBrush Black
        {
            get { return _brushBlack; }
        }

        private static SolidColorBrush _brushBlanchedAlmond;
        public static SolidColorBrush BlanchedAlmond
        {
            get { return _brushBlanchedAlmond; }
        }


        private static SolidColorBrush _brushBlue;
        /// <summary>
        /// Shares its object with GetBrush("Blue") but not with BlueViolet, CadetBlue or any other
        /// name containing Blue. Each of those came from its own constructor call, so reference
        /// comparison between them is false.
        /// </summary>
        public static SolidColorBrush Blue
        {
            get { return _brushBlue; }
        }


        private static SolidColorBrush _brushBlueViolet;
        public static SolidColorBrush BlueViolet
        {
            get { return _brushBlueViolet; }
        }

        
        private static SolidColorBrush _brushBrown;
        public static SolidColorBrush Brown
        {
            get { return _brushBrown; }
        }


        private static SolidColorBrush _brushBurlyWood;
        public static SolidColorBrush BurlyWood
        {
            get { return _brushBurlyWood; }
        }


        private static SolidColorBrush _brushCadetBlue;
        public static SolidColorBrush CadetBlue
        {
            get { return _brushCadetBlue; }
        }


        private static SolidColorBrush _brushChartreuse;
        /// <summary>
        /// Like every property here, this is read-only: there is no setter, so assigning
        /// Brushes.Chartreuse does not compile. The only way to change the brush it returns is to
        /// edit the static constructor.
        /// </summary>
        public static SolidColorBrush Chartreuse
        {
            get { return _brushChartreuse; }
        }

        private static SolidColorBrush _brushChocolate;
        public static SolidColorBrush Chocolate
        {
            get { return _brushChocolate; }
        }

        private static SolidColorBrush _brushCoral;
        public static SolidColorBrush Coral
        {
            get { return _brushCoral; }
        }

        private static SolidColorBrush _brushCornflowerBlue;
        public static SolidColorBrush CornflowerBlue
        {
            get { return _brushCornflowerBlue; }
        }

        private static SolidColorBrush _brushCornsilk;
        public static SolidColorBrush Cornsilk
        {
            get { return _brushCornsilk; }
        }

        private static SolidColorBrush _brushCrimson;
        public static SolidColorBrush Crimson
        {
            get { return _brushCrimson; }
        }

        private static SolidColorBrush _brushCyan;
        public static SolidColorBrush Cyan
        {
            get { return _brushCyan; }
        }

        private static SolidColorBrush _brushDarkBlue;
        public static SolidColorBrush DarkBlue
        {
            get { return _brushDarkBlue; }
        }

        private static SolidColorBrush _brushDarkCyan;
        public static SolidColorBrush DarkCyan
        {
            get { return _brushDarkCyan; }
        }

        private static SolidColorBrush _brushDarkGoldenrod;
        public static SolidColorBrush DarkGoldenrod
        {
            get { return _brushDarkGoldenrod; }
        }

        private static SolidColorBrush _brushDarkGray;
        /// <summary>
        /// The name uses the Gray spelling, matching the dictionary key "DarkGray".
        /// GetBrush("DarkGrey") therefore returns null, while this property and
        /// GetBrush("DarkGray") return the same object.
        /// </summary>
        public static SolidColorBrush DarkGray
        {
            get { return _brushDarkGray; }
        }

        private static SolidColorBrush _brushDarkGreen;
        public static SolidColorBrush DarkGreen
        {
            get { return _brushDarkGreen; }
        }

        private static SolidColorBrush _brushDarkKhaki;
        public static SolidColorBrush DarkKhaki
        {
            get { return _brushDarkKhaki; }
        }

        private static SolidColorBrush _brushDarkMagenta;
        public static SolidColorBrush DarkMagenta
        {
            get { return _brushDarkMagenta; }
        }

        private static SolidColorBrush _brushDarkOliveGreen;
        public static SolidColorBrush DarkOliveGreen
        {
            get { return _brushDarkOliveGreen; }
        }

        private static SolidColorBrush _brushDarkOrange;
        public static SolidColorBrush DarkOrange
        {
            get { return _brushDarkOrange; }
        }

        private static SolidColorBrush _brushDarkOrchid;
        public static SolidColorBrush DarkOrchid
        {
            get { return _brushDarkOrchid; }
        }

        private static SolidColorBrush _brushDarkRed;
        public static SolidColorBrush DarkRed
        {
            get { return _brushDarkRed; }
        }

        private static SolidColorBrush _brushDarkSalmon;
        public static SolidColorBrush DarkSalmon
        {
            get { return _brushDarkSalmon; }
        }

        private static SolidColorBrush _brushDarkSeaGreen;
        public static SolidColorBrush DarkSeaGreen
        {
            get { return _brushDarkSeaGreen; }
        }

        private static SolidColorBrush _brushDarkSlateBlue;
        public static SolidColorBrush DarkSlateBlue
        {
            get { return _brushDarkSlateBlue; }
        }

        private static SolidColorBrush _brushDarkSlateGray;
        public static SolidColorBrush DarkSlateGray
        {
            get { return _brushDarkSlateGray; }
        }

        private static SolidColorBrush _brushDarkTurquoise;
        public static SolidColorBrush DarkTurquoise
        {
            get { return _brushDarkTurquoise; }
        }

        private static SolidColorBrush _brushDarkViolet;
        public static SolidColorBrush DarkViolet
        {
            get { return _brushDarkViolet; }
        }

        private static SolidColorBrush _brushDeepPink;
        public static SolidColorBrush DeepPink
        {
            get { return _brushDeepPink; }
        }

        private static SolidColorBrush _brushDeepSkyBlue;
        public static SolidColorBrush DeepSkyBlue
        {
            get { return _brushDeepSkyBlue; }
        }

        private static SolidColorBrush _brushDimGray;
        public static SolidColorBrush DimGray
        {
            get { return _brushDimGray; }
        }

        private static SolidColorBrush _brushDodgerBlue;
        public static SolidColorBrush DodgerBlue
        {
            get { return _brushDodgerBlue; }
        }

        private static SolidColorBrush _brushFirebrick;
        /// <summary>
        /// The dictionary key for this field is "Firebrick", not "FireBrick", mirroring the
        /// property name. The property and the key must change together, or the property and
        /// GetBrush would stop agreeing.
        /// </summary>
        public static SolidColorBrush Firebrick
        {
            get { return _brushFirebrick; }
        }

        private static SolidColorBrush _brushFloralWhite;
        public static SolidColorBrush FloralWhite
        {
            get { return _brushFloralWhite; }
        }

        private static SolidColorBrush _brushForestGreen;
        public static SolidColorBrush ForestGreen
        {
            get { return _brushForestGreen; }
        }

        private static SolidColorBrush _brushGainsboro;
        public static SolidColorBrush Gainsboro
        {
            get { return _brushGainsboro; }
        }

        private static SolidColorBrush _brushGhostWhite;
        public static SolidColorBrush GhostWhite
        {
            get { return _brushGhostWhite; }
        }

        private static SolidColorBrush _brushGold;
        public static SolidColorBrush Gold
        {
            get { return _brushGold; }
        }

        private static SolidColorBrush _brushGoldenrod;
        /// <summary>
        /// Returns the object registered under "Goldenrod". DarkGoldenrod, PaleGoldenrod and
        /// LightGoldenrodYellow each hold separate brushes, each under its own full key.
        /// </summary>
        public static SolidColorBrush Goldenrod
        {
            get { return _brushGoldenrod; }
        }

        private static SolidColorBrush _brushGray;
        public static SolidColorBrush Gray
        {
            get { return _brushGray; }
        }

        private static SolidColorBrush _brushGreen;
        public static SolidColorBrush Green
        {
            get { return _brushGreen; }
        }

        private static SolidColorBrush _brushGreenYellow;
        public static SolidColorBrush GreenYellow
        {
            get { return _brushGreenYellow; }
        }

        private static SolidColorBrush _brushHoneydew;
        /// <summary>
        /// Registered under "Honeydew" with a lower-case d. GetBrush("HoneyDew") returns null even
        /// though the words match ignoring case.
        /// </summary>
        public static SolidColorBrush Honeydew
        {
            get { return _brushHoneydew; }
        }

        private static SolidColorBrush _brushHotPink;
        public static SolidColorBrush HotPink
        {
            get { return _brushHotPink; }
        }

        private static SolidColorBrush _brushIndianRed;
        public static SolidColorBrush IndianRed
        {
            get { return _brushIndianRed; }
        }

        private static SolidColorBrush _brushIndigo;
        public static SolidColorBrush Indigo
        {
            get { return _brushIndigo; }
        }

        private static SolidColorBrush _brushIvory;
        public static SolidColorBrush Ivory
        {
            get { return _brushIvory; }
        }

        private static SolidColorBrush _brushKhaki;
        public static SolidColorBrush Khaki
        {
            get { return _brushKhaki; }
        }

        private static SolidColorBrush _brushLavender;
        public static SolidColorBrush Lavender
        {
            get { return _brushLavender; }
        }

        private static SolidColorBrush _brushLavenderBlush;
        public static SolidColorBrush LavenderBlush
        {
            get { return _brushLavenderBlush; }
        }

        private static SolidColorBrush _brushLawnGreen;
        public static SolidColorBrush LawnGreen
        {
            get { return _brushLawnGreen; }
        }

        private static SolidColorBrush _brushLemonChiffon;
        public static SolidColorBrush LemonChiffon
        {
            get { return _brushLemonChiffon; }
        }

        private static SolidColorBrush _brushLightBlue;
        public static SolidColorBrush LightBlue
        {
            get { return _brushLightBlue; }
        }

        private static SolidColorBrush _brushLightCoral;
        public static SolidColorBrush LightCoral
        {
            get { return _brushLightCoral; }
        }

        private static SolidColorBrush _brushLightCyan;
        public static SolidColorBrush LightCyan
        {
            get { return _brushLightCyan; }
        }

        private static SolidColorBrush _brushLightGoldenrodYellow;
        /// <summary>
        /// Holds the brush with the longest key in the set, "LightGoldenrodYellow", which is 20
        /// characters. GetBrush needs every character to match, including case, to return this
        /// object.
        /// </summary>
        public static SolidColorBrush LightGoldenrodYellow
        {
            get { return _brushLightGoldenrodYellow; }
        }

        private static SolidColorBrush _brushLightGray;
        public static SolidColorBrush LightGray
        {
            get { return _brushLightGray; }
        }

        private static SolidColorBrush _brushLightGreen;
        public static SolidColorBrush LightGreen
        {
            get { return _brushLightGreen; }
        }

        private static SolidColorBrush _brushLightPink;
        public static SolidColorBrush LightPink
        {
            get { return _brushLightPink; }
        }

        private static SolidColorBrush _brushLightSalmon;
        public static SolidColorBrush LightSalmon
        {
            get { return _brushLightSalmon; }
        }

        private static SolidColorBrush _brushLightSeaGreen;
        public static SolidColorBrush LightSeaGreen
        {
            get { return _brushLightSeaGreen; }
        }

        private static SolidColorBrush _brushLightSkyBlue;
        public static SolidColorBrush LightSkyBlue
        {
            get { return _brushLightSkyBlue; }
        }

        private static SolidColorBrush _brushLightSlateGray;
        public static SolidColorBrush LightSlateGray
        {
            get { return _brushLightSlateGray; }
        }

        private static SolidColorBrush _brushLightSteelBlue;
        public static SolidColorBrush LightSteelBlue
        {
            get { return _brushLightSteelBlue; }
        }

        private static SolidColorBrush _brushLightYellow;
        public static SolidColorBrush LightYellow
        {
            get { return _brushLightYellow; }
        }

        private static SolidColorBrush _brushLime;
        /// <summary>
        /// Lime and LimeGreen are separate keys. GetBrush("Lime") returns this object and never
        /// LimeGreen, because dictionary lookup compares whole strings, not prefixes.
        /// </summary>
        public static SolidColorBrush Lime
        {
            get { return _brushLime; }
        }

        private static SolidColorBrush _brushLimeGreen;
        public static SolidColorBrush LimeGreen
        {
            get { return _brushLimeGreen; }
        }

        private static SolidColorBrush _brushLinen;
        public static SolidColorBrush Linen
        {
            get { return _brushLinen; }
        }

        private static SolidColorBrush _brushMagenta;
        /// <summary>
        /// Returns the brush wrapping Colors.Magenta. A lookup of "Fuchsia" is not among the 138
        /// keys and returns null, because only names listed in the static constructor are
        /// registered.
        /// </summary>
        public static SolidColorBrush Magenta
        {
            get { return _brushMagenta; }
        }

        private static SolidColorBrush _brushMaroon;
        public static SolidColorBrush Maroon
        {
            get { return _brushMaroon; }
        }

        private static SolidColorBrush _brushMediumAquamarine;
        public static SolidColorBrush MediumAquamarine
        {
            get { return _brushMediumAquamarine; }
        }

        private static SolidColorBrush _brushMediumBlue;
        public static SolidColorBrush MediumBlue
        {
            get { return _brushMediumBlue; }
        }

        private static SolidColorBrush _brushMediumOrchid;
        public static SolidColorBrush MediumOrchid
        {
            get { return _brushMediumOrchid; }
        }

        private static SolidColorBrush _brushMediumPurple;
        public static SolidColorBrush MediumPurple
        {
            get { return _brushMediumPurple; }
        }

        private static SolidColorBrush _brushMediumSeaGreen;
        public static SolidColorBrush MediumSeaGreen
        {
            get { return _brushMediumSeaGreen; }
        }

        private static SolidColorBrush _brushMediumSlateBlue;
        public static SolidColorBrush MediumSlateBlue
        {
            get { return _brushMediumSlateBlue; }
        }

        private static SolidColorBrush _brushMediumSpringGreen;
        public static SolidColorBrush MediumSpringGreen
        {
            get { return _brushMediumSpringGreen; }
        }

        private static SolidColorBrush _brushMediumTurquoise;
        public static SolidColorBrush MediumTurquoise
        {
            get { return _brushMediumTurquoise; }
        }

        private static SolidColorBrush _brushMediumVioletRed;
        public static SolidColorBrush MediumVioletRed
        {
            get { return _brushMediumVioletRed; }
        }

        private static SolidColorBrush _brushMidnightBlue;
        public static SolidColorBrush MidnightBlue
        {
            get { return _brushMidnightBlue; }
        }

        private static SolidColorBrush _brushMintCream;
        public static SolidColorBrush MintCream
        {
            get { return _brushMintCream; }
        }

        private static SolidColorBrush _brushMistyRose;
        public static SolidColorBrush MistyRose
        {
            get { return _brushMistyRose; }
        }

        private static SolidColorBrush _brushMoccasin;
        public static SolidColorBrush Moccasin
        {
            get { return _brushMoccasin; }
        }

        private static SolidColorBrush _brushNavajoWhite;
        public static SolidColorBrush NavajoWhite
        {
            get { return _brushNavajoWhite; }
        }

        private static SolidColorBrush _brushNavy;
        /// <summary>
        /// Short keys such as "Navy", "Tan", "Red" and "Peru" work like the long ones.
        /// GetBrush("Navy") hands back this exact object, and any extra whitespace makes the lookup
        /// miss.
        /// </summary>
        public static SolidColorBrush Navy
        {
            get { return _brushNavy; }
        }

        private static SolidColorBrush _brushOldLace;
        public static SolidColorBrush OldLace
        {
            get { return _brushOldLace; }
        }

        private static SolidColorBrush _brushOlive;
        public static SolidColorBrush Olive
        {
            get { return _brushOlive; }
        }

        private static SolidColorBrush _brushOliveDrab;
        public static SolidColorBrush OliveDrab
        {
            get { return _brushOliveDrab; }
        }

        private static SolidColorBrush _brushOrange;
        public static SolidColorBrush Orange
        {
            get { return _brushOrange; }
        }

        private static SolidColorBrush _brushOrangeRed;
        public static SolidColorBrush OrangeRed
        {
            get { return _brushOrangeRed; }
        }

        private static SolidColorBrush _brushOrchid;
        public static SolidColorBrush Orchid
        {
            get { return _brushOrchid; }
        }

        private static SolidColorBrush _brushPaleGoldenrod;
        public static SolidColorBrush PaleGoldenrod
        {
            get { return _brushPaleGoldenrod; }
        }

        private static SolidColorBrush _brushPaleGreen;
        public static SolidColorBrush PaleGreen
        {
            get { return _brushPaleGreen; }
        }

        private static SolidColorBrush _brushPaleTurquoise;
        public static SolidColorBrush PaleTurquoise
        {
            get { return _brushPaleTurquoise; }
        }

        private static SolidColorBrush _brushPaleVioletRed;
        public static SolidColorBrush PaleVioletRed
        {
            get { return _brushPaleVioletRed; }
        }

        private static SolidColorBrush _brushPapayaWhip;
        public static SolidColorBrush PapayaWhip
        {
            get { return _brushPapayaWhip; }
        }

        private static SolidColorBrush _brushPeachPuff;
        public static SolidColorBrush PeachPuff
        {
            get { return _brushPeachPuff; }
        }

        private static SolidColorBrush _brushPeru;
        public static SolidColorBrush Peru
        {
            get { return _brushPeru; }
        }

        private static SolidColorBrush _brushPink;
        public static SolidColorBrush Pink
        {
            get { return _brushPink; }
        }

        private static SolidColorBrush _brushPlum;
        public static SolidColorBrush Plum
        {
            get { return _brushPlum; }
        }

        private static SolidColorBrush _brushPowderBlue;
        public static SolidColorBrush PowderBlue
        {
            get { return _brushPowderBlue; }
        }

        private static SolidColorBrush _brushPurple;
        public static SolidColorBrush Purple
        {
            get { return _brushPurple; }
        }

        private static SolidColorBrush _brushRed;
        /// <summary>
        /// Brushes.Red and GetBrush("Red") are interchangeable by reference. Code that tests a
        /// brush against Brushes.Red with == matches a brush obtained by name, but not a new
        /// SolidColorBrush built separately from Colors.Red.
        /// </summary>
        public static SolidColorBrush Red
        {
            get { return _brushRed; }
        }

        private static SolidColorBrush _brushRosyBrown;
        public static SolidColorBrush RosyBrown
        {
            get { return _brushRosyBrown; }
        }

        private static SolidColorBrush _brushRoyalBlue;
        public static SolidColorBrush RoyalBlue
        {
            get { return _brushRoyalBlue; }
        }

        private static SolidColorBrush _brushSaddleBrown;
        public static SolidColorBrush SaddleBrown
        {
            get { return _brushSaddleBrown; }
        }

        private static SolidColorBrush _brushSalmon;
        public static SolidColorBrush Salmon
        {
            get { return _brushSalmon; }
        }

        private static SolidColorBrush _brushSandyBrown;
        public static SolidColorBrush SandyBrown
        {
            get { return _brushSandyBrown; }
        }

        private static SolidColorBrush _brushSeaGreen;
        public static SolidColorBrush SeaGreen
        {
            get { return _brushSeaGreen; }
        }

        private static SolidColorBrush _brushSeaShell;
        /// <summary>
        /// Registered under "SeaShell" with a capital S. GetBrush("Seashell") returns null while
        /// GetBrush("SeaShell") returns this object, which is the same case rule that applies to
        /// every key.
        /// </summary>
        public static SolidColorBrush SeaShell
        {
            get { return _brushSeaShell; }
        }

        private static SolidColorBrush _brushSienna;
        public static SolidColorBrush Sienna
        {
            get { return _brushSienna; }
        }

        private static SolidColorBrush _brushSilver;
        public static SolidColorBrush Silver
        {
            get { return _brushSilver; }
        }

        private static SolidColorBrush _brushSkyBlue;
        public static SolidColorBrush SkyBlue
        {
            get { return _brushSkyBlue; }
        }

        private static SolidColorBrush _brushSlateBlue;
        public static SolidColorBrush SlateBlue
        {
            get { return _brushSlateBlue; }
        }

        private static SolidColorBrush _brushSlateGray;
        /// <summary>
        /// SlateGray, DarkSlateGray and LightSlateGray are three independent brushes, created in
        /// phase one and added in phase two under their own keys. Changing one affects neither the
        /// other two nor their lookups.
        /// </summary>
        public static SolidColorBrush SlateGray
        {
            get { return _brushSlateGray; }
        }

        private static SolidColorBrush _brushSnow;
        public static SolidColorBrush Snow
        {
            get { return _brushSnow; }
        }

        private static SolidColorBrush _brushSpringGreen;
        public static SolidColorBrush SpringGreen
        {
            get { return _brushSpringGreen; }
        }

        private static SolidColorBrush _brushSteelBlue;
        public static SolidColorBrush SteelBlue
        {
            get { return _brushSteelBlue; }
        }

        private static SolidColorBrush _brushTan;
        public static SolidColorBrush Tan
        {
            get { return _brushTan; }
        }

        private static SolidColorBrush _brushTeal;
        /// <summary>
        /// Every getter in this class is a plain field read with no lock. This is sound because the
        /// runtime finishes the static constructor, including the Seal loop, before any thread can
        /// enter a getter.
        /// </summary>
        public static SolidColorBrush Teal
        {
            get { return _brushTeal; }
        }

        private static SolidColorBrush _brushThistle;
        public static SolidColorBrush Thistle
        {
            get { return _brushThistle; }
        }

        private static SolidColorBrush _brushTomato;
        public static SolidColorBrush Tomato
        {
            get { return _brushTomato; }
        }

        private static SolidColorBrush _brushTurquoise;
        public static SolidColorBrush Turquoise
        {
            get { return _brushTurquoise; }
        }

        private static SolidColorBrush _brushViolet;
        public static SolidColorBrush Violet
        {
            get { return _brushViolet; }
        }

        private static SolidColorBrush _brushWheat;
        public static SolidColorBrush Wheat
        {
            get { return _brushWheat; }
        }

        private static SolidColorBrush _brushWhite;
        /// <summary>
        /// Callers that need a white brush they can change should construct their own
        /// SolidColorBrush from Colors.White. The object returned here is shared by every caller
        /// and has already had Seal called on it.
        /// </summary>
        public static SolidColorBrush White
        {
            get { return _brushWhite; }
        }

        private static SolidColorBrush _brushWhiteSmoke;
        /// <summary>
        /// The key is "WhiteSmoke" in one word with a capital S. White and WhiteSmoke are separate
        /// entries, so GetBrush("White") never returns this brush.
        /// </summary>
        public static SolidColorBrush WhiteSmoke
        {
            get { return _brushWhiteSmoke; }
        }

        private static SolidColorBrush _brushYellow;
        /// <summary>
        /// Like the other 137 properties, this returns a brush that the dictionary also holds. The
        /// dictionary value count and the number of property-backed fields are both 138, and each
        /// field appears in exactly one Add call.
        /// </summary>
        public static SolidColorBrush Yellow
        {
            get { return _brushYellow; }
        }

        private static SolidColorBrush _brushYellowGreen;
        /// <summary>
        /// Adding a color takes three edits that must stay in step: a constructor line creating the
        /// brush from Colors, an Add under its exact name, and a field with its getter. Leaving out
        /// the Add would leave the new brush unsealed and unreachable through GetBrush.
        /// </summary>
        public static SolidColorBrush YellowGreen
        {
            get { return _brushYellowGreen; }
        }

    }
}
