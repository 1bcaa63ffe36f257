/*
 * Keeps a list of steps supplied at construction. On each Run it hands that list to a new
 * StepsChainRunner together with the query, data source, loader and callbacks, so the same steps
 * are reused across runs.
 */
using Infragistics.Reveal.Core;
using Infragistics.Reveal.Engine;
using Infragistics.ReportPlus.DataLayer;
using Infragistics.ReportPlus.DashboardModel;
using System.Collections.Generic;
using Infragistics.Reveal.Core.Query;

namespace Infragistics.Reveal.E2Adapter
{
    internal class Engine2AdapterQueryRunner
    {
        private List<object> stepList;

        public Engine2AdapterQueryRunner(List<object> stepList)
        {
            this.stepList = stepList;
        }

        public void Run(IServiceLocator serviceLocator, BaseDataSource dataSource, BaseDataSourceItem dataSourceItem, BaseTableNode query, IDataLoader dataLoader,
            List<Field> allFields, DataLayerSuccessBlock handler, DataLayerErrorBlock errorHandler)
        {
            var chainRunner = new StepsChainRunner(stepList);
            // StepsChainRunner takes the query before the data source, unlike the parameter order
            // of Run.
            chainRunner.Run(serviceLocator, query, dataSource, dataSourceItem, dataLoader, allFields, handler, errorHandler);
        }
    }
}
