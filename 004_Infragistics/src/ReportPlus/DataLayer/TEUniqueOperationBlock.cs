namespace Infragistics.ReportPlus.DataLayer
{
    /// <summary>
    /// 
    /// </summary>
    [DontTranslateAttribute]
    public delegate void TEUniqueOperationBlock(TEUniqueOperationCompletionBlock block);
}
