/*
 * Reads and writes an Escher property table: a run of six-byte entries, each a 16-bit id-and-flags
 * word plus a 32-bit value, followed by the data blobs of the complex entries. Load reads Instance
 * entries and points blip-id entries at an image for the shape on the context stack. It then sorts
 * the list and reads the blobs in the order the entries appeared in the stream. Save writes the
 * entries and then the blobs, both in the sorted list order. Derived classes reach the shared list
 * through Properties.
 */
namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
    using System.Collections.Generic;
    using System.Text;
    using System;
    using Infragistics.Documents.Core;

    internal abstract class PropertyTableBase : EscherRecordBase
    {
        #region Constructor

        /// <summary>
        /// Builds a table for saving with version 3, Instance set to the entry count, and a record
        /// length of six bytes per entry plus each complex entry's blob. For example, two entries
        /// where one holds a 10-byte blob give 6 + 6 + 10 = 22. Complex values must be BinaryData
        /// here, because of the cast.
        /// </summary>
        public PropertyTableBase(List<PropertyTableBase_PropertyValue> properties)
            : this(3, (ushort)properties.Count, 0)
        {
            this.properties = properties;

            uint length = 0;
            foreach (PropertyTableBase_PropertyValue property in this.properties)
            {
                length += 6;
                if (property.IsComplex)
                {
                    length += (uint)((BinaryData)property.Value).Buffer.Length;
                }
            }

            this.RecordLength = length;
        }

        /// <summary>
        /// Used when a table is about to be loaded; the list stays null until Load runs.
        /// </summary>
        public PropertyTableBase(byte version, ushort instance, uint recordLength) : base(version, instance, recordLength) { }

        #endregion Constructor

        #region Base class overrides

        #region Load/Save

        public override void Load(WorkbookLoadManagerExcel2003 loadManager)
        {
            // The shape may be null. It is only used to attach images for blip-id entries.
            WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();

            this.properties = new List<PropertyTableBase_PropertyValue>();

            // Instance holds the number of fixed entries. Each iteration consumes exactly six
            // bytes.
            for (int i = 0; i < this.Instance; i++)
            {
                ushort value = loadManager.CurrentRecordStream.ReadUInt16();
                uint data = loadManager.CurrentRecordStream.ReadUInt32();

                // Worked example: a word of 0x4104 gives type 0x0104, complex false and blipId
                // true.
                PropertyType type = (PropertyType)(ushort)(value & 0x3FFF);
                // The low 14 bits contain the property ID.  They have the same meaning as 
                // the OPID fields for the Escher Option Table (record 0xF00B).  Within a blip, 
                // three properties are specified: 

                bool complex = (value & 0x8000) == 0x8000;
                // The highest bit (0x8000) contains the fComplex flag.  It indicates 
                // whether the data field for this property contains a raw four-byte 
                // value (either an integer or an array handle), or an array handle 
                // that references four bytes preceding the allocated array. 

                bool blipId = (value & 0x4000) == 0x4000 && !complex;
                // The next highest bit (0x4000) contains the fBid flag.  It indicates 
                // whether this property is the special BLIP ID property.  A value of 
                // true (1) indicates that the property is the blip Id.

                PropertyTableBase_PropertyValue property = new PropertyTableBase_PropertyValue(type, data, complex, blipId);

                // A blip-id value is a 1-based index into the load manager's image list, so a data
                // value of 3 selects Images[2]. Zero means no image. The int.MaxValue bound keeps
                // the cast to int non-negative. A complex entry never gets here, because blipId is
                // cleared whenever the complex bit is set.
                if (blipId && shape != null && data >= 1 && data <= int.MaxValue)
                {
                    // Only shapes that implement IWorksheetImage receive the image. Other shapes
                    // keep the entry but nothing is assigned.
                    if (shape as IWorksheetImage != null)
                    {
                        ((IWorksheetImage)shape).Image = loadManager.Images[(int)data - 1].Image;
                    }
                }

                this.properties.Add(property);
            }

            // The complex data after the fixed entries follows entry order, so it is consumed from
            // a copy taken before this sort. Save writes entries and blobs in the sorted list order.
            List<PropertyTableBase_PropertyValue> entryOrder = new List<PropertyTableBase_PropertyValue>(this.properties);
            // The sort uses the ordering defined by PropertyTableBase_PropertyValue. The comment
            // above explains why the unsorted copy is kept.
            this.properties.Sort();

            // This is the length of the whole record stream, not the bytes that remain. It is only
            // an upper bound for declared blob sizes.
            long streamLength = loadManager.CurrentRecordStream.Length;

            foreach (PropertyTableBase_PropertyValue property in entryOrder)
            {
                if (property.IsComplex)
                {
                    // For a complex entry, the fixed 32-bit field holds the byte count of its
                    // blob, which is replaced below by the blob itself.
                    uint declaredLength = (uint)property.Value;
                    // A declared size larger than the stream is clamped to the stream length (at
                    // most int.MaxValue). For example, with a declared size of 5000 and a stream
                    // length of 300, 300 bytes are requested.
                    int length = declaredLength > streamLength ? (int)Math.Min(streamLength, int.MaxValue) : (int)declaredLength;

                    if (length == 0)
                    {
                        // A zero-length blob becomes an empty buffer. Save then writes a length of
                        // 0 and no blob bytes.
                        property.Value = new BinaryData(new byte[] { });
                    }
                    else
                    {
                        if (property.IsIMsoArray)
                        {
                            #region IMsoArray
                            // IMsoArray
                            // This structure has the same arangement as FOPTE except for its 
                            // complex data.  If fComplex bit is set then the property complex 
                            // data is as follows:
                            //		- When IMsoArray::pData is zero the array is empty and the 
                            //		  array fields are not allocated, not even wEmptyVal.
                            //		- When IMsoArray::pData is not set it is an offset to an 
                            //		  array of data called cData. There are cbElem bytes of that data 
                            //		  starting at array location IMsoArray::pData.
                            //	- When IMsoArray::wEmptyVal is 0xFFF0, cbElem is ignored and is 
                            //	  assumed to be four bytes (since these arrays all contain point 
                            //	  data).  When cbElem is not 0xFFF0 it is bytes per array element 
                            //	  and the parent property determines the data structure in the array.

                            if (length < 6)
                            {
                                // Fewer than six bytes cannot hold the three-field array header,
                                // so the bytes are kept raw.
                                property.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(length));
                            }
                            else
                            {
                                byte[] arrayHeader = loadManager.CurrentRecordStream.ReadBytes(6);
                                ushort cdData = BitConverter.ToUInt16(arrayHeader, 0);
                                ushort cbElem = BitConverter.ToUInt16(arrayHeader, 2);
                                ushort wEmptyVal = BitConverter.ToUInt16(arrayHeader, 4);
                                // The element size is 4 when wEmptyVal is 0xFFF0; otherwise
                                // wEmptyVal itself is used as the size.
                                int itemSize = wEmptyVal == 0xFFF0 ? 4 : wEmptyVal;
                                // The product is computed in long so that a 16-bit count times a
                                // 16-bit size cannot overflow. For example, a count of 10 with
                                // wEmptyVal 0xFFF0 gives 40 bytes.
                                long arrayLength = (long)cdData * itemSize;

                                // These are the declared bytes left after the six-byte header.
                                int cDataLength = length - 6;

                                // The larger of the computed array size and the declared remainder
                                // is read, capped by the stream length. For example, a declared
                                // length of 30 leaves 24, and an array size of 40 means 40 bytes
                                // are read. Save then writes the resulting buffer length of 46,
                                // not 30.
                                long readLength = Math.Min(Math.Max(arrayLength, cDataLength), Math.Min(streamLength, int.MaxValue));
                                byte[] cData = loadManager.CurrentRecordStream.ReadBytes((int)readLength);

                                // The header and the element data are joined into one buffer,
                                // because Save writes each blob as a single Buffer.
                                byte[] combined = new byte[arrayHeader.Length + cData.Length];

                                System.Buffer.BlockCopy(arrayHeader, 0, combined, 0, arrayHeader.Length);
                                System.Buffer.BlockCopy(cData, 0, combined, arrayHeader.Length, cData.Length);

                                property.Value = new BinaryData(combined);
                            } 
                            #endregion IMsoArray
                        }
                        else
                        {
                            // A complex entry that is not an array keeps exactly the clamped
                            // number of bytes.
                            property.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(length));
                        }
                    }
                }


            }
        }

        /// <summary>
        /// The output of base.Save comes first. Each entry then takes six bytes, matching the
        /// length that the list constructor computes.
        /// </summary>
        public override void Save(WorkbookSaveManagerExcel2003 saveManager)
        {
            base.Save(saveManager);

            foreach (PropertyTableBase_PropertyValue property in this.properties)
            {
                // For a complex entry, the written value is the blob's byte count. It stays 0 when
                // the Value is not BinaryData.
                uint data = 0;
                ushort value = 0;

                value |= (ushort)property.PropertyType;
                if (property.IsComplex)
                {
                    // Complex entries carry the fComplex bit only; the blip-id bit is set below
                    // for blip ids alone.
                    value |= 0x8000;
                    BinaryData binaryData = property.Value as BinaryData;
                    if (binaryData != null)
                    {
                        data = (uint)binaryData.Buffer.Length;
                    }
                }
                else
                {
                    // A simple entry's Value must be a boxed uint, because of the unboxing cast.
                    data = (uint)property.Value;
                }

                // For example, a simple blip-id entry of type 0x0104 is written as the word
                // 0x4104.
                if (property.IsBlipId)
                {
                    value |= 0x4000;
                }

                // The id-and-flags word is written before the 32-bit value, the same order that
                // Load reads them.
                saveManager.CurrentRecordStream.Write(value);
                saveManager.CurrentRecordStream.Write(data);
            }

            // The blobs follow in the same list order as their entries, so each length written
            // above matches the blob at the same position.
            foreach (PropertyTableBase_PropertyValue property in this.properties)
            {
                if (property.IsComplex)
                {
                    BinaryData binaryData = property.Value as BinaryData;
                    if (binaryData != null)
                    {
                        saveManager.CurrentRecordStream.Write(binaryData.Buffer);
                    }
                }
            }
        }

        #endregion Load/Save

        #region ToString

        /// <summary>
        /// Produces a text dump that lists each property's index, type and value between divider
        /// lines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("------------------------------");
            builder.Append("\n");
            builder.Append(base.ToString());
            builder.Append("\n\n");

            if (this.properties != null)
            {
                for (int i = 0; i < this.properties.Count; i++)
                {
                    builder.AppendFormat("Property {0}: {1}\n", i, this.properties[i].PropertyType);
                    // For the three name and description types, the value is cast to a byte array
                    // and decoded as UTF-16 with its final two bytes dropped.
                    if (this.properties[i].PropertyType == PropertyType.BLIPName || this.properties[i].PropertyType == PropertyType.GroupShapeName || this.properties[i].PropertyType == PropertyType.GroupShapeDescription)
                    {
                        builder.AppendFormat("\tValue: {0}\n", Encoding.Unicode.GetString((byte[])this.properties[i].Value, 0, ((byte[])this.properties[i].Value).Length - 2));
                    }
                    else
                    {
                        // Byte arrays are printed as dash-separated hex. Any other value uses its
                        // own ToString.
                        if (this.properties[i].Value is byte[])
                        {
                            builder.AppendFormat("\tValue: {0}\n", BitConverter.ToString((byte[])this.properties[i].Value));
                        }
                        else
                        {
                            builder.AppendFormat("\tValue: {0}\n", this.properties[i].Value);
                        }
                    }
                }
            }

            builder.Append("------------------------------");

            return builder.ToString();
        }

        #endregion ToString

        #endregion Base class overrides


        #region Properies

        /// <summary>
        /// Gives derived classes the live list rather than a copy. It is null until the list
        /// constructor or Load has run.
        /// </summary>
        protected List<PropertyTableBase_PropertyValue> Properties
        {
            get { return this.properties; }
        }

        #endregion Properies
        #region Fields

        private List<PropertyTableBase_PropertyValue> properties;

        #endregion Fields

        #region Constants

        #region FillStyleProperies
        /// <summary>
        /// Each fUse constant equals its matching flag constant plus 16, for example
        /// FillStyleProp_fUsefFilled 20 and FillStyleProp_fFilled 4. No constant in this block is
        /// read by this class.
        /// </summary>
        public const int FillStyleProp_fUsefRecolorFillAsPicture = 22;
        public const int FillStyleProp_fUsefUseShapeAnchor = 21;
        public const int FillStyleProp_fUsefFilled = 20;
        public const int FillStyleProp_fUsefHitTestFill = 19;
        public const int FillStyleProp_fUsefillShape = 18;
        public const int FillStyleProp_fUsefillUseRect = 17;
        public const int FillStyleProp_fUsefNoFillHitTest = 16;

        public const int FillStyleProp_fRecolorFillAsPicture = 6;
        public const int FillStyleProp_fUseShapeAnchor = 5;
        public const int FillStyleProp_fFilled = 4;
        public const int FillStyleProp_fHitTestFill = 3;
        public const int FillStyleProp_fillShape = 2;
        public const int FillStyleProp_fillUseRect = 1;
        public const int FillStyleProp_fNoFillHitTest = 0;
        #endregion FillStyleProperies

        #region GroupShapeProperies
        /// <summary>
        /// This group pairs flags 0 to 15 with fUse values 16 to 31, so together they cover every
        /// position from 0 to 31.
        /// </summary>
        public const int GroupShapeProp_fUsefLayoutInCell = 31;
        public const int GroupShapeProp_fUsefIsBullet = 30;
        public const int GroupShapeProp_fUsefStandardHR = 29;
        public const int GroupShapeProp_fUsefNoshadeHR = 28;
        public const int GroupShapeProp_fUsefHorizRule = 27;
        public const int GroupShapeProp_fUsefUserDrawn = 26;
        public const int GroupShapeProp_fUsefAllowOverlap = 25;
        public const int GroupShapeProp_fUsefReallyHidden = 24;
        public const int GroupShapeProp_fUsefScriptAnchor = 23;
        public const int GroupShapeProp_fUsefEditedWrap = 22;
        public const int GroupShapeProp_fUsefBehindDocument = 21;
        public const int GroupShapeProp_fUsefOnDblClickNotify = 20;
        public const int GroupShapeProp_fUsefIsButton = 19;
        public const int GroupShapeProp_fUsefOneD = 18;
        public const int GroupShapeProp_fUsefHidden = 17;
        public const int GroupShapeProp_fUsefPrint = 16;
        public const int GroupShapeProp_fLayoutInCell = 15;
        public const int GroupShapeProp_fIsBullet = 14;
        public const int GroupShapeProp_fStandardHR = 13;
        public const int GroupShapeProp_fNoshadeHR = 12;
        public const int GroupShapeProp_fHorizRule = 11;
        public const int GroupShapeProp_fUserDrawn = 10;
        public const int GroupShapeProp_fAllowOverlap = 9;
        public const int GroupShapeProp_fReallyHidden = 8;
        public const int GroupShapeProp_fScriptAnchor = 7;
        public const int GroupShapeProp_fEditedWrap = 6;
        public const int GroupShapeProp_fBehindDocument = 5;
        public const int GroupShapeProp_fOnDblClickNotify = 4;
        public const int GroupShapeProp_fIsButton = 3;
        public const int GroupShapeProp_fOneD = 2;
        public const int GroupShapeProp_fHidden = 1;
        public const int GroupShapeProp_fPrint = 0;
        #endregion GroupShapeProperies

        #region LineStyleProperies
        /// <summary>
        /// Positions 7, 8, 23 and 24 are skipped here, but the plus-16 pairing still holds, for
        /// example 25 with 9.
        /// </summary>
        public const int LineStyleProp_fUsefLineOpaqueBackColor = 25;
        public const int LineStyleProp_fUsefInsetPen = 22;
        public const int LineStyleProp_fUsefInsetPenOK = 21;
        public const int LineStyleProp_fUsefArrowheadsOK = 20;
        public const int LineStyleProp_fUsefLine = 19;
        public const int LineStyleProp_fUsefHitTestLine = 18;
        public const int LineStyleProp_fUsefLineFillShape = 17;
        public const int LineStyleProp_fUsefNoLineDrawDash = 16;

        public const int LineStyleProp_fLineOpaqueBackColor = 9;
        public const int LineStyleProp_fInsetPen = 6;
        public const int LineStyleProp_fInsetPenOK = 5;
        public const int LineStyleProp_fArrowheadsOK = 4;
        public const int LineStyleProp_fLine = 3;
        public const int LineStyleProp_fHitTestLine = 2;
        public const int LineStyleProp_fLineFillShape = 1;
        public const int LineStyleProp_fNoLineDrawDash = 0;
        #endregion LineStyleProperies

        #region ProtectionProperies
        public const int ProtectionProp_fUsefLockAgainstUngrouping = 25;
        public const int ProtectionProp_fUsefLockRotation = 24;
        public const int ProtectionProp_fUsefLockAspectRatio = 23;
        public const int ProtectionProp_fUsefLockPosition = 22;
        public const int ProtectionProp_fUsefLockAgainstSelect = 21;
        public const int ProtectionProp_fUsefLockCropping = 20;
        public const int ProtectionProp_fUsefLockVertices = 19;
        public const int ProtectionProp_fUsefLockText = 18;
        public const int ProtectionProp_fUsefLockAdjustHandles = 17;
        public const int ProtectionProp_fUsefLockAgainstGrouping = 16;

        public const int ProtectionProp_fLockAgainstUngrouping = 9;
        public const int ProtectionProp_fLockRotation = 8;
        public const int ProtectionProp_fLockAspectRatio = 7;
        public const int ProtectionProp_fLockPosition = 6;
        public const int ProtectionProp_fLockAgainstSelect = 5;
        public const int ProtectionProp_fLockCropping = 4;
        public const int ProtectionProp_fLockVertices = 3;
        public const int ProtectionProp_fLockText = 2;
        public const int ProtectionProp_fLockAdjustHandles = 1;
        public const int ProtectionProp_fLockAgainstGrouping = 0;
        #endregion ProtectionProperies

        #region ShapeProperies
        public const int ShapeProp_fUsefPolicyLabel = 25;
        public const int ShapeProp_fUsefPolicyBarcode = 24;
        public const int ShapeProp_fUsefFlipHOverride = 23;
        public const int ShapeProp_fUsefFlipVOverride = 22;
        public const int ShapeProp_fUsefOleIcon = 21;
        public const int ShapeProp_fUsefPreferRelativeResize = 20;
        public const int ShapeProp_fUsefLockShapeType = 19;
        public const int ShapeProp_fUsefInitiator = 18;
        public const int ShapeProp_fUsefDeleteAttachedObject = 17;
        public const int ShapeProp_fUsefBackground = 16;

        public const int ShapeProp_fPolicyLabel = 9;
        public const int ShapeProp_fPolicyBarcode = 8;
        public const int ShapeProp_fFlipHOverride = 7;
        public const int ShapeProp_fFlipVOverride = 6;
        public const int ShapeProp_fOleIcon = 5;
        public const int ShapeProp_fPreferRelativeResize = 4;
        public const int ShapeProp_fLockShapeType = 3;
        public const int ShapeProp_fInitiator = 2;
        public const int ShapeProp_fDeleteAttachedObject = 1;
        public const int ShapeProp_fBackground = 0;
        #endregion ShapeProperies

        #region TextProperies
        public const int TextProp_fUsefSelectText = 20;
        public const int TextProp_fUsefAutoTextMargin = 19;
        public const int TextProp_fUsefRotateText = 18;
        public const int TextProp_fUsefFitShapeToText = 17;
        public const int TextProp_fUsefFitTextToShape = 16;

        public const int TextProp_fSelectText = 4;
        public const int TextProp_fAutoTextMargin = 3;
        public const int TextProp_fRotateText = 2;
        public const int TextProp_fFitShapeToText = 1;
        public const int TextProp_fFitTextToShape = 0;
        #endregion TextProperies

        #endregion Constants
    }
}
