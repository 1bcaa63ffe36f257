/*
 * Represents one position on an audio CD as a track number plus an optional time, and moves it to
 * and from XML attributes. Read scans the current element's attributes and hands back the track
 * and time through out parameters. Write opens an element with the "a" prefix and writes the two
 * values as attributes. It leaves that element open, so the caller writes any children and then
 * the end element.
 */
namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    using System;
    using System.Globalization;
    using Infragistics.Documents.OfficeOpenXml;
    using Infragistics.Documents.OfficeOpenXml.Core;
    using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
    internal class CT_AudioCDTime
    {
        /// <summary>
        /// Holds zero. Read does not fall back to it: a missing time attribute leaves the time
        /// null.
        /// </summary>
        internal const uint DefaultTime = 0;
        private byte trackField;
        private uint? timeField;
        public CT_AudioCDTime()
        {
        }
        public byte Track { get { return trackField; } set { trackField = value; } }
        public uint? Time { get { return timeField; } set { timeField = value; } }
        /// <summary>
        /// A missing attribute leaves track at 0 and time null, and a repeated attribute overwrites
        /// the earlier value. Parsing uses the invariant culture, so "12" gives 12 under any
        /// machine locale. A track above 255 makes byte.Parse throw, and text that is not a number
        /// makes either parse throw.
        /// </summary>
        internal static void Read(XmlPartManagerBase partManager, out Byte track, out uint? time)
        {
            track = 0;
            time = default(uint?);
            foreach (AttributeValue attribute in partManager.XmlReadManager.CurrentElementAttributes)
            {
                string attName;
                QualifiedNameInfo attQualName = attribute.AttributeName;
                attName = attQualName.GetStrictQualifiedName(partManager.DocumentManager);
                // Any attribute whose strict qualified name is neither "track" nor "time" is
                // skipped.
                switch (attName)
                {
                    case ATTR_track:
                        track = byte.Parse(attribute.Value, CultureInfo.InvariantCulture);
                    break;
                                        
                    case ATTR_time:
                        time = uint.Parse(attribute.Value, CultureInfo.InvariantCulture);
                    break;
                                        
                }
            }
            
        }

        /// <summary>
        /// Time is written first and only when it has a value; track is always written. For
        /// example, a null time with track 3 gives only track="3", while time 90 with track 3 gives
        /// time="90" then track="3".
        /// </summary>
        internal static void Write(XmlPartManagerBase partManager, String elementName, uint? time, Byte track)
        {
            partManager.XmlWriteManager.WriteStartElement(elementName, "a");
            string attValue = null;
            string attName = null;
            if (time.HasValue)
            {   attName = ATTR_time;
                attValue = time.Value.ToString(CultureInfo.InvariantCulture); 
                partManager.XmlWriteManager.WriteAttribute(attName, attValue);
            }

            attName = ATTR_track;
            attValue = track.ToString(CultureInfo.InvariantCulture); 
            partManager.XmlWriteManager.WriteAttribute(attName, attValue);
        }
        public override string ToString()
        {
            System.Type type = this.GetType();
            if (type == null)
            {
                return base.ToString();
            }
            else
            {
                return type.Name;
            }
        }
        #region Constants

        #region Attributes

        internal const String ATTR_track = "track";
        internal const String ATTR_time = "time";

        #endregion// Attributes

        #endregion //Constants

    }
}
