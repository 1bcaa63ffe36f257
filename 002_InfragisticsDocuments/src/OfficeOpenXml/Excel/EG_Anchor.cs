/*
 * Abstract base for the anchor kinds that share ClientData; Accept lets visitors branch on the
 * concrete kind without casts.
 */
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.OfficeOpenXml.Excel
{
  // EG_Anchor
  internal abstract class EG_Anchor
  {
    public CT_AnchorClientData ClientData { get; set; }

    public abstract TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg));
  }
}
