/*
 * Wraps a list of JSONTreeNode objects and turns each into its ToJson dictionary, in order, in a
 * new list; the list is set only in the constructor, and each element must be a JSONTreeNode.
 */
namespace Infragistics.ReportPlus.DataLayer.Providers.JSON.CfgEditor
{
    public class JSONTreeNodeList : IJSONTreeNodeList
    {
        public CPList NodeList
        {
            get;
            private set;
        }

        public JSONTreeNodeList(CPList nodeList)
        {
            NodeList = nodeList;
        }

        public CPList ToJsonList()
        {
            CPList result = new CPList();
            for (int i = 0; i < NodeList.Count; i++)
            {
                result.Add(((JSONTreeNode)NodeList[i]).ToJson());
            }
            return result;
        }
    }
}
