using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    // EXAMPLE:
    /*
      <xdr:blipFill>
        <a:blip xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships" r:embed="rId1"/>
        <a:stretch>
          <a:fillRect/>
        </a:stretch>
      </xdr:blipFill>
    */

    /// <summary>
    /// Specifies a picture used with a picture fill effect.
    /// </summary>
    /// <remarks>
    /// The blip element specifies an image source reference and the color effects which are to be applied to
    /// the image data pointed to by that reference. The referencing mechanism uses a relationship identifier
    /// which references a relationship between the source part and target part. A 'relationship' specifies
    /// what the target part contains as well as the location in the package. The relationships are managed
    /// on a per part basis in the source part's relationship XML part.
    ///
    /// Relationship types all begin with the same basic URI of http://schemas.openxmlformats.org/officeDocument/2006/relationships/.
    /// The relationship anchor points are specified by the r:embed and r:link attributes on the blip element using
    /// the http://schemas.openxmlformats.org/officeDocument/2006/relationships namespace.
    /// The relationship types associated with each are:
    ///     1. http://schemas.openxmlformats.org/officeDocument/2006/relationships/image - embedded images
    ///     2. http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink - linking to external resources (, video, music etc)
    /// </remarks>
    /// <example>
    /// An example blip is given below:
    ///
    /// <xdr:blipFill>
    ///   <a:blip xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships" r:embed="rId1"/>
    ///   <a:stretch>
    ///     <a:fillRect/>
    ///   </a:stretch>
    /// </xdr:blipFill>
    /// </example>
    internal class CT_Blip_DML : CT_Blip,
        ISupportSetProperty
    {
        // default compression state for <blip> element
        private const ST_BlipCompression DefaultCState = default(ST_BlipCompression);

        // constructor
        public CT_Blip_DML()
        {
        }

        // properties
        public CT_AlphaBiLevelEffect AlphaBiLevel { get; set; }
        public CT_AlphaCeilingEffect AlphaCeiling { get; set; }
        public CT_AlphaFloorEffect AlphaFloor { get; set; }
        public CT_AlphaInverseEffect AlphaInv { get; set; }
        public CT_AlphaModulateEffect AlphaMod { get; set; }
        public CT_AlphaModulateFixedEffect AlphaModFix { get; set; }
        public CT_AlphaReplaceEffect AlphaRepl { get; set; }
        public CT_BiLevelEffect BiLevel { get; set; }
        public CT_BlurEffect Blur { get; set; }
        public CT_ColorChangeEffect ClrChange { get; set; }
        public CT_ColorReplaceEffect ClrRepl { get; set; }
        public CT_DuotoneEffect Duotone { get; set; }
        public CT_OfficeArtExtensionList ExtLst { get; set; }
        public CT_FillOverlayEffect FillOverlay { get; set; }
        public CT_GrayscaleEffect Grayscl { get; set; }
        public CT_HSLEffect Hsl { get; set; }
        public CT_LuminanceEffect Lum { get; set; }
        public CT_TintEffect Tint { get; set; }

        // interface implementations
        #region ISupportSetProperty Members

        public void SetProperty(ElementPropertyIds propId, object value)
        {
            // Maps a property id from the reader onto the matching effect slot. Each case casts
            // with 'as', so a value of the wrong type leaves that slot null rather than throwing,
            // and an id not listed here is ignored without error.
            switch (propId)
            {
                case ElementPropertyIds.AlphaBiLevel:
                    this.AlphaBiLevel = value as CT_AlphaBiLevelEffect;
                    break;
                case ElementPropertyIds.AlphaCeilingEffect:
                    this.AlphaCeiling = value as CT_AlphaCeilingEffect;
                    break;
                case ElementPropertyIds.AlphaFloorEffect:
                    this.AlphaFloor = value as CT_AlphaFloorEffect;
                    break;
                case ElementPropertyIds.AlphaInverseEffect:
                    this.AlphaInv = value as CT_AlphaInverseEffect;
                    break;
                case ElementPropertyIds.AlphaModulateEffect:
                    this.AlphaMod = value as CT_AlphaModulateEffect;
                    break;
                case ElementPropertyIds.AlphaModulateFixedEffect:
                    this.AlphaModFix = value as CT_AlphaModulateFixedEffect;
                    break;
                case ElementPropertyIds.AlphaReplaceEffect:
                    this.AlphaRepl = value as CT_AlphaReplaceEffect;
                    break;
                case ElementPropertyIds.BiLevelEffect:
                    this.BiLevel = value as CT_BiLevelEffect;
                    break;
                case ElementPropertyIds.BlurEffect:
                    this.Blur = value as CT_BlurEffect;
                    break;
                case ElementPropertyIds.ColorChangeEffect:
                    this.ClrChange = value as CT_ColorChangeEffect;
                    break;
                case ElementPropertyIds.ColorReplaceEffect:
                    this.ClrRepl = value as CT_ColorReplaceEffect;
                    break;
                case ElementPropertyIds.DuotoneEffect:
                    this.Duotone = value as CT_DuotoneEffect;
                    break;
                // The extension list shares this switch with the effects, so it is stored the same
                // way, through a cast that yields null on a type mismatch.
                case ElementPropertyIds.ExtensionList:
                    this.ExtLst = value as CT_OfficeArtExtensionList;
                    break;
                case ElementPropertyIds.FillOverlayEffect:
                    this.FillOverlay = value as CT_FillOverlayEffect;
                    break;
                case ElementPropertyIds.GrayscaleEffect:
                    this.Grayscl = value as CT_GrayscaleEffect;
                    break;
                case ElementPropertyIds.HSLEffect:
                    this.Hsl = value as CT_HSLEffect;
                    break;
                case ElementPropertyIds.LuminanceEffect:
                    this.Lum = value as CT_LuminanceEffect;
                    break;
                case ElementPropertyIds.TintEffect:
                    this.Tint = value as CT_TintEffect;
                    break;
            }
        }

        #endregion //ISupportSetProperty Members

        /// <summary>
        /// Builds the blip from the attributes of the current element only. The effect children are
        /// not read here; they reach the instance later through SetProperty.
        /// </summary>
        internal static CT_Blip_DML Read(XmlPartManagerBase partManager)
        {
            string embed, link;
            ST_BlipCompression? cstate;

            // The shared reader fills embed, link and cstate; cstate stays null when the attribute
            // is absent, and that null is kept so nothing is written back for it later.
            NamespaceDefinitions.DrawingMLMain.ReadBlipElement(partManager, out embed, out link, out cstate, false);

            CT_Blip_DML result = new CT_Blip_DML
                                     {
                                         Embed = embed,
                                         Link =  link,
                                         CState = cstate,
                                     };

            return result;
        }

        /// <summary>
        /// Opens the element under the "a" prefix and writes only the cstate attribute. The element
        /// is left open, so the caller must write any children and then close it.
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, string elementName, ST_BlipCompression? cstate = null)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");

            string attr, value;
            // A null cstate writes no attribute at all, which differs from writing the default
            // compression state.
            if (cstate != null)
            {
                attr = "cstate";
                // The enum is turned into its attribute spelling by the shared helper rather than
                // by ToString, so the text written matches what the reader parses.
                value = NamespaceDefinitions.XmlNamespaceDefinitionBase.GetEnumAttributeString<ST_BlipCompression>(cstate.Value);
                partManager.XmlWriteManager.WriteAttribute(attr, value);
            }
        }
    }
}
