/*
 * Builds the cube of one SQLite table by asking the database metadata provider for the table and
 * converting its columns inside the success callback. Number columns become measures and the rest
 * become dimensions under the configured root name, with the dimension type and date formatting
 * taken from each column's data type. Errors from the table lookup go straight to the caller's
 * error handler, so the cube handler runs only when the table was read.
 */
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Core.Db;
using Infragistics.Reveal.Core.Mdm;
using Infragistics.ReportPlus.DashboardModel;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DataLayer.Api;

namespace Infragistics.Reveal.Providers.SQLite
{
    /// <summary>
    /// The cube of a SQLite table or view for the XMLA pretender: each number column is a measure,
    /// every other column a hierarchy of the one dimension named dimensionRootName.
    /// </summary>
    public class SQLiteMdmMetadataProvider : IMdmMetadataProvider
    {
        private readonly IDatabaseMetadataProvider databaseMetadataProvider;
        /// <summary>
        /// Used as the Category of every dimension, so all non-numeric columns sit under this one
        /// name.
        /// </summary>
        private readonly string dimensionRootName;

        public SQLiteMdmMetadataProvider(IDatabaseMetadataProvider databaseMetadataProvider, string dimensionRootName)
        {
            this.databaseMetadataProvider = databaseMetadataProvider;
            this.dimensionRootName = dimensionRootName;
        }

        public TaskHandle GetCube(IServiceLocator serviceLocator, BaseDataSource ds, BaseDataSourceItem dsItem, ObjectBlock handler, DataLayerErrorBlock errorHandler)
        {
            // The callback casts its object to Table, so the database metadata provider must hand
            // back a Table; the TaskHandle returned is the one that provider returns.
            return databaseMetadataProvider.GetDatabaseObject(serviceLocator, ds, dsItem, table =>
            {
                var cube = new Cube();
                foreach (Infragistics.Reveal.Core.Db.TableColumn column in ((Table)table).Columns)
                {
                    if (column.DataType == DashboardDataType.Number)
                    {
                        cube.Attributes.Add(new Measure { Id = column.Name, DisplayName = column.DisplayName });
                        // A measure gets no category or date settings; attributes are added in the
                        // table's column order.
                        continue;
                    }
                    cube.Attributes.Add(new Dimension
                    {
                        Id = column.Name,
                        DisplayName = column.DisplayName,
                        Category = dimensionRootName,
                        DimensionType = DashboardModelUtils.IsDateOrDateTime(column.DataType) ? DashboardXmlaDimensionEnumType.Date : DashboardXmlaDimensionEnumType.Regular,
                        FormatAsDate = Dimension.FormatAsDateFromType(column.DataType)
                    });
                }
                handler(cube);
            }, errorHandler);
        }
    }
}
