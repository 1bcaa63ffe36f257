/*
 * Describes a file by name, local path, MIME type, size, payload and URL, and checks whether its
 * MIME type marks an image that can be uploaded.
 */
namespace Infragistics
{
    public class CPFile
    {
        public CPFile()
        {
        }

        public string Name { get; set; }
        public string Path { get; set; } // Full local filesystem file path
        public string MimeType { get; set; }
        public long Size { get; set; }
        public object Data { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// Returns true only when MimeType starts with "image" and ends with one of the listed
        /// subtypes. For example "image/png" and "image/jpg" pass, while "image/tiff" and a null
        /// MimeType return false.
        /// </summary>
        public bool IsUploadableImage()
        {
            if (this.MimeType != null && NativeStringUtility.StartsWith(this.MimeType, "image"))
            {
                var extensions = ArrayUtility.ToList(new string[] { "jpeg", "jpg", "bmp", "gif", "png" });
                for (int i = 0; i < extensions.Count; i++)
                {
                    if (NativeStringUtility.EndsWith(this.MimeType, (string)extensions[i]))
                    {
                        // it's supported!
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
