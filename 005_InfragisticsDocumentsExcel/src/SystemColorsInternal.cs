/*
 * Maps a fixed set of colour names onto the matching System.Drawing.SystemColors entries. Each
 * name is exposed through two static properties. The Storage property returns the SystemColors
 * value unchanged, and the plain property passes that same value through Utilities.ToNative. Both
 * go through one private switch on a private enum, and the class keeps no state. IsDefined checks
 * a colour separately from that switch: it only asks whether the colour was created as a system
 * colour.
 */
using System.Drawing;
namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Static and stateless, with no fields. Every getter resolves its colour again on each call,
    /// so results are not cached between calls.
    /// </summary>
    internal static class SystemColorsInternal
    {
        /// <summary>
        /// Produces the value for every property without the Storage suffix. It looks up the same
        /// Color that the matching Storage property returns and hands it to Utilities.ToNative, so
        /// each pair shares one lookup and differs only by that call.
        /// </summary>
        private static System.Drawing.Color GetColor(SystemColorValue color)
        {
            return Utilities.ToNative(GetStorageColor(color));
        }
        /// <summary>
        /// Produces the value for every Storage property and also feeds GetColor. Each call reads
        /// the SystemColors property again, so the result follows the system colour settings at the
        /// time of the call.
        /// </summary>
        private static System.Drawing.Color GetStorageColor(SystemColorValue color)
        {
            // Each case returns the SystemColors property with the same name as the enum member.
            // For example, SystemColorValue.GrayText returns SystemColors.GrayText. Adding an enum
            // member without a case here sends it to the default branch.
            switch (color)
            {
                case SystemColorValue.ActiveBorder:
                    return SystemColors.ActiveBorder;
                case SystemColorValue.ActiveCaption:
                    return SystemColors.ActiveCaption;
                case SystemColorValue.ActiveCaptionText:
                    return SystemColors.ActiveCaptionText;
                case SystemColorValue.AppWorkspace:
                    return SystemColors.AppWorkspace;
                case SystemColorValue.ButtonFace:
                    return SystemColors.ButtonFace;
                case SystemColorValue.ButtonHighlight:
                    return SystemColors.ButtonHighlight;
                case SystemColorValue.ButtonShadow:
                    return SystemColors.ButtonShadow;
                case SystemColorValue.Control:
                    return SystemColors.Control;
                case SystemColorValue.ControlDark:
                    return SystemColors.ControlDark;
                case SystemColorValue.ControlDarkDark:
                    return SystemColors.ControlDarkDark;
                case SystemColorValue.ControlLight:
                    return SystemColors.ControlLight;
                case SystemColorValue.ControlLightLight:
                    return SystemColors.ControlLightLight;
                case SystemColorValue.ControlText:
                    return SystemColors.ControlText;
                case SystemColorValue.Desktop:
                    return SystemColors.Desktop;
                case SystemColorValue.GradientActiveCaption:
                    return SystemColors.GradientActiveCaption;
                case SystemColorValue.GradientInactiveCaption:
                    return SystemColors.GradientInactiveCaption;
                case SystemColorValue.GrayText:
                    return SystemColors.GrayText;
                case SystemColorValue.Highlight:
                    return SystemColors.Highlight;
                case SystemColorValue.HighlightText:
                    return SystemColors.HighlightText;
                case SystemColorValue.HotTrack:
                    return SystemColors.HotTrack;
                case SystemColorValue.InactiveBorder:
                    return SystemColors.InactiveBorder;
                case SystemColorValue.InactiveCaption:
                    return SystemColors.InactiveCaption;
                case SystemColorValue.InactiveCaptionText:
                    return SystemColors.InactiveCaptionText;
                case SystemColorValue.Info:
                    return SystemColors.Info;
                case SystemColorValue.InfoText:
                    return SystemColors.InfoText;
                case SystemColorValue.Menu:
                    return SystemColors.Menu;
                case SystemColorValue.MenuBar:
                    return SystemColors.MenuBar;
                case SystemColorValue.MenuHighlight:
                    return SystemColors.MenuHighlight;
                case SystemColorValue.MenuText:
                    return SystemColors.MenuText;
                case SystemColorValue.ScrollBar:
                    return SystemColors.ScrollBar;
                case SystemColorValue.Window:
                    return SystemColors.Window;
                case SystemColorValue.WindowFrame:
                    return SystemColors.WindowFrame;
                case SystemColorValue.WindowText:
                    return SystemColors.WindowText;
                // Reached by MaxValue and by any out-of-range cast such as (SystemColorValue)40.
                // Color.Empty has IsEmpty true and IsSystemColor false, so IsDefined reports false
                // for this result.
                default:
                    return System.Drawing.Color.Empty;
            }
        }
        /// <summary>
        /// Looks only at how the Color was created, not at its ARGB bytes, and never consults the
        /// switch above. SystemColors.Window gives true. Color.FromArgb with the same ARGB bytes
        /// gives false, and Color.Empty also gives false.
        /// </summary>
        public static bool IsDefined(System.Drawing.Color color)
        {
            return color.IsSystemColor;
        }
        /// <summary>
        /// Each colour name has a pair of properties: NameColor calls GetColor and NameColorStorage
        /// calls GetStorageColor, with the same SystemColorValue member. Keep the two members of a
        /// pair on the same enum value, or they would read different system colours.
        /// </summary>
        public static System.Drawing.Color ActiveBorderColor
        {
            get { return GetColor(SystemColorValue.ActiveBorder); }
        }
        /// <summary>
        /// Returns the SystemColors value with no conversion, so IsDefined returns true for it.
        /// </summary>
        public static System.Drawing.Color ActiveBorderColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ActiveBorder); }
        }
        public static System.Drawing.Color ActiveCaptionColor
        {
            get { return GetColor(SystemColorValue.ActiveCaption); }
        }
        public static System.Drawing.Color ActiveCaptionColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ActiveCaption); }
        }
        public static System.Drawing.Color ActiveCaptionTextColor
        {
            get { return GetColor(SystemColorValue.ActiveCaptionText); }
        }
        public static System.Drawing.Color ActiveCaptionTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ActiveCaptionText); }
        }
        public static System.Drawing.Color AppWorkspaceColor
        {
            get { return GetColor(SystemColorValue.AppWorkspace); }
        }
        public static System.Drawing.Color AppWorkspaceColorStorage
        {
            get { return GetStorageColor(SystemColorValue.AppWorkspace); }
        }
        /// <summary>
        /// Declared between AppWorkspace and ButtonFace, unlike the enum order. Declaration order
        /// has no effect, because each property names its enum member explicitly.
        /// </summary>
        public static System.Drawing.Color ControlColor
        {
            get { return GetColor(SystemColorValue.Control); }
        }
        public static System.Drawing.Color ControlColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Control); }
        }
        /// <summary>
        /// ButtonFace, ButtonHighlight and ButtonShadow each use their own enum member. Each one
        /// follows its own SystemColors entry, even where the system gives two entries the same
        /// colour.
        /// </summary>
        public static System.Drawing.Color ButtonFaceColor
        {
            get { return GetColor(SystemColorValue.ButtonFace); }
        }
        public static System.Drawing.Color ButtonFaceColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ButtonFace); }
        }
        public static System.Drawing.Color ButtonHighlightColor
        {
            get { return GetColor(SystemColorValue.ButtonHighlight); }
        }
        public static System.Drawing.Color ButtonHighlightColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ButtonHighlight); }
        }
        public static System.Drawing.Color ButtonShadowColor
        {
            get { return GetColor(SystemColorValue.ButtonShadow); }
        }
        public static System.Drawing.Color ButtonShadowColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ButtonShadow); }
        }
        /// <summary>
        /// The ControlLight, ControlText, ControlLightLight and ControlDark pairs each map
        /// one-to-one onto the SystemColors property of the same name.
        /// </summary>
        public static System.Drawing.Color ControlLightColor
        {
            get { return GetColor(SystemColorValue.ControlLight); }
        }
        public static System.Drawing.Color ControlLightColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ControlLight); }
        }
        public static System.Drawing.Color ControlTextColor
        {
            get { return GetColor(SystemColorValue.ControlText); }
        }
        public static System.Drawing.Color ControlTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ControlText); }
        }
        public static System.Drawing.Color ControlLightLightColor
        {
            get { return GetColor(SystemColorValue.ControlLightLight); }
        }
        public static System.Drawing.Color ControlLightLightColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ControlLightLight); }
        }
        public static System.Drawing.Color ControlDarkColor
        {
            get { return GetColor(SystemColorValue.ControlDark); }
        }
        public static System.Drawing.Color ControlDarkColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ControlDark); }
        }
        /// <summary>
        /// Desktop reads SystemColors.Desktop at every call, like every other getter here. A change
        /// to the system settings between two calls can therefore give two different results.
        /// </summary>
        public static System.Drawing.Color DesktopColor
        {
            get { return GetColor(SystemColorValue.Desktop); }
        }
        public static System.Drawing.Color DesktopColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Desktop); }
        }
        public static System.Drawing.Color GradientActiveCaptionColor
        {
            get { return GetColor(SystemColorValue.GradientActiveCaption); }
        }
        public static System.Drawing.Color GradientActiveCaptionColorStorage
        {
            get { return GetStorageColor(SystemColorValue.GradientActiveCaption); }
        }
        public static System.Drawing.Color GradientInactiveCaptionColor
        {
            get { return GetColor(SystemColorValue.GradientInactiveCaption); }
        }
        public static System.Drawing.Color GradientInactiveCaptionColorStorage
        {
            get { return GetStorageColor(SystemColorValue.GradientInactiveCaption); }
        }
        public static System.Drawing.Color GrayTextColor
        {
            get { return GetColor(SystemColorValue.GrayText); }
        }
        public static System.Drawing.Color GrayTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.GrayText); }
        }
        /// <summary>
        /// Highlight and HighlightText are separate lookups. Reading both costs two switch passes
        /// and two SystemColors reads.
        /// </summary>
        public static System.Drawing.Color HighlightColor
        {
            get { return GetColor(SystemColorValue.Highlight); }
        }
        public static System.Drawing.Color HighlightColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Highlight); }
        }
        public static System.Drawing.Color HighlightTextColor
        {
            get { return GetColor(SystemColorValue.HighlightText); }
        }
        public static System.Drawing.Color HighlightTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.HighlightText); }
        }
        public static System.Drawing.Color HotTrackColor
        {
            get { return GetColor(SystemColorValue.HotTrack); }
        }
        public static System.Drawing.Color HotTrackColorStorage
        {
            get { return GetStorageColor(SystemColorValue.HotTrack); }
        }
        public static System.Drawing.Color InactiveBorderColor
        {
            get { return GetColor(SystemColorValue.InactiveBorder); }
        }
        public static System.Drawing.Color InactiveBorderColorStorage
        {
            get { return GetStorageColor(SystemColorValue.InactiveBorder); }
        }
        public static System.Drawing.Color InactiveCaptionColor
        {
            get { return GetColor(SystemColorValue.InactiveCaption); }
        }
        public static System.Drawing.Color InactiveCaptionColorStorage
        {
            get { return GetStorageColor(SystemColorValue.InactiveCaption); }
        }
        public static System.Drawing.Color InactiveCaptionTextColor
        {
            get { return GetColor(SystemColorValue.InactiveCaptionText); }
        }
        public static System.Drawing.Color InactiveCaptionTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.InactiveCaptionText); }
        }
        public static System.Drawing.Color InfoColor
        {
            get { return GetColor(SystemColorValue.Info); }
        }
        public static System.Drawing.Color InfoColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Info); }
        }
        public static System.Drawing.Color InfoTextColor
        {
            get { return GetColor(SystemColorValue.InfoText); }
        }
        public static System.Drawing.Color InfoTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.InfoText); }
        }
        /// <summary>
        /// The Menu, MenuBar, MenuHighlight and MenuText pairs follow the same pattern: the plain
        /// property converts through GetColor, and the Storage property returns the raw
        /// SystemColors value.
        /// </summary>
        public static System.Drawing.Color MenuColor
        {
            get { return GetColor(SystemColorValue.Menu); }
        }
        public static System.Drawing.Color MenuColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Menu); }
        }
        public static System.Drawing.Color MenuBarColor
        {
            get { return GetColor(SystemColorValue.MenuBar); }
        }
        public static System.Drawing.Color MenuBarColorStorage
        {
            get { return GetStorageColor(SystemColorValue.MenuBar); }
        }
        public static System.Drawing.Color MenuHighlightColor
        {
            get { return GetColor(SystemColorValue.MenuHighlight); }
        }
        public static System.Drawing.Color MenuHighlightColorStorage
        {
            get { return GetStorageColor(SystemColorValue.MenuHighlight); }
        }
        public static System.Drawing.Color MenuTextColor
        {
            get { return GetColor(SystemColorValue.MenuText); }
        }
        public static System.Drawing.Color MenuTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.MenuText); }
        }
        public static System.Drawing.Color ScrollBarColor
        {
            get { return GetColor(SystemColorValue.ScrollBar); }
        }
        public static System.Drawing.Color ScrollBarColorStorage
        {
            get { return GetStorageColor(SystemColorValue.ScrollBar); }
        }
        /// <summary>
        /// The Window, WindowFrame and WindowText pairs end the list. Each one resolves through the
        /// switch cases for the members of the same name.
        /// </summary>
        public static System.Drawing.Color WindowColor
        {
            get { return GetColor(SystemColorValue.Window); }
        }
        public static System.Drawing.Color WindowColorStorage
        {
            get { return GetStorageColor(SystemColorValue.Window); }
        }
        public static System.Drawing.Color WindowFrameColor
        {
            get { return GetColor(SystemColorValue.WindowFrame); }
        }
        public static System.Drawing.Color WindowFrameColorStorage
        {
            get { return GetStorageColor(SystemColorValue.WindowFrame); }
        }
        /// <summary>
        /// The last pair. Its enum member, WindowText, is the last one that has a switch case, so
        /// values after it reach the default branch.
        /// </summary>
        public static System.Drawing.Color WindowTextColor
        {
            get { return GetColor(SystemColorValue.WindowText); }
        }
        public static System.Drawing.Color WindowTextColorStorage
        {
            get { return GetStorageColor(SystemColorValue.WindowText); }
        }
        /// <summary>
        /// Private, so only this class can create these values. Members number from 0 in
        /// declaration order: ActiveBorder is 0 and WindowText is 32. The switch matches them by
        /// name, so reordering them does not change any property's result.
        /// </summary>
        private enum SystemColorValue
        {
            ActiveBorder,
            ActiveCaption,
            ActiveCaptionText,
            AppWorkspace,
            ButtonFace,
            ButtonHighlight,
            ButtonShadow,
            Control,
            ControlDark,
            ControlDarkDark,
            ControlLight,
            ControlLightLight,
            ControlText,
            Desktop,
            GradientActiveCaption,
            GradientInactiveCaption,
            GrayText,
            Highlight,
            HighlightText,
            HotTrack,
            InactiveBorder,
            InactiveCaption,
            InactiveCaptionText,
            Info,
            InfoText,
            Menu,
            MenuBar,
            MenuHighlight,
            MenuText,
            ScrollBar,
            Window,
            WindowFrame,
            WindowText,
            /// <summary>
            /// Equals 33, the number of members declared before it. It has no case in the switch,
            /// so passing it to GetStorageColor or GetColor yields Color.Empty.
            /// </summary>
            MaxValue
        }
    }
}
