/*
 * Pairs a conditional format with a string id and a non-x14-content flag; GenerateId returns an
 * uppercase, brace-wrapped GUID string.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007
{

    internal class ConditionX14Wrapper
    {
        public Excel.ConditionalFormatting.ConditionBase Condition { get; set; }

        public string Id { get; set; }

        public bool HasNonX14Content { get; set; }

        public static string GenerateId( )
        {
            return System.Guid.NewGuid( ).ToString( "B" ).ToUpper( );
        }
    }
}
