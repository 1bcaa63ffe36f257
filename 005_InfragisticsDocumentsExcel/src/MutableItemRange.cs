/*
 * Writable first/last item pair; the constructor stores both values without checking their order.
 */
namespace Infragistics.Documents.Excel
{
   internal sealed class MutableItemRange
   {
      public int FirstItem;
      public int LastItem;
      internal MutableItemRange(int first, int last)
      {
         FirstItem = first;
         LastItem = last;
      }
   }
}
