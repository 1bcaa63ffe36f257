/*
 * Each handler reads one chart-axis, data-table or legend XML element at the part manager's
 * current position and attaches the parsed value to an object-model element obtained from the
 * manager. Handlers reach that element in one of two ways. One way is GetISupportSetPropertyImpl
 * with a list of acceptable axis types, storing the value through SetProperty under an
 * ElementPropertyIds key. The other is Get<T> for one concrete parent type, assigning a typed
 * property directly. When the lookup yields null, the handler returns without reading the element.
 * Container handlers create an empty object, attach it to the parent and Push it, so handlers for
 * nested elements have a parent to receive their values.
 */
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Chart = Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Xlsx = Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {

        /// <summary>
        /// Serves all four axis kinds through ISupportSetProperty, so the handler never needs to
        /// know which concrete axis type it received; the crossing value is stored under
        /// ElementPropertyIds.CrossesAt.
        /// </summary>
        public static void LoadCrossesAt(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            // The array lists the only element types this handler accepts as a target; if the
            // manager offers none of them, nothing is read or set.
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_ValAx),
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_DateAx),
                typeof(Chart.CT_SerAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            // A null result means no acceptable axis is available; the handler returns before
            // reading, so this element's value is not stored anywhere.
            if (propertySupported == null)
                return;
            // CT_Double.Read returns the finished element object itself, unlike the enum and
            // numeric readers further down that fill an out parameter and are wrapped afterwards.
            Xlsx.CT_Double val = Xlsx.CT_Double.Read(manager);
            propertySupported.SetProperty(ElementPropertyIds.CrossesAt, val);
        }

        /// <summary>
        /// Accepts the same four axis types as LoadCrossesAt but stores a CrossBetween element
        /// under ElementPropertyIds.CrossBetween.
        /// </summary>
        public static void LoadCrossBetween(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_ValAx),
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_DateAx),
                typeof(Chart.CT_SerAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            Chart.ST_CrossBetween value;
            // The reader yields only the enum value, not an element object.
            Chart.CT_CrossBetween.Read(manager, out value);

            // A fresh CT_CrossBetween is built around the enum so SetProperty receives a complete
            // element object, the same shape the other properties receive.
            Chart.CT_CrossBetween val = new Chart.CT_CrossBetween();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.CrossBetween, val);
        }

        /// <summary>
        /// Only value and date axes are accepted; category and series axes are absent from the
        /// array, so on those parents this handler does nothing.
        /// </summary>
        public static void LoadMajorUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_ValAx),
                typeof(Chart.CT_DateAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            double value;
            // The unit is read as a plain double and then wrapped in a new CT_AxisUnit, for
            // example a read of 5 becomes a CT_AxisUnit whose Val is 5.
            Chart.CT_AxisUnit.Read(manager, out value);

            Chart.CT_AxisUnit val = new Chart.CT_AxisUnit();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.MajorUnit, val);
        }

        /// <summary>
        /// Mirrors LoadMajorUnit exactly: same accepted axis types, same CT_AxisUnit reader and
        /// wrapping, differing only in the property id MinorUnit.
        /// </summary>
        public static void LoadMinorUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_ValAx),
                typeof(Chart.CT_DateAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            double value;
            Chart.CT_AxisUnit.Read(manager, out value);

            Chart.CT_AxisUnit val = new Chart.CT_AxisUnit();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.MinorUnit, val);
        }

        /// <summary>
        /// Accepts only a CT_ValAx parent, found with Get rather than a type list, so display units
        /// on any other axis kind are ignored.
        /// </summary>
        public static void LoadDispUnits(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_ValAx parent = Get<Chart.CT_ValAx>(manager, false);
            if (parent == null)
                return;

            Chart.CT_DispUnits val = new Chart.CT_DispUnits();
            // ExtLst starts as an empty list rather than null, so code that adds extensions to
            // this object finds a list in place.
            val.ExtLst = new List<Xlsx.CT_Extension>();
            // The container is attached to the axis before any child is read, so it stays on the
            // axis even if the element turns out to have no children.
            parent.DispUnits = val;
            // Push makes this object the parent for nested handlers; LoadCustUnit, LoadBuiltInUnit
            // and LoadDispUnitsLbl each look up a CT_DispUnits with Get and return silently if
            // none is available.
            Push(manager, val);
        }

        /// <summary>
        /// Stores the logarithmic base on the axis scaling; the double from the reader is wrapped
        /// in a new CT_LogBase before assignment.
        /// </summary>
        public static void LoadLogBase(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Scaling parent = Get<Chart.CT_Scaling>(manager, false);
            if (parent == null)
                return;
            double value;
            Chart.CT_LogBase.Read(manager, out value);

            Chart.CT_LogBase val = new Chart.CT_LogBase();
            val.Val = value;
            parent.LogBase = val;
        }

        public static void LoadOrientation(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Scaling parent = Get<Chart.CT_Scaling>(manager, false);
            if (parent == null)
                return;
            // The orientation enum comes from the OfficeOpenXml.Excel namespace rather than the
            // Chart alias used by the other enum readers here.
            Documents.OfficeOpenXml.Excel.ST_Orientation value;
            Chart.CT_Orientation.Read(manager, out value);

            Chart.CT_Orientation val = new Chart.CT_Orientation();
            val.Val = value;
            parent.Orientation = val;
        }

        /// <summary>
        /// The CT_Double produced by the reader is assigned as is, with no rewrapping; LoadMin
        /// follows the same steps for the Min property.
        /// </summary>
        public static void LoadMax(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Scaling parent = Get<Chart.CT_Scaling>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Double val = Xlsx.CT_Double.Read(manager);
            parent.Max = val;
        }

        public static void LoadMin(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Scaling parent = Get<Chart.CT_Scaling>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Double val = Xlsx.CT_Double.Read(manager);
            parent.Min = val;
        }

        /// <summary>
        /// Needs the CT_DispUnits pushed by LoadDispUnits; the custom unit is stored as the
        /// CT_Double object the reader returns.
        /// </summary>
        public static void LoadCustUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DispUnits parent = Get<Chart.CT_DispUnits>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Double val = Xlsx.CT_Double.Read(manager);
            parent.CustUnit = val;
        }

        /// <summary>
        /// Also depends on a CT_DispUnits parent; the enum value is wrapped in a new CT_BuiltInUnit
        /// before assignment.
        /// </summary>
        public static void LoadBuiltInUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DispUnits parent = Get<Chart.CT_DispUnits>(manager, false);
            if (parent == null)
                return;
            Chart.ST_BuiltInUnit value;
            Chart.CT_BuiltInUnit.Read(manager, out value);

            Chart.CT_BuiltInUnit val = new Chart.CT_BuiltInUnit();
            val.Val = value;
            parent.BuiltInUnit = val;
        }

        /// <summary>
        /// Creates an empty label object with no fields set, hangs it on the display units and
        /// pushes it, so the label's own nested elements are read by other handlers into this
        /// instance.
        /// </summary>
        public static void LoadDispUnitsLbl(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DispUnits parent = Get<Chart.CT_DispUnits>(manager, false);
            if (parent == null)
                return;

            Chart.CT_DispUnitsLbl val = new Chart.CT_DispUnitsLbl();
            parent.DispUnitsLbl = val;
            Push(manager, val);
        }

        /// <summary>
        /// Accepts category and date axes only; the value is stored through SetProperty under
        /// ElementPropertyIds.Auto.
        /// </summary>
        public static void LoadAuto(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_DateAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;

            // Every CT_Boolean read in this class passes ElementNamespaceContext.Chart to the
            // reader.
            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            propertySupported.SetProperty(ElementPropertyIds.Auto, val);
        }

        /// <summary>
        /// Only a CT_CatAx parent is accepted here, so a date axis receives no label alignment from
        /// this handler even though it shares other label handlers.
        /// </summary>
        public static void LoadLblAlgn(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_CatAx parent = Get<Chart.CT_CatAx>(manager, false);
            if (parent == null)
                return;
            Chart.ST_LblAlgn value;
            Chart.CT_LblAlgn.Read(manager, out value);

            Chart.CT_LblAlgn val = new Chart.CT_LblAlgn();
            val.Val = value;
            parent.LblAlgn = val;
        }

        /// <summary>
        /// Accepts the same axis pair as LoadAuto; the offset is read as an unsigned 16-bit value,
        /// so the stored Val ranges from 0 to 65535.
        /// </summary>
        public static void LoadLblOffset(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_DateAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            ushort value;
            Chart.CT_LblOffset.Read(manager, out value);

            Chart.CT_LblOffset val = new Chart.CT_LblOffset();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.LblOffset, val);
        }

        /// <summary>
        /// Category and series axes are accepted here, not date axes, unlike the label-offset
        /// handler above.
        /// </summary>
        public static void LoadTickLblSkip(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_SerAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            ushort value;
            // Reads the skip count as a ushort and wraps it in a new CT_Skip; LoadTickMarkSkip
            // uses the same reader and wrapping with a different property id.
            Chart.CT_Skip.Read(manager, out value);

            Chart.CT_Skip val = new Chart.CT_Skip();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.TickLblSkip, val);
        }

        /// <summary>
        /// Identical in steps to LoadTickLblSkip; only the key, ElementPropertyIds.TickMarkSkip,
        /// tells the two values apart on the axis.
        /// </summary>
        public static void LoadTickMarkSkip(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            System.Type[] objectTypes = new System.Type[] {
                typeof(Chart.CT_CatAx),
                typeof(Chart.CT_SerAx)
            };
            ISupportSetProperty propertySupported = Xlsx.SerializationUtils.GetISupportSetPropertyImpl(manager, objectTypes, false);
            if (propertySupported == null)
                return;
            ushort value;
            Chart.CT_Skip.Read(manager, out value);

            Chart.CT_Skip val = new Chart.CT_Skip();
            val.Val = value;
            propertySupported.SetProperty(ElementPropertyIds.TickMarkSkip, val);
        }

        /// <summary>
        /// Direct typed assignment, so only a CT_CatAx parent can receive this flag.
        /// </summary>
        public static void LoadNoMultiLvlLbl(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_CatAx parent = Get<Chart.CT_CatAx>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            parent.NoMultiLvlLbl = val;
        }

        /// <summary>
        /// The three time-unit handlers share the CT_TimeUnit reader and differ only in which
        /// CT_DateAx property receives the result.
        /// </summary>
        public static void LoadBaseTimeUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DateAx parent = Get<Chart.CT_DateAx>(manager, false);
            if (parent == null)
                return;
            Chart.ST_TimeUnit value;
            Chart.CT_TimeUnit.Read(manager, out value);

            // A new CT_TimeUnit is built on every call, so the base, major and minor properties
            // never share one instance.
            Chart.CT_TimeUnit val = new Chart.CT_TimeUnit();
            val.Val = value;
            parent.BaseTimeUnit = val;
        }

        public static void LoadMajorTimeUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DateAx parent = Get<Chart.CT_DateAx>(manager, false);
            if (parent == null)
                return;
            Chart.ST_TimeUnit value;
            Chart.CT_TimeUnit.Read(manager, out value);

            Chart.CT_TimeUnit val = new Chart.CT_TimeUnit();
            val.Val = value;
            parent.MajorTimeUnit = val;
        }

        public static void LoadMinorTimeUnit(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DateAx parent = Get<Chart.CT_DateAx>(manager, false);
            if (parent == null)
                return;
            Chart.ST_TimeUnit value;
            Chart.CT_TimeUnit.Read(manager, out value);

            Chart.CT_TimeUnit val = new Chart.CT_TimeUnit();
            val.Val = value;
            parent.MinorTimeUnit = val;
        }

        /// <summary>
        /// The four data-table handlers each read one CT_Boolean and store it on the CT_DTable
        /// parent, returning early when no data table is available.
        /// </summary>
        public static void LoadShowHorzBorder(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DTable parent = Get<Chart.CT_DTable>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            parent.ShowHorzBorder = val;
        }

        /// <summary>
        /// Same steps as LoadShowHorzBorder, storing the flag in ShowVertBorder.
        /// </summary>
        public static void LoadShowVertBorder(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DTable parent = Get<Chart.CT_DTable>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            parent.ShowVertBorder = val;
        }

        /// <summary>
        /// Same steps again; the flag goes to ShowOutline.
        /// </summary>
        public static void LoadShowOutline(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DTable parent = Get<Chart.CT_DTable>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            parent.ShowOutline = val;
        }

        /// <summary>
        /// Last of the data-table flags; the value goes to ShowKeys.
        /// </summary>
        public static void LoadShowKeys(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_DTable parent = Get<Chart.CT_DTable>(manager, false);
            if (parent == null)
                return;

            Xlsx.CT_Boolean val = Xlsx.CT_Boolean.Read(
                manager, Xlsx.ElementNamespaceContext.Chart);
            parent.ShowKeys = val;
        }

        /// <summary>
        /// Sets the legend position from the enum the reader yields, wrapped in a new CT_LegendPos.
        /// </summary>
        public static void LoadLegendPos(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Legend parent = Get<Chart.CT_Legend>(manager, false);
            if (parent == null)
                return;
            Chart.ST_LegendPos value;
            Chart.CT_LegendPos.Read(manager, out value);

            Chart.CT_LegendPos val = new Chart.CT_LegendPos();
            val.Val = value;
            parent.LegendPos = val;
        }

        /// <summary>
        /// Unlike the single-valued properties above, entries are appended, so repeated legendEntry
        /// elements accumulate in document order.
        /// </summary>
        public static void LoadLegendEntry(XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager manager = partManager as Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;
            Chart.CT_Legend parent = Get<Chart.CT_Legend>(manager, false);
            if (parent == null)
                return;


            Chart.CT_LegendEntry val = new Chart.CT_LegendEntry();
            // The legend's LegendEntry list must already exist; Add on a null list would throw.
            parent.LegendEntry.Add(val);
            // Pushed so the entry's nested elements, read by other handlers, attach to this entry
            // rather than to the legend.
            Push(manager, val);
        }
    }
}
