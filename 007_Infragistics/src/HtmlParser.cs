/*
 * Pulls page metadata (title, description, image, favicon, canonical URL) out of HTML with a small
 * hand-written character scanner. SimpleHtmlParser either downloads a page and parses its text or
 * parses a given string, and both paths feed an HtmlReader built over a CPStringStream. The reader
 * steps through the text one character at a time and yields one HtmlElement per '<'. Each element
 * carries a lowercased tag name, a list of HtmlProperty attributes and the text up to the next
 * angle bracket. ExtractMetadataFromReader walks those elements in order, applies first-match and
 * override rules per field, and then fills in fallbacks.
 */
using System;
using System.Text;

namespace Infragistics {
    public class SimpleHtmlParser {

        /// <summary>
        /// The pending download, kept so Cancel can stop it; a second ExtractMetadataFromPage call
        /// replaces the reference.
        /// </summary>
        private LoadTextRequest _loadUrlRequest;

        /// <summary>
        /// On success the downloaded text is parsed and the requested URL is stamped into
        /// OriginalUrl before successHandler runs. Errors go straight to errorBlock.
        /// </summary>
        public void ExtractMetadataFromPage(string url, ObjectBlock successHandler, RequestErrorBlock errorBlock) {
            this._loadUrlRequest = new LoadTextRequest(url, (RequestBase r,object o) => {
                HtmlMetadata md = this.ExtractMetadataFromString((string)o);
                if (md != null) {
                    md.OriginalUrl = url;
                }
                successHandler(md);
            }, errorBlock);
            this._loadUrlRequest.Execute();
        }

        public HtmlMetadata ExtractMetadataFromString(string html) {
            HtmlReader reader = new HtmlReader(new CPStringStream(html));
            return ExtractMetadataFromReader(reader);
        }

        /// <summary>
        /// Does nothing before ExtractMetadataFromPage has started a download.
        /// </summary>
        public void Cancel() {
            if (this._loadUrlRequest != null) {
                this._loadUrlRequest.Cancel();
            }
        }

        /// <summary>
        /// Per-field rules: the title comes from the first title tag, and any og:title meta seen
        /// later overwrites it. ImageUrl takes the first img whose src contains .jpg or .png, and
        /// og:image overwrites it. Description prefers og:description; a name=description meta is
        /// used only while no description is set yet.
        /// </summary>
        public HtmlMetadata ExtractMetadataFromReader(HtmlReader reader) {
            HtmlMetadata data = new HtmlMetadata();

            String imageFromIconTag = null;
            String imageFromIconTagSmall = null;
            // recordedIconSize starts far above any real icon width as a marker for none recorded
            // yet. It then tracks the smallest sized icon of at least minSizeOfIcon found so far.
            int recordedIconSize = 10000;
            int minSizeOfIcon = 32;

            while (reader.ReadNextHtmlElement()) {

                if (data.Title == null && "title".Equals(reader.Element.TagName)) {
                    data.Title = reader.Element.Content;
                } else if (data.ImageUrl == null && "img".Equals(reader.Element.TagName)) {

                    HtmlProperty imageSrc = reader.Element.FindPropertyByName("src");
                    if (imageSrc != null && imageSrc.Value != null) {
                        String lower = imageSrc.Value.ToLower();
                        // Lowercasing makes the match case-insensitive and it can hit anywhere in
                        // the URL, so a src of /a.PNG?x=1 qualifies.
                        if (NativeStringUtility.Contains(lower, ".jpg") || NativeStringUtility.Contains(lower, ".png")) {
                            data.ImageUrl = imageSrc.Value;
                        }
                    }
                } else if (data.FavIconUrl == null && "link".Equals(reader.Element.TagName)) {

                    HtmlProperty anyFaviconProp = reader.Element.FindPropertyByName("rel");
                    if (anyFaviconProp != null && anyFaviconProp.Value != null) {

                        // A shortcut icon link sets FavIconUrl directly, and because FavIconUrl is
                        // then non-null, no later link tag is examined.
                        if (anyFaviconProp.Value.ToLower().Equals("shortcut icon")) {
                            HtmlProperty attrValue = reader.Element.FindPropertyByName("href");
                            if (attrValue != null && attrValue.Value != null) {
                                data.FavIconUrl = attrValue.Value;
                            }
                        } else if (anyFaviconProp.Value.ToLower().Equals("icon")) {

                            HtmlProperty attrValueHref = reader.Element.FindPropertyByName("href");
                            HtmlProperty attrValueSizes = reader.Element.FindPropertyByName("sizes");
                            // Once an icon of exactly minSizeOfIcon is recorded, recordedIconSize
                            // is no longer above the minimum, so later icon links are ignored.
                            if (attrValueHref != null && attrValueHref.Value != null && recordedIconSize > minSizeOfIcon) {

                                if (attrValueSizes != null) {
                                    String iconSizeDefinition = attrValueSizes.Value.ToLower();
                                    // Reads the width from a value such as 64x64: splitting on x
                                    // gives 64. When ConvertToInt returns its default,
                                    // recordedIconSize, the size < recordedIconSize test fails and
                                    // the link is skipped.
                                    String sizeStr = NativeStringUtility.Split(iconSizeDefinition, "x")[0];
                                    int size = NativeStringUtility.ConvertToInt(sizeStr, recordedIconSize);
                                    // Example: icons sized 16, 48 and 32 in that order store 16's
                                    // href as the small fallback, then record 48, then record 32.
                                    // After that recordedIconSize is 32, so no later icon is
                                    // considered.
                                    if (size < recordedIconSize) {
                                        if (size >= minSizeOfIcon) {
                                            recordedIconSize = size;
                                            imageFromIconTag = attrValueHref.Value;
                                        } else {
                                            imageFromIconTagSmall = attrValueHref.Value;
                                        }
                                    }

                                } else {
                                    // An icon without sizes replaces the chosen href but leaves
                                    // recordedIconSize alone, so a later sized icon under the
                                    // recorded size can still replace it.
                                    imageFromIconTag = attrValueHref.Value;
                                }
                            }
                        }
                    }
                } else if ("meta".Equals(reader.Element.TagName)) {

                    // OG MetaData
                    HtmlProperty propProp = reader.Element.FindPropertyByName("property");
                    HtmlProperty nameProp = reader.Element.FindPropertyByName("name");
                    HtmlProperty contentProp = reader.Element.FindPropertyByName("content");

                    // og: values overwrite whatever earlier tags set, including a title read from
                    // the title tag or an image from an img tag.
                    if (propProp != null && contentProp != null) {

                        if (propProp.Value.ToLower() == "og:description") {
                            data.Description = contentProp.Value; ;
                        }
                        if (propProp.Value.ToLower() == "og:image") {
                            data.ImageUrl = contentProp.Value;
                        }
                        if (propProp.Value.ToLower() == "og:url") {
                            data.Url = contentProp.Value;
                        }
                        if (propProp.Value.ToLower() == "og:title") {
                            data.Title = contentProp.Value;
                        }
                    }

                    // META DATA
                    if (nameProp != null && contentProp != null && nameProp.Value == "description" && data.Description == null) {
                        data.Description = contentProp.Value; ;
                    }
                }
            }

            // Strips line breaks and surrounding whitespace; for example a title of newline, two
            // spaces, My Page, space, CR, LF becomes My Page.
            if (data.Title != null) {
                data.Title = NativeStringUtility.Replace(data.Title, "\n", "");
                data.Title = NativeStringUtility.Replace(data.Title, "\r", "");
                data.Title = NativeStringUtility.Trim(data.Title);
            }

            // Favicon fallback order: a shortcut icon, then the best sized or unsized icon, then
            // the under-minimum icon. Only when no image was found at all does it fall back to the
            // site-relative /favicon.ico.
            if (data.FavIconUrl == null) {
                if (imageFromIconTag != null) {
                    data.FavIconUrl = imageFromIconTag;
                } else if (imageFromIconTagSmall != null) {
                    data.FavIconUrl = imageFromIconTagSmall;
                } else if (data.ImageUrl == null) {
                    data.FavIconUrl = "/favicon.ico";
                }
            }

            return data;
        }
    }

    /// <summary>
    /// Scans one character at a time. The field c always holds the current, not yet consumed
    /// character, and each Read helper leaves c on the first character it did not use.
    /// </summary>
    public class HtmlReader {

        public const string TitleTagName = "title";
        public const string MetaTagName = "meta";
        public const string ImageTagName = "img";
        public const string LinkTagName = "link";

        /// <summary>
        /// Replaced on each successful ReadNextHtmlElement; only the latest element is held.
        /// </summary>
        public HtmlElement Element { get; private set; }

        /// <summary>
        /// Current lookahead character; it starts as the default char, so the first
        /// ReadNextHtmlElement call simply advances.
        /// </summary>
        private char c;

        /// <summary>
        /// Cleared when the stream returns -1; every scanning loop stops on it.
        /// </summary>
        private bool _running;
        private readonly CPStringStream _stream;
        public HtmlReader(CPStringStream stream) {
            this._stream = stream;
            this._running = true;
        }

        /// <summary>
        /// Skips characters until a '&lt;', then reads the tag name, the attributes and the
        /// content. For example, &lt;title&gt;Hello&lt;/title&gt; yields tag title with Content
        /// Hello. The closing tag then yields an element with an empty tag name, because '/' is not
        /// a letter.
        /// </summary>
        public bool ReadNextHtmlElement() {
            do {
                if (MatchStartTag()) {

                    this.ReadNextChar();
                    this.Element = new HtmlElement();
                    this.Element.TagName = this.ReadTagName().ToLower();
                    this.Element.Properties = this.ReadProperties();

                    if (MatchEndTag()) {
                        this.ReadNextChar();
                    }

                    this.Element.Content = this.ReadContent();
                    // Returns true even if the text ended inside the tag; the next call then finds
                    // _running false and returns false.
                    return true;
                } else {
                    this.ReadNextChar();
                }
            } while (_running);
        return false;
        }

        private void ReadNextChar() {
            int value = this._stream.ReadByte();
            this.c = (char)value;

            if (value == -1) {
                this._running = false;
                return;
            }
            if (value < 0) {
                c = ' ';
            }
        }

        private bool MatchStartTag() {
            return this.c == '<';
        }

        private bool MatchEndTag() {
            return this.c == '>';
        }

        private void ConsumeWhiteSpace() {
            while (IsWhiteSpace(c)) {
                this.ReadNextChar();
            }
        }

        private bool MatchLetter() {
            return IsEnglishLetter(c);
        }

        private void AppendCurrentChar(StringBuilder sb) {
            sb.Append(c);
        }

        /// <summary>
        /// Accepts ASCII letters and '-' only, so a digit ends the name: &lt;h1&gt; reads as h.
        /// </summary>
        private string ReadTagName() {
            StringBuilder sb = new StringBuilder();
            while (_running) {
                if (this.MatchLetter() == false && c != '-') {
                    break;
                }

                this.AppendCurrentChar(sb);
                this.ReadNextChar();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads attributes until it meets an empty name or a '&gt;' right after a value. An
        /// attribute without '=' gets a null Value, as for defer in &lt;script defer&gt;.
        /// </summary>
        private CPList ReadProperties() {
            CPList props = new CPList();
            while (_running) {
                String propName = this.ReadPropertyName();
                if (propName == null || propName.Equals("")) {
                    break;
                }
                string propVal = null;
                this.ConsumeWhiteSpace();
                if (this.ConsumeEqualSign() && propName != null && !propName.Equals("")) {
                    propVal = this.ReadPropertyValue();
                }
                HtmlProperty prop = new HtmlProperty();
                prop.Name = propName;
                prop.Value = propVal;
                props.Add(prop);

                if (MatchEndTag()) {
                    break;
                }
            }

            return props;
        }

        private bool ConsumeEqualSign() {
            if (c == '=') {
                this.ReadNextChar();
                return true;
            }
            return false;
        }

        private string ReadPropertyName() {
            this.ConsumeWhiteSpace();

            StringBuilder sb = new StringBuilder();
            while (_running) {
                if (this.MatchLetter() == false && c != '-') {
                    break;
                }
                this.AppendCurrentChar(sb);
                this.ReadNextChar();
            }
            return sb.ToString();
        }

        /// <summary>
        /// A quoted value ends at its matching quote or at '&gt;', so spaces inside quotes are kept
        /// but a '&gt;' inside quotes cuts the value short. An unquoted value also ends at
        /// whitespace, because quoteChar then stays '\0'.
        /// </summary>
        private string ReadPropertyValue() {
            StringBuilder sb = new StringBuilder();
            this.ConsumeWhiteSpace();

            char quoteChar = '\0';
            if (c == '\'' || c == '"') {
                quoteChar = c;
                this.ReadNextChar();
            }
            while (_running) {
                if ((this.c == quoteChar) || this.MatchEndTag() || (quoteChar == '\0' && IsWhiteSpace(this.c))) {
                    if ((c == quoteChar)) {
                        this.ReadNextChar();
                    }
                    break;
                }
                this.AppendCurrentChar(sb);
                this.ReadNextChar();
            }
            return sb.ToString();
        }

        private static bool IsWhiteSpace(char c) {
            // Space, the control range 9 to 13 (tab through carriage return), and the code points
            // 160 and 133 all count as whitespace.
            return c == ' ' || (c >= 9 && c <= 13) || c == 160 || c == 133;
        }

        private bool IsEnglishLetter(char c) {
            return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
        }

        /// <summary>
        /// Collects raw text up to the next '&lt;' or '&gt;'; for a title,
        /// ExtractMetadataFromReader strips line breaks and trims it afterwards.
        /// </summary>
        private string ReadContent() {
            StringBuilder sb = new StringBuilder();
            while (_running) {
                if ((c == -1) || MatchStartTag() || MatchEndTag()) {
                    break;
                }
                this.AppendCurrentChar(sb);
                this.ReadNextChar();
            }

            return sb.ToString();
        }
    }

    public class HtmlElement {
        public String TagName;
        public CPList Properties;
        public String Content;

        /// <summary>
        /// Returns the first attribute whose name equals name exactly. Attribute names are stored
        /// as written, not lowercased, so SRC does not match src.
        /// </summary>
        internal HtmlProperty FindPropertyByName(string name) {
            if (this.Properties == null) {
                return null;
            }

            int length = this.Properties.Count;
            for (int i = 0; i < length; i++) {
                HtmlProperty prop = (HtmlProperty)this.Properties[i];
                if (name.Equals(prop.Name)) {
                    return prop;
                }
            }
            return null;
        }
    }

    public class HtmlProperty {
        public String Name;
        public String Value;
    }

    public class HtmlMetadata {
        public string OriginalUrl;
        public string Title;
        public string Url;
        public string Description;
        public string ImageUrl;
        public string FavIconUrl;

        /// <summary>
        /// True only when Title, Url, Description, ImageUrl and FavIconUrl are all null or empty;
        /// OriginalUrl is not checked.
        /// </summary>
        public bool IsEmpty() {
            if ((this.Title == null) || (this.Title == "")) {
                if ((this.Url == null) || (this.Url == "")) {
                    if ((this.Description == null) || (this.Description == "")) {
                        if ((this.ImageUrl == null) || (this.ImageUrl == "")) {
                            if ((this.FavIconUrl == null) || (this.FavIconUrl == "")) {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }


    /// <summary>
    /// Hands out one UTF-16 character per ReadByte as an int and returns -1 once the string is used
    /// up, the end marker HtmlReader checks for.
    /// </summary>
    public class CPStringStream {
        private string _s;
        private int currentPosition;

        public CPStringStream(String s) {
            this._s = s;
            this.currentPosition = 0;
        }

        public int ReadByte() {
            // A null string fails here on Length; an empty string returns -1 on the first call.
            if (this.currentPosition >= this._s.Length) {
                return -1;
            }

            char nextChar = NativeStringUtility.CharAt(this._s, this.currentPosition);
            this.currentPosition++;
            return nextChar;
        }

    }
}
