/*
 * Declares string identifiers that other code can use to tag SQL metadata entries: group ids with
 * a GROUP- prefix and item types with a TYPE- prefix.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.Sql
{
    /// <summary>
    /// Base class for describing a sql database
    /// </summary>
    public class SqlBaseMetadataModel
    {
        /// <summary>
        /// Each id is a distinct literal; two equal values could not tell their entries apart.
        /// </summary>
        public static readonly string DatabasesGroupId = "GROUP-DATABASES";
        public static readonly string TablesGroupId = "GROUP-TABLES";
        public static readonly string ViewsGroupId = "GROUP-VIEWS";
        public static readonly string ProceduresGroupId = "GROUP-PROCS";
        public static readonly string FunctionsGroupId = "GROUP-FUNCS";
        public static readonly string SynonymGroupId = "GROUP-SYNONYM";

        public static readonly string ServerInstanceItemType = "TYPE-SERVERINSTANCE";
        public static readonly string DatabaseItemType = "TYPE-DATABASE";
        /// <summary>
        /// Table, view and procedure types are const, so they are compiled into referring code and
        /// can serve as switch case labels. The static readonly ones are read at run time.
        /// </summary>
        public const string TableItemType = "TYPE-TABLE";
        public const string ViewItemType = "TYPE-VIEW";
        public const string ProcedureItemType = "TYPE-PROC";
        public static readonly string SynonymItemType = "TYPE-SYNONYM";
        public static readonly string FunctionItemType = "TYPE-FUNC";
    }
}
