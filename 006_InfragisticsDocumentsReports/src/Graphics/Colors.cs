using System.Collections.Generic;

namespace Infragistics.Documents.Reports.Graphics
{
    /// <summary>
	/// An enumerator class that contains values of all known colors.
	/// </summary>
	public static class Colors
	{
		/// <summary>
		/// Keyed by the exact name text with the default comparer, so lookups are case-sensitive:
		/// "Red" is found but "red" is not. The capacity of 250 is above the number of entries
		/// added below, so filling the table never makes it grow.
		/// </summary>
		private static Dictionary<string, Color> _colors = new Dictionary<string, Color>(250);

        /// <summary>
        /// Reverse table from ARGB value to name. Its keys are typed out again as literals in the
        /// static constructor rather than read from the fields. Each one must equal the value of
        /// the field with the same name, or GetName will miss that colour or give back the wrong
        /// name.
        /// </summary>
        private static Dictionary<uint, string> _names = new Dictionary<uint, string>(250);
		
		/// <summary>
		/// Static field initializers run in text order before the static constructor body. So every
		/// one of these fields, and both dictionaries above, already exists when the constructor
		/// starts adding entries. If these fields were moved into the constructor after the Add
		/// calls, the name table would be filled with nulls.
		/// </summary>
		private static Color _colorAliceBlue = new Color((uint)4293982463);
		
		private static Color _colorAntiqueWhite = new Color((uint)4294634455);
		
		private static Color _colorAquamarine = new Color((uint)4286578644);
		
		private static Color _colorAzure = new Color((uint)4293984255);
		
		private static Color _colorBeige = new Color((uint)4294309340);
		
		private static Color _colorBisque = new Color((uint)4294960324);
		
		private static Color _colorBlack = new Color((uint)4278190080);
		
		private static Color _colorBlanchedAlmond = new Color((uint)4294962125);
		
		private static Color _colorBlue = new Color((uint)4278190335);
		
		private static Color _colorBlueViolet = new Color((uint)4287245282);
		
		private static Color _colorBrown = new Color((uint)4289014314);
		
		private static Color _colorBurlyWood = new Color((uint)4292786311);
		
		private static Color _colorCadetBlue = new Color((uint)4284456608);
		
		private static Color _colorChartreuse = new Color((uint)4286578432);
		
		private static Color _colorChocolate = new Color((uint)4291979550);
		
		private static Color _colorCoral = new Color((uint)4294934352);
		
		private static Color _colorCornflowerBlue = new Color((uint)4284782061);
		
		private static Color _colorCornsilk = new Color((uint)4294965468);
		
		private static Color _colorCrimson = new Color((uint)4292613180);
		
		private static Color _colorCyan = new Color((uint)4278255615);
		
		private static Color _colorDarkBlue = new Color((uint)4278190219);
		
		private static Color _colorDarkCyan = new Color((uint)4278225803);
		
		private static Color _colorDarkGoldenrod = new Color((uint)4290283019);
		
		private static Color _colorDarkGray = new Color((uint)4289309097);
		
		private static Color _colorDarkGreen = new Color((uint)4278215680);
		
		private static Color _colorDarkKhaki = new Color((uint)4290623339);
		
		private static Color _colorDarkMagenta = new Color((uint)4287299723);
		
		private static Color _colorDarkOliveGreen = new Color((uint)4283788079);
		
		private static Color _colorDarkOrange = new Color((uint)4294937600);
		
		private static Color _colorDarkOrchid = new Color((uint)4288230092);
		
		private static Color _colorDarkRed = new Color((uint)4287299584);
		
		private static Color _colorDarkSalmon = new Color((uint)4293498490);
		
		private static Color _colorDarkSeaGreen = new Color((uint)4287609999);
		
		private static Color _colorDarkSlateBlue = new Color((uint)4282924427);
		
		private static Color _colorDarkSlateGray = new Color((uint)4281290575);
		
		private static Color _colorDarkTurquoise = new Color((uint)4278243025);
		
		private static Color _colorDarkViolet = new Color((uint)4287889619);
		
		private static Color _colorDeepPink = new Color((uint)4294907027);
		
		private static Color _colorDeepSkyBlue = new Color((uint)4278239231);
		
		private static Color _colorDimGray = new Color((uint)4285098345);
		
		private static Color _colorDodgerBlue = new Color((uint)4280193279);
		
		private static Color _colorFirebrick = new Color((uint)4289864226);
		
		private static Color _colorFloralWhite = new Color((uint)4294966000);
		
		private static Color _colorForestGreen = new Color((uint)4280453922);
		
		private static Color _colorGainsboro = new Color((uint)4292664540);
		
		private static Color _colorGhostWhite = new Color((uint)4294506751);
		
		private static Color _colorGold = new Color((uint)4294956800);
		
		private static Color _colorGoldenrod = new Color((uint)4292519200);
		
		private static Color _colorGray = new Color((uint)4286611584);
		
		private static Color _colorGreen = new Color((uint)4278222848);
		
		private static Color _colorGreenYellow = new Color((uint)4289593135);
		
		private static Color _colorHoneydew = new Color((uint)4293984240);
		
		private static Color _colorHotPink = new Color((uint)4294928820);
		
		private static Color _colorIndianRed = new Color((uint)4291648604);
		
		private static Color _colorIndigo = new Color((uint)4283105410);
		
		private static Color _colorIvory = new Color((uint)4294967280);
		
		private static Color _colorKhaki = new Color((uint)4293977740);
		
		private static Color _colorLavender = new Color((uint)4293322490);
		
		private static Color _colorLavenderBlush = new Color((uint)4294963445);
		
		private static Color _colorLawnGreen = new Color((uint)4286381056);
		
		private static Color _colorLemonChiffon = new Color((uint)4294965965);
		
		private static Color _colorLightBlue = new Color((uint)4289583334);
		
		private static Color _colorLightCoral = new Color((uint)4293951616);
		
		private static Color _colorLightCyan = new Color((uint)4292935679);
		
		private static Color _colorLightGoldenrodYellow = new Color((uint)4294638290);
		
		private static Color _colorLightGray = new Color((uint)4292072403);
		
		private static Color _colorLightGreen = new Color((uint)4287688336);
		
		private static Color _colorLightPink = new Color((uint)4294948545);
		
		private static Color _colorLightSalmon = new Color((uint)4294942842);
		
		private static Color _colorLightSeaGreen = new Color((uint)4280332970);
		
		private static Color _colorLightSkyBlue = new Color((uint)4287090426);
		
		private static Color _colorLightSlateGray = new Color((uint)4286023833);
		
		private static Color _colorLightSteelBlue = new Color((uint)4289774814);
		
		private static Color _colorLightYellow = new Color((uint)4294967264);
		
		private static Color _colorLime = new Color((uint)4278255360);
		
		private static Color _colorLimeGreen = new Color((uint)4281519410);
		
		private static Color _colorLinen = new Color((uint)4294635750);
		
		private static Color _colorMagenta = new Color((uint)4294902015);
		
		private static Color _colorMaroon = new Color((uint)4286578688);
		
		private static Color _colorMediumAquamarine = new Color((uint)4284927402);
		
		private static Color _colorMediumBlue = new Color((uint)4278190285);
		
		private static Color _colorMediumOrchid = new Color((uint)4290401747);
		
		private static Color _colorMediumPurple = new Color((uint)4287852763);
		
		private static Color _colorMediumSeaGreen = new Color((uint)4282168177);
		
		private static Color _colorMediumSlateBlue = new Color((uint)4286277870);
		
		private static Color _colorMediumSpringGreen = new Color((uint)4278254234);
		
		private static Color _colorMediumTurquoise = new Color((uint)4282962380);
		
		private static Color _colorMediumVioletRed = new Color((uint)4291237253);
		
		private static Color _colorMidnightBlue = new Color((uint)4279834992);
		
		private static Color _colorMintCream = new Color((uint)4294311930);
		
		private static Color _colorMistyRose = new Color((uint)4294960353);
		
		private static Color _colorMoccasin = new Color((uint)4294960309);
		
		private static Color _colorNavajoWhite = new Color((uint)4294958765);
		
		private static Color _colorNavy = new Color((uint)4278190208);
		
		private static Color _colorOldLace = new Color((uint)4294833638);
		
		private static Color _colorOlive = new Color((uint)4286611456);
		
		private static Color _colorOliveDrab = new Color((uint)4285238819);
		
		private static Color _colorOrange = new Color((uint)4294944000);
		
		private static Color _colorOrangeRed = new Color((uint)4294919424);
		
		private static Color _colorOrchid = new Color((uint)4292505814);
		
		private static Color _colorPaleGoldenrod = new Color((uint)4293847210);
		
		private static Color _colorPaleGreen = new Color((uint)4288215960);
		
		private static Color _colorPaleTurquoise = new Color((uint)4289720046);
		
		private static Color _colorPaleVioletRed = new Color((uint)4292571283);
		
		private static Color _colorPapayaWhip = new Color((uint)4294963157);
		
		private static Color _colorPeachPuff = new Color((uint)4294957753);
		
		private static Color _colorPeru = new Color((uint)4291659071);
		
		private static Color _colorPink = new Color((uint)4294951115);
		
		private static Color _colorPlum = new Color((uint)4292714717);
		
		private static Color _colorPowderBlue = new Color((uint)4289781990);
		
		private static Color _colorPurple = new Color((uint)4286578816);
		
		private static Color _colorRed = new Color((uint)4294901760);
		
		private static Color _colorRosyBrown = new Color((uint)4290547599);
		
		private static Color _colorRoyalBlue = new Color((uint)4282477025);
		
		private static Color _colorSaddleBrown = new Color((uint)4287317267);
		
		private static Color _colorSalmon = new Color((uint)4294606962);
		
		private static Color _colorSandyBrown = new Color((uint)4294222944);
		
		private static Color _colorSeaGreen = new Color((uint)4281240407);
		
		private static Color _colorSeaShell = new Color((uint)4294964718);
		
		private static Color _colorSienna = new Color((uint)4288696877);
		
		private static Color _colorSilver = new Color((uint)4290822336);
		
		private static Color _colorSkyBlue = new Color((uint)4287090411);
		
		private static Color _colorSlateBlue = new Color((uint)4285160141);
		
		private static Color _colorSlateGray = new Color((uint)4285563024);
		
		private static Color _colorSnow = new Color((uint)4294966010);
		
		private static Color _colorSpringGreen = new Color((uint)4278255487);
		
		private static Color _colorSteelBlue = new Color((uint)4282811060);
		
		private static Color _colorTan = new Color((uint)4291998860);
		
		private static Color _colorTeal = new Color((uint)4278222976);
		
		private static Color _colorThistle = new Color((uint)4292394968);
		
		private static Color _colorTomato = new Color((uint)4294927175);
		
		private static Color _colorTurquoise = new Color((uint)4282441936);
		
		private static Color _colorViolet = new Color((uint)4293821166);
		
		private static Color _colorWheat = new Color((uint)4294303411);
		
		private static Color _colorWhite = new Color((uint)4294967295);
		
		private static Color _colorWhiteSmoke = new Color((uint)4294309365);
		
		private static Color _colorYellow = new Color((uint)4294967040);
		
		private static Color _colorYellowGreen = new Color((uint)4288335154);
		
		/// <summary>
		/// Runs once per application domain, before any member of the class is first used. After it
		/// finishes, both tables are only read, never changed, so lookups from several threads only
		/// ever read. Dictionary.Add throws on a duplicate key. A repeated name or a repeated ARGB
		/// value here would make this constructor throw, and every later use of Colors would then
		/// fail with a TypeInitializationException. Any new colour must therefore have both a name
		/// and a value that are not already in the lists.
		/// </summary>
		static Colors()
		{
			// The dictionary holds the same instance that the matching property returns.
			// GetColor("AliceBlue") and Colors.AliceBlue give back one shared object, not two
			// equal copies.
			_colors.Add("AliceBlue", _colorAliceBlue);
			_colors.Add("AntiqueWhite", _colorAntiqueWhite);
			_colors.Add("Aquamarine", _colorAquamarine);
			_colors.Add("Azure", _colorAzure);
			_colors.Add("Beige", _colorBeige);
			_colors.Add("Bisque", _colorBisque);
			_colors.Add("Black", _colorBlack);
			_colors.Add("BlanchedAlmond", _colorBlanchedAlmond);
			_colors.Add("Blue", _colorBlue);
			_colors.Add("BlueViolet", _colorBlueViolet);
			_colors.Add("Brown", _colorBrown);
			_colors.Add("BurlyWood", _colorBurlyWood);
			_colors.Add("CadetBlue", _colorCadetBlue);
			_colors.Add("Chartreuse", _colorChartreuse);
			_colors.Add("Chocolate", _colorChocolate);
			_colors.Add("Coral", _colorCoral);
			_colors.Add("CornflowerBlue", _colorCornflowerBlue);
			_colors.Add("Cornsilk", _colorCornsilk);
			_colors.Add("Crimson", _colorCrimson);
			_colors.Add("Cyan", _colorCyan);
			_colors.Add("DarkBlue", _colorDarkBlue);
			_colors.Add("DarkCyan", _colorDarkCyan);
			_colors.Add("DarkGoldenrod", _colorDarkGoldenrod);
			_colors.Add("DarkGray", _colorDarkGray);
			_colors.Add("DarkGreen", _colorDarkGreen);
			_colors.Add("DarkKhaki", _colorDarkKhaki);
			_colors.Add("DarkMagenta", _colorDarkMagenta);
			_colors.Add("DarkOliveGreen", _colorDarkOliveGreen);
			_colors.Add("DarkOrange", _colorDarkOrange);
			_colors.Add("DarkOrchid", _colorDarkOrchid);
			_colors.Add("DarkRed", _colorDarkRed);
			_colors.Add("DarkSalmon", _colorDarkSalmon);
			_colors.Add("DarkSeaGreen", _colorDarkSeaGreen);
			_colors.Add("DarkSlateBlue", _colorDarkSlateBlue);
			_colors.Add("DarkSlateGray", _colorDarkSlateGray);
			_colors.Add("DarkTurquoise", _colorDarkTurquoise);
			_colors.Add("DarkViolet", _colorDarkViolet);
			_colors.Add("DeepPink", _colorDeepPink);
			_colors.Add("DeepSkyBlue", _colorDeepSkyBlue);
			_colors.Add("DimGray", _colorDimGray);
			_colors.Add("DodgerBlue", _colorDodgerBlue);
			_colors.Add("Firebrick", _colorFirebrick);
			_colors.Add("FloralWhite", _colorFloralWhite);
			_colors.Add("ForestGreen", _colorForestGreen);
			_colors.Add("Gainsboro", _colorGainsboro);
			_colors.Add("GhostWhite", _colorGhostWhite);
			_colors.Add("Gold", _colorGold);
			_colors.Add("Goldenrod", _colorGoldenrod);
			_colors.Add("Gray", _colorGray);
			_colors.Add("Green", _colorGreen);
			_colors.Add("GreenYellow", _colorGreenYellow);
			_colors.Add("Honeydew", _colorHoneydew);
			_colors.Add("HotPink", _colorHotPink);
			_colors.Add("IndianRed", _colorIndianRed);
			_colors.Add("Indigo", _colorIndigo);
			_colors.Add("Ivory", _colorIvory);
			_colors.Add("Khaki", _colorKhaki);
			_colors.Add("Lavender", _colorLavender);
			_colors.Add("LavenderBlush", _colorLavenderBlush);
			_colors.Add("LawnGreen", _colorLawnGreen);
			_colors.Add("LemonChiffon", _colorLemonChiffon);
			_colors.Add("LightBlue", _colorLightBlue);
			_colors.Add("LightCoral", _colorLightCoral);
			_colors.Add("LightCyan", _colorLightCyan);
			_colors.Add("LightGoldenrodYellow", _colorLightGoldenrodYellow);
			_colors.Add("LightGray", _colorLightGray);
			_colors.Add("LightGreen", _colorLightGreen);
			_colors.Add("LightPink", _colorLightPink);
			_colors.Add("LightSalmon", _colorLightSalmon);
			_colors.Add("LightSeaGreen", _colorLightSeaGreen);
			_colors.Add("LightSkyBlue", _colorLightSkyBlue);
			_colors.Add("LightSlateGray", _colorLightSlateGray);
			_colors.Add("LightSteelBlue", _colorLightSteelBlue);
			_colors.Add("LightYellow", _colorLightYellow);
			_colors.Add("Lime", _colorLime);
			_colors.Add("LimeGreen", _colorLimeGreen);
			_colors.Add("Linen", _colorLinen);
			_colors.Add("Magenta", _colorMagenta);
			_colors.Add("Maroon", _colorMaroon);
			_colors.Add("MediumAquamarine", _colorMediumAquamarine);
			_colors.Add("MediumBlue", _colorMediumBlue);
			_colors.Add("MediumOrchid", _colorMediumOrchid);
			_colors.Add("MediumPurple", _colorMediumPurple);
			_colors.Add("MediumSeaGreen", _colorMediumSeaGreen);
			_colors.Add("MediumSlateBlue", _colorMediumSlateBlue);
			_colors.Add("MediumSpringGreen", _colorMediumSpringGreen);
			_colors.Add("MediumTurquoise", _colorMediumTurquoise);
			_colors.Add("MediumVioletRed", _colorMediumVioletRed);
			_colors.Add("MidnightBlue", _colorMidnightBlue);
			_colors.Add("MintCream", _colorMintCream);
			_colors.Add("MistyRose", _colorMistyRose);
			_colors.Add("Moccasin", _colorMoccasin);
			_colors.Add("NavajoWhite", _colorNavajoWhite);
			_colors.Add("Navy", _colorNavy);
			_colors.Add("OldLace", _colorOldLace);
			_colors.Add("Olive", _colorOlive);
			_colors.Add("OliveDrab", _colorOliveDrab);
			_colors.Add("Orange", _colorOrange);
			_colors.Add("OrangeRed", _colorOrangeRed);
			_colors.Add("Orchid", _colorOrchid);
			_colors.Add("PaleGoldenrod", _colorPaleGoldenrod);
			_colors.Add("PaleGreen", _colorPaleGreen);
			_colors.Add("PaleTurquoise", _colorPaleTurquoise);
			_colors.Add("PaleVioletRed", _colorPaleVioletRed);
			_colors.Add("PapayaWhip", _colorPapayaWhip);
			_colors.Add("PeachPuff", _colorPeachPuff);
			_colors.Add("Peru", _colorPeru);
			_colors.Add("Pink", _colorPink);
			_colors.Add("Plum", _colorPlum);
			_colors.Add("PowderBlue", _colorPowderBlue);
			_colors.Add("Purple", _colorPurple);
			_colors.Add("Red", _colorRed);
			_colors.Add("RosyBrown", _colorRosyBrown);
			_colors.Add("RoyalBlue", _colorRoyalBlue);
			_colors.Add("SaddleBrown", _colorSaddleBrown);
			_colors.Add("Salmon", _colorSalmon);
			_colors.Add("SandyBrown", _colorSandyBrown);
			_colors.Add("SeaGreen", _colorSeaGreen);
			_colors.Add("SeaShell", _colorSeaShell);
			_colors.Add("Sienna", _colorSienna);
			_colors.Add("Silver", _colorSilver);
			_colors.Add("SkyBlue", _colorSkyBlue);
			_colors.Add("SlateBlue", _colorSlateBlue);
			_colors.Add("SlateGray", _colorSlateGray);
			_colors.Add("Snow", _colorSnow);
			_colors.Add("SpringGreen", _colorSpringGreen);
			_colors.Add("SteelBlue", _colorSteelBlue);
			_colors.Add("Tan", _colorTan);
			_colors.Add("Teal", _colorTeal);
			_colors.Add("Thistle", _colorThistle);
			_colors.Add("Tomato", _colorTomato);
			_colors.Add("Turquoise", _colorTurquoise);
			_colors.Add("Violet", _colorViolet);
			_colors.Add("Wheat", _colorWheat);
			_colors.Add("White", _colorWhite);
			_colors.Add("WhiteSmoke", _colorWhiteSmoke);
			_colors.Add("Yellow", _colorYellow);
			_colors.Add("YellowGreen", _colorYellowGreen);
            // These literals repeat the field values above, entry for entry. If a field's value is
            // changed, the key here must change with it. If a colour is added to one list, it must
            // be added to the other too; otherwise GetColor and GetName disagree about which
            // colours are known.
            _names.Add((uint)4293982463, "AliceBlue");
            _names.Add((uint)4294634455, "AntiqueWhite");
            _names.Add((uint)4286578644, "Aquamarine");
            _names.Add((uint)4293984255, "Azure");
            _names.Add((uint)4294309340, "Beige");
            _names.Add((uint)4294960324, "Bisque");
            _names.Add((uint)4278190080, "Black");
            _names.Add((uint)4294962125, "BlanchedAlmond");
            _names.Add((uint)4278190335, "Blue");
            _names.Add((uint)4287245282, "BlueViolet");
            _names.Add((uint)4289014314, "Brown");
            _names.Add((uint)4292786311, "BurlyWood");
            _names.Add((uint)4284456608, "CadetBlue");
            _names.Add((uint)4286578432, "Chartreuse");
            _names.Add((uint)4291979550, "Chocolate");
            _names.Add((uint)4294934352, "Coral");
            _names.Add((uint)4284782061, "CornflowerBlue");
            _names.Add((uint)4294965468, "Cornsilk");
            _names.Add((uint)4292613180, "Crimson");
            _names.Add((uint)4278255615, "Cyan");
            _names.Add((uint)4278190219, "DarkBlue");
            _names.Add((uint)4278225803, "DarkCyan");
            _names.Add((uint)4290283019, "DarkGoldenrod");
            _names.Add((uint)4289309097, "DarkGray");
            _names.Add((uint)4278215680, "DarkGreen");
            _names.Add((uint)4290623339, "DarkKhaki");
            _names.Add((uint)4287299723, "DarkMagenta");
            _names.Add((uint)4283788079, "DarkOliveGreen");
            _names.Add((uint)4294937600, "DarkOrange");
            _names.Add((uint)4288230092, "DarkOrchid");
            _names.Add((uint)4287299584, "DarkRed");
            _names.Add((uint)4293498490, "DarkSalmon");
            _names.Add((uint)4287609999, "DarkSeaGreen");
            _names.Add((uint)4282924427, "DarkSlateBlue");
            _names.Add((uint)4281290575, "DarkSlateGray");
            _names.Add((uint)4278243025, "DarkTurquoise");
            _names.Add((uint)4287889619, "DarkViolet");
            _names.Add((uint)4294907027, "DeepPink");
            _names.Add((uint)4278239231, "DeepSkyBlue");
            _names.Add((uint)4285098345, "DimGray");
            _names.Add((uint)4280193279, "DodgerBlue");
            _names.Add((uint)4289864226, "Firebrick");
            _names.Add((uint)4294966000, "FloralWhite");
            _names.Add((uint)4280453922, "ForestGreen");
            _names.Add((uint)4292664540, "Gainsboro");
            _names.Add((uint)4294506751, "GhostWhite");
            _names.Add((uint)4294956800, "Gold");
            _names.Add((uint)4292519200, "Goldenrod");
            _names.Add((uint)4286611584, "Gray");
            _names.Add((uint)4278222848, "Green");
            _names.Add((uint)4289593135, "GreenYellow");
            _names.Add((uint)4293984240, "Honeydew");
            _names.Add((uint)4294928820, "HotPink");
            _names.Add((uint)4291648604, "IndianRed");
            _names.Add((uint)4283105410, "Indigo");
            _names.Add((uint)4294967280, "Ivory");
            _names.Add((uint)4293977740, "Khaki");
            _names.Add((uint)4293322490, "Lavender");
            _names.Add((uint)4294963445, "LavenderBlush");
            _names.Add((uint)4286381056, "LawnGreen");
            _names.Add((uint)4294965965, "LemonChiffon");
            _names.Add((uint)4289583334, "LightBlue");
            _names.Add((uint)4293951616, "LightCoral");
            _names.Add((uint)4292935679, "LightCyan");
            _names.Add((uint)4294638290, "LightGoldenrodYellow");
            _names.Add((uint)4292072403, "LightGray");
            _names.Add((uint)4287688336, "LightGreen");
            _names.Add((uint)4294948545, "LightPink");
            _names.Add((uint)4294942842, "LightSalmon");
            _names.Add((uint)4280332970, "LightSeaGreen");
            _names.Add((uint)4287090426, "LightSkyBlue");
            _names.Add((uint)4286023833, "LightSlateGray");
            _names.Add((uint)4289774814, "LightSteelBlue");
            _names.Add((uint)4294967264, "LightYellow");
            _names.Add((uint)4278255360, "Lime");
            _names.Add((uint)4281519410, "LimeGreen");
            _names.Add((uint)4294635750, "Linen");
            _names.Add((uint)4294902015, "Magenta");
            _names.Add((uint)4286578688, "Maroon");
            _names.Add((uint)4284927402, "MediumAquamarine");
            _names.Add((uint)4278190285, "MediumBlue");
            _names.Add((uint)4290401747, "MediumOrchid");
            _names.Add((uint)4287852763, "MediumPurple");
            _names.Add((uint)4282168177, "MediumSeaGreen");
            _names.Add((uint)4286277870, "MediumSlateBlue");
            _names.Add((uint)4278254234, "MediumSpringGreen");
            _names.Add((uint)4282962380, "MediumTurquoise");
            _names.Add((uint)4291237253, "MediumVioletRed");
            _names.Add((uint)4279834992, "MidnightBlue");
            _names.Add((uint)4294311930, "MintCream");
            _names.Add((uint)4294960353, "MistyRose");
            _names.Add((uint)4294960309, "Moccasin");
            _names.Add((uint)4294958765, "NavajoWhite");
            _names.Add((uint)4278190208, "Navy");
            _names.Add((uint)4294833638, "OldLace");
            _names.Add((uint)4286611456, "Olive");
            _names.Add((uint)4285238819, "OliveDrab");
            _names.Add((uint)4294944000, "Orange");
            _names.Add((uint)4294919424, "OrangeRed");
            _names.Add((uint)4292505814, "Orchid");
            _names.Add((uint)4293847210, "PaleGoldenrod");
            _names.Add((uint)4288215960, "PaleGreen");
            _names.Add((uint)4289720046, "PaleTurquoise");
            _names.Add((uint)4292571283, "PaleVioletRed");
            _names.Add((uint)4294963157, "PapayaWhip");
            _names.Add((uint)4294957753, "PeachPuff");
            _names.Add((uint)4291659071, "Peru");
            _names.Add((uint)4294951115, "Pink");
            _names.Add((uint)4292714717, "Plum");
            _names.Add((uint)4289781990, "PowderBlue");
            _names.Add((uint)4286578816, "Purple");
            _names.Add((uint)4294901760, "Red");
            _names.Add((uint)4290547599, "RosyBrown");
            _names.Add((uint)4282477025, "RoyalBlue");
            _names.Add((uint)4287317267, "SaddleBrown");
            _names.Add((uint)4294606962, "Salmon");
            _names.Add((uint)4294222944, "SandyBrown");
            _names.Add((uint)4281240407, "SeaGreen");
            _names.Add((uint)4294964718, "SeaShell");
            _names.Add((uint)4288696877, "Sienna");
            _names.Add((uint)4290822336, "Silver");
            _names.Add((uint)4287090411, "SkyBlue");
            _names.Add((uint)4285160141, "SlateBlue");
            _names.Add((uint)4285563024, "SlateGray");
            _names.Add((uint)4294966010, "Snow");
            _names.Add((uint)4278255487, "SpringGreen");
            _names.Add((uint)4282811060, "SteelBlue");
            _names.Add((uint)4291998860, "Tan");
            _names.Add((uint)4278222976, "Teal");
            _names.Add((uint)4292394968, "Thistle");
            _names.Add((uint)4294927175, "Tomato");
            _names.Add((uint)4282441936, "Turquoise");
            _names.Add((uint)4293821166, "Violet");
            _names.Add((uint)4294303411, "Wheat");
            // This is the largest value a uint can hold. The (uint) cast keeps the literal
            // unsigned, so it does not overflow as an int would.
            _names.Add((uint)4294967295, "White");
            _names.Add((uint)4294309365, "WhiteSmoke");
            _names.Add((uint)4294967040, "Yellow");
            _names.Add((uint)4288335154, "YellowGreen");
        }

        /// <summary>
        /// Gets a color by the specified name.
        /// </summary>
        /// <param name="name">The name of the color. For example, "Red", "Yellow"...</param>
        /// <returns>The color or null if the specified could not be resolved.</returns>
        /// <p class="body">The method can resolve only the known web colors by kind, for example "Purple", "CornflowerBlue"...</p>
        /// <p class="body">"For more information, see <loc href="http://www.w3.org/TR/REC-html40/types.html#h-6.5">this</loc> page."</p>
        /// <seealso cref="Infragistics.Documents.Reports.Graphics.Color"/>
        /// <seealso cref="Infragistics.Documents.Reports.Graphics.Colors.GetName"/>
        public static Color GetColor(string name)
        {
            // Dictionary lookups throw ArgumentNullException on a null key, so a null name is
            // turned into a null result here instead of an exception.
            if (name == null)
                return null;

            // Only exact, case-sensitive matches succeed. Names with different casing, surrounding
            // spaces or unknown names, including the empty string, fall through and return null
            // rather than throwing.
            if (_colors.ContainsKey(name) == true)
                return _colors[name];

            // Callers must handle null for any name that is not in the table.
            return null;
        }

        /// <summary>
        /// Gets the name of the specified color.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <returns>The name of the specified color or null if the color is unknown.</returns>
        /// <p class="body">The method can be used only with the known colors stored in the <b>Colors</b> class.</p>
        /// <seealso cref="Infragistics.Documents.Reports.Graphics.Colors.GetColor"/>
        /// <seealso cref="Infragistics.Documents.Reports.Graphics.Color"/>
        public static string GetName(Color color)
        {
            // A null colour gives a null name rather than an exception from calling ToARGB on it.
            if (color == null)
                return null;

            // The match is by numeric value, not by instance. A Color built elsewhere with the
            // same ARGB value as a table entry still gets that entry's name.
            uint argb = color.ToARGB();

            // Every bit of the value takes part in the match. A colour that differs from a known
            // one in any channel, including alpha, is treated as unknown and gives null.
            if (_names.ContainsKey(argb) == true)
                return _names[argb];

            return null;
        }

        /// <summary>
        /// Gets a value that is known with the name AliceBlue.
        /// </summary>
        public static Color AliceBlue { get { return _colorAliceBlue; } }

        /// <summary>
        /// Gets a value that is known with the name AntiqueWhite.
        /// </summary>
        public static Color AntiqueWhite { get { return _colorAntiqueWhite; } }

        /// <summary>
        /// Gets a value that is known with the name Aquamarine.
        /// </summary>
        public static Color Aquamarine { get { return _colorAquamarine; } }

        /// <summary>
        /// Gets a value that is known with the name Azure.
        /// </summary>
        public static Color Azure { get { return _colorAzure; } }

        /// <summary>
        /// Gets a value that is known with the name Beige.
        /// </summary>
        public static Color Beige { get { return _colorBeige; } }

        /// <summary>
        /// Gets a value that is known with the name Bisque.
        /// </summary>
        public static Color Bisque { get { return _colorBisque; } }

        /// <summary>
        /// Gets a value that is known with the name Black.
        /// </summary>
        public static Color Black { get { return _colorBlack; } }

        /// <summary>
        /// Gets a value that is known with the name BlanchedAlmond.
        /// </summary>
        public static Color BlanchedAlmond { get { return _colorBlanchedAlmond; } }

        /// <summary>
        /// Gets a value that is known with the name Blue.
        /// </summary>
        public static Color Blue { get { return _colorBlue; } }

        /// <summary>
        /// Gets a value that is known with the name BlueViolet.
        /// </summary>
        public static Color BlueViolet { get { return _colorBlueViolet; } }

        /// <summary>
        /// Gets a value that is known with the name Brown.
        /// </summary>
        public static Color Brown { get { return _colorBrown; } }

        /// <summary>
        /// Gets a value that is known with the name BurlyWood.
        /// </summary>
        public static Color BurlyWood { get { return _colorBurlyWood; } }

        /// <summary>
        /// Gets a value that is known with the name CadetBlue.
        /// </summary>
        public static Color CadetBlue { get { return _colorCadetBlue; } }

        /// <summary>
        /// Gets a value that is known with the name Chartreuse.
        /// </summary>
        public static Color Chartreuse { get { return _colorChartreuse; } }

        /// <summary>
        /// Gets a value that is known with the name Chocolate.
        /// </summary>
        public static Color Chocolate { get { return _colorChocolate; } }

        /// <summary>
        /// Gets a value that is known with the name Coral.
        /// </summary>
        public static Color Coral { get { return _colorCoral; } }

        /// <summary>
        /// Gets a value that is known with the name CornflowerBlue.
        /// </summary>
        public static Color CornflowerBlue { get { return _colorCornflowerBlue; } }

        /// <summary>
        /// Gets a value that is known with the name Cornsilk.
        /// </summary>
        public static Color Cornsilk { get { return _colorCornsilk; } }

        /// <summary>
        /// Gets a value that is known with the name Crimson.
        /// </summary>
        public static Color Crimson { get { return _colorCrimson; } }

        /// <summary>
        /// Gets a value that is known with the name Cyan.
        /// </summary>
        public static Color Cyan { get { return _colorCyan; } }

        /// <summary>
        /// Gets a value that is known with the name DarkBlue.
        /// </summary>
        public static Color DarkBlue { get { return _colorDarkBlue; } }

        /// <summary>
        /// Gets a value that is known with the name DarkCyan.
        /// </summary>
        public static Color DarkCyan { get { return _colorDarkCyan; } }

        /// <summary>
        /// Gets a value that is known with the name DarkGoldenrod.
        /// </summary>
        public static Color DarkGoldenrod { get { return _colorDarkGoldenrod; } }

        /// <summary>
        /// Gets a value that is known with the name DarkGray.
        /// </summary>
        public static Color DarkGray { get { return _colorDarkGray; } }

        /// <summary>
        /// Gets a value that is known with the name DarkGreen.
        /// </summary>
        public static Color DarkGreen { get { return _colorDarkGreen; } }

        /// <summary>
        /// Gets a value that is known with the name DarkKhaki.
        /// </summary>
        public static Color DarkKhaki { get { return _colorDarkKhaki; } }

        /// <summary>
        /// Gets a value that is known with the name DarkMagenta.
        /// </summary>
        public static Color DarkMagenta { get { return _colorDarkMagenta; } }

        /// <summary>
        /// Gets a value that is known with the name DarkOliveGreen.
        /// </summary>
        public static Color DarkOliveGreen { get { return _colorDarkOliveGreen; } }

        /// <summary>
        /// Gets a value that is known with the name DarkOrange.
        /// </summary>
        public static Color DarkOrange { get { return _colorDarkOrange; } }

        /// <summary>
        /// Gets a value that is known with the name DarkOrchid.
        /// </summary>
        public static Color DarkOrchid { get { return _colorDarkOrchid; } }

        /// <summary>
        /// Gets a value that is known with the name DarkRed.
        /// </summary>
        public static Color DarkRed { get { return _colorDarkRed; } }

        /// <summary>
        /// Gets a value that is known with the name DarkSalmon.
        /// </summary>
        public static Color DarkSalmon { get { return _colorDarkSalmon; } }

        /// <summary>
        /// Gets a value that is known with the name DarkSeaGreen.
        /// </summary>
        public static Color DarkSeaGreen { get { return _colorDarkSeaGreen; } }

        /// <summary>
        /// Gets a value that is known with the name DarkSlateBlue.
        /// </summary>
        public static Color DarkSlateBlue { get { return _colorDarkSlateBlue; } }

        /// <summary>
        /// Gets a value that is known with the name DarkSlateGray.
        /// </summary>
        public static Color DarkSlateGray { get { return _colorDarkSlateGray; } }

        /// <summary>
        /// Gets a value that is known with the name DarkTurquoise.
        /// </summary>
        public static Color DarkTurquoise { get { return _colorDarkTurquoise; } }

        /// <summary>
        /// Gets a value that is known with the name DarkViolet.
        /// </summary>
        public static Color DarkViolet { get { return _colorDarkViolet; } }

        /// <summary>
        /// Gets a value that is known with the name DeepPink.
        /// </summary>
        public static Color DeepPink { get { return _colorDeepPink; } }

        /// <summary>
        /// Gets a value that is known with the name DeepSkyBlue.
        /// </summary>
        public static Color DeepSkyBlue { get { return _colorDeepSkyBlue; } }

        /// <summary>
        /// Gets a value that is known with the name DimGray.
        /// </summary>
        public static Color DimGray { get { return _colorDimGray; } }

        /// <summary>
        /// Gets a value that is known with the name DodgerBlue.
        /// </summary>
        public static Color DodgerBlue { get { return _colorDodgerBlue; } }

        /// <summary>
        /// Gets a value that is known with the name Firebrick.
        /// </summary>
        public static Color Firebrick { get { return _colorFirebrick; } }

        /// <summary>
        /// Gets a value that is known with the name FloralWhite.
        /// </summary>
        public static Color FloralWhite { get { return _colorFloralWhite; } }

        /// <summary>
        /// Gets a value that is known with the name ForestGreen.
        /// </summary>
        public static Color ForestGreen { get { return _colorForestGreen; } }

        /// <summary>
        /// Gets a value that is known with the name Gainsboro.
        /// </summary>
        public static Color Gainsboro { get { return _colorGainsboro; } }

        /// <summary>
        /// Gets a value that is known with the name GhostWhite.
        /// </summary>
        public static Color GhostWhite { get { return _colorGhostWhite; } }

        /// <summary>
        /// Gets a value that is known with the name Gold.
        /// </summary>
        public static Color Gold { get { return _colorGold; } }

        /// <summary>
        /// Gets a value that is known with the name Goldenrod.
        /// </summary>
        public static Color Goldenrod { get { return _colorGoldenrod; } }

        /// <summary>
        /// Gets a value that is known with the name Gray.
        /// </summary>
        public static Color Gray { get { return _colorGray; } }

        /// <summary>
        /// Gets a value that is known with the name Green.
        /// </summary>
        public static Color Green { get { return _colorGreen; } }

        /// <summary>
        /// Gets a value that is known with the name GreenYellow.
        /// </summary>
        public static Color GreenYellow { get { return _colorGreenYellow; } }

        /// <summary>
        /// Gets a value that is known with the name Honeydew.
        /// </summary>
        public static Color Honeydew { get { return _colorHoneydew; } }

        /// <summary>
        /// Gets a value that is known with the name HotPink.
        /// </summary>
        public static Color HotPink { get { return _colorHotPink; } }

        /// <summary>
        /// Gets a value that is known with the name IndianRed.
        /// </summary>
        public static Color IndianRed { get { return _colorIndianRed; } }

        /// <summary>
        /// Gets a value that is known with the name Indigo.
        /// </summary>
        public static Color Indigo { get { return _colorIndigo; } }

        /// <summary>
        /// Gets a value that is known with the name Ivory.
        /// </summary>
        public static Color Ivory { get { return _colorIvory; } }

        /// <summary>
        /// Gets a value that is known with the name Khaki.
        /// </summary>
        public static Color Khaki { get { return _colorKhaki; } }

        /// <summary>
        /// Gets a value that is known with the name Lavender.
        /// </summary>
        public static Color Lavender { get { return _colorLavender; } }

        /// <summary>
        /// Gets a value that is known with the name LavenderBlush.
        /// </summary>
        public static Color LavenderBlush { get { return _colorLavenderBlush; } }

        /// <summary>
        /// Gets a value that is known with the name LawnGreen.
        /// </summary>
        public static Color LawnGreen { get { return _colorLawnGreen; } }

        /// <summary>
        /// Gets a value that is known with the name LemonChiffon.
        /// </summary>
        public static Color LemonChiffon { get { return _colorLemonChiffon; } }

        /// <summary>
        /// Gets a value that is known with the name LightBlue.
        /// </summary>
        public static Color LightBlue { get { return _colorLightBlue; } }

        /// <summary>
        /// Gets a value that is known with the name LightCoral.
        /// </summary>
        public static Color LightCoral { get { return _colorLightCoral; } }

        /// <summary>
        /// Gets a value that is known with the name LightCyan.
        /// </summary>
        public static Color LightCyan { get { return _colorLightCyan; } }

        /// <summary>
        /// Gets a value that is known with the name LightGoldenrodYellow.
        /// </summary>
        public static Color LightGoldenrodYellow { get { return _colorLightGoldenrodYellow; } }

        /// <summary>
        /// Gets a value that is known with the name LightGray.
        /// </summary>
        public static Color LightGray { get { return _colorLightGray; } }

        /// <summary>
        /// Gets a value that is known with the name LightGreen.
        /// </summary>
        public static Color LightGreen { get { return _colorLightGreen; } }

        /// <summary>
        /// Gets a value that is known with the name LightPink.
        /// </summary>
        public static Color LightPink { get { return _colorLightPink; } }

        /// <summary>
        /// Gets a value that is known with the name LightSalmon.
        /// </summary>
        public static Color LightSalmon { get { return _colorLightSalmon; } }

        /// <summary>
        /// Gets a value that is known with the name LightSeaGreen.
        /// </summary>
        public static Color LightSeaGreen { get { return _colorLightSeaGreen; } }

        /// <summary>
        /// Gets a value that is known with the name LightSkyBlue.
        /// </summary>
        public static Color LightSkyBlue { get { return _colorLightSkyBlue; } }

        /// <summary>
        /// Gets a value that is known with the name LightSlateGray.
        /// </summary>
        public static Color LightSlateGray { get { return _colorLightSlateGray; } }

        /// <summary>
        /// Gets a value that is known with the name LightSteelBlue.
        /// </summary>
        public static Color LightSteelBlue { get { return _colorLightSteelBlue; } }

        /// <summary>
        /// Gets a value that is known with the name LightYellow.
        /// </summary>
        public static Color LightYellow { get { return _colorLightYellow; } }

        /// <summary>
        /// Gets a value that is known with the name Lime.
        /// </summary>
        public static Color Lime { get { return _colorLime; } }

        /// <summary>
        /// Gets a value that is known with the name LimeGreen.
        /// </summary>
        public static Color LimeGreen { get { return _colorLimeGreen; } }

        /// <summary>
        /// Gets a value that is known with the name Linen.
        /// </summary>
        public static Color Linen { get { return _colorLinen; } }

        /// <summary>
        /// Gets a value that is known with the name Magenta.
        /// </summary>
        public static Color Magenta { get { return _colorMagenta; } }

        /// <summary>
        /// Gets a value that is known with the name Maroon.
        /// </summary>
        public static Color Maroon { get { return _colorMaroon; } }

        /// <summary>
        /// Gets a value that is known with the name MediumAquamarine.
        /// </summary>
        public static Color MediumAquamarine { get { return _colorMediumAquamarine; } }

        /// <summary>
        /// Gets a value that is known with the name MediumBlue.
        /// </summary>
        public static Color MediumBlue { get { return _colorMediumBlue; } }

        /// <summary>
        /// Gets a value that is known with the name MediumOrchid.
        /// </summary>
        public static Color MediumOrchid { get { return _colorMediumOrchid; } }

        /// <summary>
        /// Gets a value that is known with the name MediumPurple.
        /// </summary>
        public static Color MediumPurple { get { return _colorMediumPurple; } }

        /// <summary>
        /// Gets a value that is known with the name MediumSeaGreen.
        /// </summary>
        public static Color MediumSeaGreen { get { return _colorMediumSeaGreen; } }

        /// <summary>
        /// Gets a value that is known with the name MediumSlateBlue.
        /// </summary>
        public static Color MediumSlateBlue { get { return _colorMediumSlateBlue; } }

        /// <summary>
        /// Gets a value that is known with the name MediumSpringGreen.
        /// </summary>
        public static Color MediumSpringGreen { get { return _colorMediumSpringGreen; } }

        /// <summary>
        /// Gets a value that is known with the name MediumTurquoise.
        /// </summary>
        public static Color MediumTurquoise { get { return _colorMediumTurquoise; } }

        /// <summary>
        /// Gets a value that is known with the name MediumVioletRed.
        /// </summary>
        public static Color MediumVioletRed { get { return _colorMediumVioletRed; } }

        /// <summary>
        /// Gets a value that is known with the name MidnightBlue.
        /// </summary>
        public static Color MidnightBlue { get { return _colorMidnightBlue; } }

        /// <summary>
        /// Gets a value that is known with the name MintCream.
        /// </summary>
        public static Color MintCream { get { return _colorMintCream; } }

        /// <summary>
        /// Gets a value that is known with the name MistyRose.
        /// </summary>
        public static Color MistyRose { get { return _colorMistyRose; } }

        /// <summary>
        /// Gets a value that is known with the name Moccasin.
        /// </summary>
        public static Color Moccasin { get { return _colorMoccasin; } }

        /// <summary>
        /// Gets a value that is known with the name NavajoWhite.
        /// </summary>
        public static Color NavajoWhite { get { return _colorNavajoWhite; } }

        /// <summary>
        /// Gets a value that is known with the name Navy.
        /// </summary>
        public static Color Navy { get { return _colorNavy; } }

        /// <summary>
        /// Gets a value that is known with the name OldLace.
        /// </summary>
        public static Color OldLace { get { return _colorOldLace; } }

        /// <summary>
        /// Gets a value that is known with the name Olive.
        /// </summary>
        public static Color Olive { get { return _colorOlive; } }

        /// <summary>
        /// Gets a value that is known with the name OliveDrab.
        /// </summary>
        public static Color OliveDrab { get { return _colorOliveDrab; } }

        /// <summary>
        /// Gets a value that is known with the name Orange.
        /// </summary>
        public static Color Orange { get { return _colorOrange; } }

        /// <summary>
        /// Gets a value that is known with the name OrangeRed.
        /// </summary>
        public static Color OrangeRed { get { return _colorOrangeRed; } }

        /// <summary>
        /// Gets a value that is known with the name Orchid.
        /// </summary>
        public static Color Orchid { get { return _colorOrchid; } }

        /// <summary>
        /// Gets a value that is known with the name PaleGoldenrod.
        /// </summary>
        public static Color PaleGoldenrod { get { return _colorPaleGoldenrod; } }

        /// <summary>
        /// Gets a value that is known with the name PaleGreen.
        /// </summary>
        public static Color PaleGreen { get { return _colorPaleGreen; } }

        /// <summary>
        /// Gets a value that is known with the name PaleTurquoise.
        /// </summary>
        public static Color PaleTurquoise { get { return _colorPaleTurquoise; } }

        /// <summary>
        /// Gets a value that is known with the name PaleVioletRed.
        /// </summary>
        public static Color PaleVioletRed { get { return _colorPaleVioletRed; } }

        /// <summary>
        /// Gets a value that is known with the name PapayaWhip.
        /// </summary>
        public static Color PapayaWhip { get { return _colorPapayaWhip; } }

        /// <summary>
        /// Gets a value that is known with the name PeachPuff.
        /// </summary>
        public static Color PeachPuff { get { return _colorPeachPuff; } }

        /// <summary>
        /// Gets a value that is known with the name Peru.
        /// </summary>
        public static Color Peru { get { return _colorPeru; } }

        /// <summary>
        /// Gets a value that is known with the name Pink.
        /// </summary>
        public static Color Pink { get { return _colorPink; } }

        /// <summary>
        /// Gets a value that is known with the name Plum.
        /// </summary>
        public static Color Plum { get { return _colorPlum; } }

        /// <summary>
        /// Gets a value that is known with the name PowderBlue.
        /// </summary>
        public static Color PowderBlue { get { return _colorPowderBlue; } }

        /// <summary>
        /// Gets a value that is known with the name Purple.
        /// </summary>
        public static Color Purple { get { return _colorPurple; } }

        /// <summary>
        /// Gets a value that is known with the name Red.
        /// </summary>
        public static Color Red { get { return _colorRed; } }

        /// <summary>
        /// Gets a value that is known with the name RosyBrown.
        /// </summary>
        public static Color RosyBrown { get { return _colorRosyBrown; } }

        /// <summary>
        /// Gets a value that is known with the name RoyalBlue.
        /// </summary>
        public static Color RoyalBlue { get { return _colorRoyalBlue; } }

        /// <summary>
        /// Gets a value that is known with the name SaddleBrown.
        /// </summary>
        public static Color SaddleBrown { get { return _colorSaddleBrown; } }

        /// <summary>
        /// Gets a value that is known with the name Salmon.
        /// </summary>
        public static Color Salmon { get { return _colorSalmon; } }

        /// <summary>
        /// Gets a value that is known with the name SandyBrown.
        /// </summary>
        public static Color SandyBrown { get { return _colorSandyBrown; } }

        /// <summary>
        /// Gets a value that is known with the name SeaGreen.
        /// </summary>
        public static Color SeaGreen { get { return _colorSeaGreen; } }

        /// <summary>
        /// Gets a value that is known with the name SeaShell.
        /// </summary>
        public static Color SeaShell { get { return _colorSeaShell; } }

        /// <summary>
        /// Gets a value that is known with the name Sienna.
        /// </summary>
        public static Color Sienna { get { return _colorSienna; } }

        /// <summary>
        /// Gets a value that is known with the name Silver.
        /// </summary>
        public static Color Silver { get { return _colorSilver; } }

        /// <summary>
        /// Gets a value that is known with the name SkyBlue.
        /// </summary>
        public static Color SkyBlue { get { return _colorSkyBlue; } }

        /// <summary>
        /// Gets a value that is known with the name SlateBlue.
        /// </summary>
        public static Color SlateBlue { get { return _colorSlateBlue; } }

        /// <summary>
        /// Gets a value that is known with the name SlateGray.
        /// </summary>
        public static Color SlateGray { get { return _colorSlateGray; } }

        /// <summary>
        /// Gets a value that is known with the name Snow.
        /// </summary>
        public static Color Snow { get { return _colorSnow; } }

        /// <summary>
        /// Gets a value that is known with the name SpringGreen.
        /// </summary>
        public static Color SpringGreen { get { return _colorSpringGreen; } }

        /// <summary>
        /// Gets a value that is known with the name SteelBlue.
        /// </summary>
        public static Color SteelBlue { get { return _colorSteelBlue; } }

        /// <summary>
        /// Gets a value that is known with the name Tan.
        /// </summary>
        public static Color Tan { get { return _colorTan; } }

        /// <summary>
        /// Gets a value that is known with the name Teal.
        /// </summary>
        public static Color Teal { get { return _colorTeal; } }

        /// <summary>
        /// Gets a value that is known with the name Thistle.
        /// </summary>
        public static Color Thistle { get { return _colorThistle; } }

        /// <summary>
        /// Gets a value that is known with the name Tomato.
        /// </summary>
        public static Color Tomato { get { return _colorTomato; } }

        /// <summary>
        /// Gets a value that is known with the name Turquoise.
        /// </summary>
        public static Color Turquoise { get { return _colorTurquoise; } }

        /// <summary>
        /// Gets a value that is known with the name Violet.
        /// </summary>
        public static Color Violet { get { return _colorViolet; } }

        /// <summary>
        /// Gets a value that is known with the name Wheat.
        /// </summary>
        public static Color Wheat { get { return _colorWheat; } }

        /// <summary>
        /// Gets a value that is known with the name White.
        /// </summary>
        public static Color White { get { return _colorWhite; } }

        /// <summary>
        /// Gets a value that is known with the name WhiteSmoke.
        /// </summary>
        public static Color WhiteSmoke { get { return _colorWhiteSmoke; } }

        /// <summary>
        /// Gets a value that is known with the name Yellow.
        /// </summary>
        public static Color Yellow { get { return _colorYellow; } }

        /// <summary>
        /// Gets a value that is known with the name YellowGreen.
        /// </summary>
        public static Color YellowGreen { get { return _colorYellowGreen; } }

	}
}
