using System.Collections.Generic;
using System.Threading.Tasks;

namespace Reveal.Sdk.Data
{
    /// <summary>
    /// Represents a data source that extends the default RVDataSourceItem's query (schema) execution capabilities.
    /// </summary>
    /// <remarks>
    /// Provide .NET code to define the data model for a Reveal dashboard. Reveal SDK will call the <see cref="EditSchemaAsync(RVDataSourceItem, List{RVDataModelField}, IRequestContext)"/> method when the dashboard developer chooses to set up a data source. While the dashboard developer is defining the data source's query, they, or any downloader of the dashboard, can call the <see cref="GetMeasuresAsync(RVDataSourceItem, IRequestContext)"/> and <see cref="GetCalculatedFieldsAsync(RVDataSourceItem, IRequestContext)"/> methods when they expand the hierarchical list of the data source's fields and measures.
    /// </remarks>
    public interface IRVDataModelProvider
    {
        /// <summary>
        /// Defines how a dashboard developer can edit a field.
        /// </summary>
        /// <param name="dataSourceItem">This parameter is not used.</param>
        /// <param name="schema">An array of the fields that make up the source data.</param>
        /// <param name="requestContext">Accept this parameter and pass it to other methods; Reveal passes this parameter into methods when the client application calls methods for that data source. This context carries state, including user data, to authorize and authenticate the requests from server-to-server calls.</param>
        /// <returns>An updated array of the fields.</returns>
        public Task<List<RVDataModelField>> EditSchemaAsync(RVDataSourceItem dataSourceItem, List<RVDataModelField> schema, IRequestContext requestContext);

        /// <summary>
        /// Returns a dynamic list of pre-configured calculations for the provider.
        /// </summary>
        /// <param name="dataSourceItem">The item containing the calculations, including the <see cref="RVDataSourceItem.Schema"/> property.</param>
        /// <param name="userContext">Accept this parameter and pass it to other methods; Reveal passes this parameter into methods when the client application calls methods for that data source. This context carries state, including user data, to authorize and authenticate the requests from server-to-server calls.</param>
        /// <returns>A hierarchical list of calculation measures.</returns>
        public Task<List<RVDataModelMeasure>> GetMeasuresAsync(RVDataSourceItem dataSourceItem, IRequestContext userContext);

        /// <summary>
        /// Returns a calculated field that you can use with the data source.
        /// </summary>
        /// <param name="dataSourceItem">The item containing the fields.</param>
        /// <param name="userContext">Accept this parameter and pass it to other methods; Reveal passes this parameter into methods when the client application calls methods for that data source. This context carries state, including user data, to authorize and authenticate the requests from server-to-server calls.</param>
        /// <returns>A calculated field, or null if the item does not have any.</returns>
        public Task<List<RVDataModelCalculatedField>> GetCalculatedFieldsAsync(RVDataSourceItem dataSourceItem, IRequestContext userContext);
    }
}
