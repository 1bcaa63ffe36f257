/*
 * Models a date axis of a chart and lets the chart reader and writer handle it through the IAxis
 * interface. During loading, SetProperty receives each parsed child element and stores it in the
 * matching typed property, handing any other id to the lazily created EG_AxShared group. During
 * saving, IAxis.Save writes the dateAx element with the shared group first and then the optional
 * date-specific children. The IAxis getters turn the stored elements into nullable values, report
 * the axis as a time-scale category axis and return null for settings this type does not keep.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.Excel.Charts;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	// MEMBER@:CT_DateAx_Item
	// MEMBER@:CT_DateAx_Item.minOccurs:0
	// MEMBER@:CT_DateAx_Item.description:value expected to be of type CT_ValAx from DML::CHART namespace
	// MEMBER@:CT_DateAx_Item.CType:CT_ValAx
	// MEMBER@:CT_DateAx_Item.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_auto
	// MEMBER@:CT_DateAx_auto.minOccurs:0
	// MEMBER@:CT_DateAx_auto.description:value expected to be of type CT_Boolean from DML::CHART namespace
	// MEMBER@:CT_DateAx_auto.CType:CT_Boolean
	// MEMBER@:CT_DateAx_auto.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_lblOffset
	// MEMBER@:CT_DateAx_lblOffset.minOccurs:0
	// MEMBER@:CT_DateAx_lblOffset.description:value expected to be of type CT_LblOffset from DML::CHART namespace
	// MEMBER@:CT_DateAx_lblOffset.CType:CT_LblOffset
	// MEMBER@:CT_DateAx_lblOffset.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_baseTimeUnit
	// MEMBER@:CT_DateAx_baseTimeUnit.minOccurs:0
	// MEMBER@:CT_DateAx_baseTimeUnit.description:value expected to be of type CT_TimeUnit from DML::CHART namespace
	// MEMBER@:CT_DateAx_baseTimeUnit.CType:CT_TimeUnit
	// MEMBER@:CT_DateAx_baseTimeUnit.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_majorUnit
	// MEMBER@:CT_DateAx_majorUnit.minOccurs:0
	// MEMBER@:CT_DateAx_majorUnit.description:value expected to be of type CT_AxisUnit from DML::CHART namespace
	// MEMBER@:CT_DateAx_majorUnit.CType:CT_AxisUnit
	// MEMBER@:CT_DateAx_majorUnit.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_majorTimeUnit
	// MEMBER@:CT_DateAx_majorTimeUnit.minOccurs:0
	// MEMBER@:CT_DateAx_majorTimeUnit.description:value expected to be of type CT_TimeUnit from DML::CHART namespace
	// MEMBER@:CT_DateAx_majorTimeUnit.CType:CT_TimeUnit
	// MEMBER@:CT_DateAx_majorTimeUnit.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_minorUnit
	// MEMBER@:CT_DateAx_minorUnit.minOccurs:0
	// MEMBER@:CT_DateAx_minorUnit.description:value expected to be of type CT_AxisUnit from DML::CHART namespace
	// MEMBER@:CT_DateAx_minorUnit.CType:CT_AxisUnit
	// MEMBER@:CT_DateAx_minorUnit.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_minorTimeUnit
	// MEMBER@:CT_DateAx_minorTimeUnit.minOccurs:0
	// MEMBER@:CT_DateAx_minorTimeUnit.description:value expected to be of type CT_TimeUnit from DML::CHART namespace
	// MEMBER@:CT_DateAx_minorTimeUnit.CType:CT_TimeUnit
	// MEMBER@:CT_DateAx_minorTimeUnit.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart
	// MEMBER@:CT_DateAx_extLst
	// MEMBER@:CT_DateAx_extLst.minOccurs:0
	// MEMBER@:CT_DateAx_extLst.description:value expected to be of type CT_ExtensionList of DML::CHART namespace
	// MEMBER@:CT_DateAx_extLst.CType:CT_ExtensionList
	// MEMBER@:CT_DateAx_extLst.CNamespace:http://purl.oclc.org/ooxml/drawingml/chart

	internal class CT_DateAx : ISupportSetProperty, IAxis
	{
		#region Properties

			#region Item
				/// <summary>
				/// Not assigned by SetProperty and not written by Save in this class.
				/// </summary>
				private object itemField;

				/// <summary>
				/// Gets/sets the <see cref="Item"/>
				/// </summary>
				public object Item
				{ 
					get { return this.itemField;  }
					set { this.itemField = value;  }
				}
			#endregion //Item			

			#region Auto
				/// <summary>
				/// Null means the auto element was absent; IAxis.BaseUnit then treats the base unit
				/// as automatic.
				/// </summary>
				private CT_Boolean autoField;

				/// <summary>
				/// Gets/sets the <see cref="Auto"/>
				/// </summary>
				public CT_Boolean Auto
				{ 
					get { return this.autoField;  }
					set { this.autoField = value;  }
				}
			#endregion //Auto			

			#region LblOffset
				/// <summary>
				/// Null when lblOffset was absent; IAxis.TickLabelOffset then reports null instead
				/// of a number.
				/// </summary>
				private CT_LblOffset lblOffsetField;

				/// <summary>
				/// Gets/sets the <see cref="LblOffset"/>
				/// </summary>
				public CT_LblOffset LblOffset
				{ 
					get { return this.lblOffsetField;  }
					set { this.lblOffsetField = value;  }
				}
			#endregion //LblOffset			

			#region BaseTimeUnit
				/// <summary>
				/// When null, IAxis.BaseUnit reports no base time unit.
				/// </summary>
				private CT_TimeUnit baseTimeUnitField;

				/// <summary>
				/// Gets/sets the <see cref="BaseTimeUnit"/>
				/// </summary>
				public CT_TimeUnit BaseTimeUnit
				{ 
					get { return this.baseTimeUnitField;  }
					set { this.baseTimeUnitField = value;  }
				}
			#endregion //BaseTimeUnit			

			#region MajorUnit
				/// <summary>
				/// Read by TryGetMajorMinorUnit; null leaves its major out value null.
				/// </summary>
				private CT_AxisUnit majorUnitField;

				/// <summary>
				/// Gets/sets the <see cref="MajorUnit"/>
				/// </summary>
				public CT_AxisUnit MajorUnit
				{ 
					get { return this.majorUnitField;  }
					set { this.majorUnitField = value;  }
				}
			#endregion //MajorUnit			

			#region MajorTimeUnit
				/// <summary>
				/// Read by TryGetMajorMinorTimeUnit; null leaves its major out value null.
				/// </summary>
				private CT_TimeUnit majorTimeUnitField;

				/// <summary>
				/// Gets/sets the <see cref="MajorTimeUnit"/>
				/// </summary>
				public CT_TimeUnit MajorTimeUnit
				{ 
					get { return this.majorTimeUnitField;  }
					set { this.majorTimeUnitField = value;  }
				}
			#endregion //MajorTimeUnit			

			#region MinorUnit
				/// <summary>
				/// Read by TryGetMajorMinorUnit; null leaves its minor out value null.
				/// </summary>
				private CT_AxisUnit minorUnitField;

				/// <summary>
				/// Gets/sets the <see cref="MinorUnit"/>
				/// </summary>
				public CT_AxisUnit MinorUnit
				{ 
					get { return this.minorUnitField;  }
					set { this.minorUnitField = value;  }
				}
			#endregion //MinorUnit			

			#region MinorTimeUnit
				/// <summary>
				/// Read by TryGetMajorMinorTimeUnit; null leaves its minor out value null.
				/// </summary>
				private CT_TimeUnit minorTimeUnitField;

				/// <summary>
				/// Gets/sets the <see cref="MinorTimeUnit"/>
				/// </summary>
				public CT_TimeUnit MinorTimeUnit
				{ 
					get { return this.minorTimeUnitField;  }
					set { this.minorTimeUnitField = value;  }
				}
			#endregion //MinorTimeUnit			

			#region ExtLst
				/// <summary>
				/// Filled by SetProperty but not written by IAxis.Save.
				/// </summary>
				private List<CT_Extension> extLstField;

				/// <summary>
				/// Gets/sets the <see cref="ExtLst"/>
				/// </summary>
				public List<CT_Extension> ExtLst
				{ 
					get { return this.extLstField;  }
					set { this.extLstField = value;  }
				}
			#endregion //ExtLst			
    
		#endregion Properties	

		#region SLS Helpers

		#region Group

			/// <summary>
			/// Created on first access of Group, so Group never returns null and the default branch
			/// of SetProperty always has a target.
			/// </summary>
			private EG_AxShared _group;
			public EG_AxShared Group
			{
				get
				{
					if ( _group == null )
						_group = new EG_AxShared();

					return _group;
				}
			}

		#endregion Group

		#endregion SLS Helpers

		#region System.Object methods

			#region ToString
				/// <summary>
				/// Overridden. Returns the named of the class.
				/// </summary>
				/// <returns>Returns the name of the class.</returns>
				public override string ToString()
				{
					Type type = this.GetType();

					if (type == null)
						return base.ToString();

					return type.Name;
				} 
			#endregion //ToString
		#endregion // System.Object methods 	
    
		#region Constructor

			/// <summary>
			/// Initializes a new <see cref="CT_DateAx"/> instance
            /// </summary>
            public CT_DateAx( ) 
			{
			}

		#endregion Constructor

        #region ISupportSetProperty Members

        /// <summary>
        /// Called once per parsed child element; each known id stores the value with an as-cast, so
        /// a value of the wrong type is stored as null instead of throwing.
        /// </summary>
        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Auto:
                    this.Auto = value as CT_Boolean;
                    break;

                case ElementPropertyIds.LblOffset:
                    this.LblOffset = value as CT_LblOffset;
                    break;

                case ElementPropertyIds.BaseTimeUnit:
                    this.BaseTimeUnit = value as CT_TimeUnit;
                    break;

                case ElementPropertyIds.MajorUnit:
                    this.MajorUnit = value as CT_AxisUnit;
                    break;

                case ElementPropertyIds.MajorTimeUnit:
                    this.MajorTimeUnit = value as CT_TimeUnit;
                    break;

                case ElementPropertyIds.MinorUnit:
                    this.MinorUnit = value as CT_AxisUnit;
                    break;

                case ElementPropertyIds.MinorTimeUnit:
                    this.MinorTimeUnit = value as CT_TimeUnit;
                    break;

                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;

                default:
                    // Ids not handled above go to the shared group only when it reports them
                    // through HasProperty; any other id is dropped without error.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                    }
                    break;
            }
        }

        #endregion

        #region IAxis Members

        /// <summary>
        /// Reported as a category axis; the date form shows through CategoryType, which returns
        /// TimeScale.
        /// </summary>
        AxisType IAxis.AxisType { get { return AxisType.Category; } }

        /// <summary>
        /// The axis id comes from the shared group's axId element.
        /// </summary>
        uint IAxis.Id { get { return this.Group.AxId.Val; } }

        /// <summary>
        /// The crossing axis id is taken from the shared group and cast to uint.
        /// </summary>
        uint IAxis.CrossAxId { get { return (uint)this.Group.CrossAx; } }

        EG_AxShared IAxis.SharedProps { get { return this.Group; } }

        /// <summary>
        /// A date axis always reports false here.
        /// </summary>
        bool IAxis.AxisCrossesBetween { get { return false; } }

        /// <summary>
        /// Pairs the base time unit, or null when baseTimeUnit is absent, with whether the unit is
        /// automatic; for example baseTimeUnit days with an auto element whose resolved value is
        /// false gives (days, false), and neither element present gives (null, true).
        /// </summary>
        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get
            {
                ST_TimeUnit? baseUnit = null;
                if (this.BaseTimeUnit != null)
                    baseUnit = this.BaseTimeUnit.Val;

                // An absent auto element counts as automatic.
                bool isAutomatic = (this.Auto != null) ? this.Auto.ValResolved : true;
                return new Tuple<ST_TimeUnit?, bool>(baseUnit, isAutomatic);
            }
        }

        /// <summary>
        /// Display units, label alignment, multi-level labels and the label and tick-mark skips are
        /// not stored on this type, so these members return null.
        /// </summary>
        CT_DispUnits IAxis.DispUnits { get { return null; } }

        ST_LblAlgn? IAxis.TickLabelAlignment { get { return null; } }

        bool? IAxis.TickLabelMultiLevel { get { return null; } }

        int? IAxis.TickLabelSkip { get { return null; } }

        int? IAxis.TickMarkSkipValue { get { return null; } }

        int? IAxis.TickLabelOffset
        {
            // The unsigned 16-bit offset widens to int without loss; a stored 100 is returned as
            // 100.
            get { return (this.LblOffset == null) ? (int?)null : (int)this.LblOffset.Val; }
        }

        CategoryType? IAxis.CategoryType
        {
            // Every date axis reports the time-scale category type.
            get { return CategoryType.TimeScale; }
        }

        /// <summary>
        /// Writes the whole dateAx element, with every child inside it, before the matching
        /// WriteEndElement.
        /// </summary>
        void IAxis.Save(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager, Infragistics.Documents.Excel.Serialization.WorkbookSaveManagerExcel2007 saveManager, Infragistics.Documents.OfficeOpenXml.Core.XmlWriteManager writer)
        {
            // The element name is given as a namespace-qualified name with a null prefix argument.
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/dateAx", null);

            // Group's getter never returns null, so this check always passes and the shared axis
            // elements are always written, ahead of the date-specific ones.
            if (this.Group != null)
                this.Group.Save(partManager, saveManager, writer, null);

            // The remaining children are written only when present and in the dateAx sequence
            // order of auto, lblOffset, baseTimeUnit, majorUnit, majorTimeUnit, minorUnit,
            // minorTimeUnit; moving a call changes element order in the output. Item and ExtLst
            // are not written.
            if (this.Auto != null)
                this.Auto.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/auto", "c");

            if (LblOffset != null)
                LblOffset.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/lblOffset");

            if (BaseTimeUnit != null)
                BaseTimeUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/baseTimeUnit");

            if (MajorUnit != null)
                MajorUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorUnit");

            if (MajorTimeUnit != null)
                MajorTimeUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/majorTimeUnit");

            if (MinorUnit != null)
                MinorUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorUnit");

            if (MinorTimeUnit != null)
                MinorTimeUnit.Save(partManager, saveManager, writer, "http://purl.oclc.org/ooxml/drawingml/chart/minorTimeUnit");

            writer.WriteEndElement();
        }

        /// <summary>
        /// Always returns true; each out value is the stored unit or null when that element is
        /// absent, so callers must test the nullables and not the return value.
        /// </summary>
        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            major = minor = null;

            if (this.MajorUnit != null)
                major = this.MajorUnit.Val;

            if (this.MinorUnit != null)
                minor = this.MinorUnit.Val;

            return true;
        }

        /// <summary>
        /// Always returns true; each out value is the stored time unit or null when that element is
        /// absent.
        /// </summary>
        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
        {
            major = minor = null;

            if (this.MajorTimeUnit != null)
                major = this.MajorTimeUnit.Val;

            if (this.MinorTimeUnit != null)
                minor = this.MinorTimeUnit.Val;

            return true;
        }

        #endregion IAxis Members
    }
}
