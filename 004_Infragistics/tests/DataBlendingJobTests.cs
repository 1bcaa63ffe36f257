using System.Collections.Generic;
using Infragistics.ReportPlus.DashboardModel;
using Xunit;

namespace Infragistics.Tests
{
    public class DataBlendingJobTests
    {
        [Fact]
        public void BlendedTableIsLeftJoinedOnTheCondition()
        {
            DataSourceItem sales = ExpressionJobTests.CsvItem("Region,Amount\nEast,10\nWest,5\nEast,2.5\nNorth,1\n");
            DataSourceItem targets = ExpressionJobTests.CsvItem("Region,Target\nEast,100\nWest,50\n");
            var targetsSpec = new TabularDataSpec { DataSourceItem = targets };
            targetsSpec.Fields.Add(new Field("Region", DashboardDataType.String));
            targetsSpec.Fields.Add(new Field("Target", DashboardDataType.Number));
            var targetsTable = new AdditionalTable { Alias = "T", DataSpec = targetsSpec, JoinConditions = new List<JoinCondition> { new JoinCondition { LeftFieldName = "[Region]", RightFieldName = "T.[Region]" } } };

            Dictionary<string, double> sums = ExpressionJobTests.ToDictionary(ExpressionJobTests.SumByRegion(sales, "T.Target",
                spec => spec.AdditionalTables = new List<AdditionalTable> { targetsTable },
                new Field("Region", DashboardDataType.String), new Field("Amount", DashboardDataType.Number), new Field("T.Target", DashboardDataType.Number) { TableAlias = "T" }));

            // each sales row gets the target of its region
            Assert.Equal(200, sums["East"]);
            Assert.Equal(50, sums["West"]);
        }
    }
}
