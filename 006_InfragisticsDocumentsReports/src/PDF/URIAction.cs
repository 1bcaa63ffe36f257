/*
 * Writes a link action as an indirect object with generation 0: a header, a dictionary with Type
 * Action, S URI and the URI as a string atom, and endobj.
 */
namespace Infragistics.Documents.Reports.PDF
{
    using Infragistics.Documents.Reports.PDF.Atoms;
    using System;

    internal class URIAction : Action
	{
		private string _uri;

		/// <summary>
		/// A null URI is rejected at construction so Write never receives one; an empty string is
		/// accepted.
		/// </summary>
		public URIAction(string uri)
		{
			if (uri == null)
			{
				throw new ArgumentNullException("uri");
			}

            _uri = uri;
		}

        public override void Write(Writer writer)
        {
            writer.Write(_id);
            writer.Write(" 0 obj");
            writer.Write((byte)'\n');

            Dictionary dictionary = new Dictionary();
            dictionary.WrapBound = 1;

            dictionary.Add(new Name("Type"), new Name("Action"));
            dictionary.Add(new Name("S"),    new Name("URI"));
            dictionary.Add(new Name("URI"),  new Atoms.String(_uri));
            dictionary.Write(writer);

            writer.Write((byte)'\n');
            writer.Write("endobj");
            writer.Write((byte)'\n');
        }
	}
}
