namespace Infragistics.ReportPlus.DataLayer
{
    using System;

    /// <summary>
    /// 
    /// </summary>
    [DontTranslateAttribute]
    public delegate void TEUniqueOperationCompletionBlock(Boolean success, Object resultOrError);
}
