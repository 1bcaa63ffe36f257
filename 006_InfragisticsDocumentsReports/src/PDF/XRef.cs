/*
 * Formats one cross-reference entry: a ten-digit zero-padded offset, a space, a five-digit
 * zero-padded generation, then " f " or " n ". For example, offset 1234 with generation 0 gives
 * "0000001234 00000 n ".
 */
namespace Infragistics.Documents.Reports.PDF
{
    internal class XRef
	{
		private int _offset;

        private int _generationId;

		public XRef(int offset, int generationId)
		{
            _offset       = offset;
            _generationId = generationId;
		}

        public string ResourceName()
        {
            string strOffset       = _offset.ToString();
            string strGenerationId = _generationId.ToString();

            string result =
                new string('0',10 - strOffset.Length) + strOffset + " " +
                new string('0', 5 - strGenerationId.Length) + strGenerationId;

             // Only generation 65535 marks the entry free; for example, offset 0 with that
             // generation gives "0000000000 65535 f ".
             if (_generationId == 0xFFFF)
             {
                result += " f ";
             }
             else
             {
                result += " n ";
             }
            return result;
        }
	}
}
