/*
 * Specializes the dashboard export settings for SkiaSharp. The logo is held as an SKBitmap, and
 * base64 logo text is decoded and encoded through NativeDataLayerImageUtility instead of being
 * kept as a string. Data and capture entries read from JSON become RPExportDataObject instances.
 */
using SkiaSharp;
using System.Collections.Generic;

namespace Infragistics.ReportPlus.DataLayer
{
    public class RPExportDashboardObject : RPExportDashboardObjectBase
    {
        /// <summary>
        /// Typed view over the base LogoObj. The getter casts, so a null logo reads as null, and
        /// any other non-SKBitmap value throws InvalidCastException.
        /// </summary>
        public SKBitmap Logo
        {
            get
            {
                return (SKBitmap)LogoObj;
            }
            set
            {
                LogoObj = value;
            }
        }


        public RPExportDashboardObject(string format, string title, string description, CPList data, CPList filters, string userTimeZone) : base(format, title, description, data, filters, userTimeZone)
        {
        }

        public RPExportDashboardObject(string format, string title, string description, CPList data, CPList filters, CPList captures, string poweredBy, string createdBy, string userLanguage, string userTimeZone) : base(format, title, description, data,
            filters, captures, poweredBy, createdBy, userLanguage, userTimeZone)
        {
        }

        /// <summary>
        /// The base JSON constructor calls the overrides below while it loads. They touch no
        /// instance state, so they work before this constructor body runs.
        /// </summary>
        public RPExportDashboardObject(IReadOnlyDictionary<string, object> json) : base(json)
        {
        }

        protected override object ConvertBase64StringToImage(string base64Image)
        {
            return NativeDataLayerImageUtility.ConvertBase64StringToImage(base64Image);
        }

        protected override string GetBase64ImageData(object image)
        {
            return NativeDataLayerImageUtility.GetBase64ImageData((SKBitmap)image);
        }

        protected override RPExportDataObjectBase CreateExportDataObject(Dictionary<string, object> json)
        {
            return new RPExportDataObject(json);
        }
    }
}
