/*
 * Dumps a report as plain text. Write wraps the stream in a StreamWriter and writes one labelled
 * line per document info field. It then walks the report as a visitor, emitting a rule line for
 * each section and one line for each text element. Because the writer field is only assigned
 * inside Write, the Process overrides work only during that call. Closing the StreamWriter at the
 * end also closes the caller's stream.
 */
namespace Infragistics.Documents.Reports.Report.IO.PlainText
{
	using System;
	using System.IO;

	using Text = Infragistics.Documents.Reports.Report.Text.Text;
	using Atoms = Infragistics.Documents.Reports.Report.Text.Atoms;
	using Converter = Utils.Converter;
	using CharBuffer = Utils.CharBuffer;

	internal class Writer : Visitor
	{
		#region Data members

		Report _report;
		StreamWriter _writer;

		#endregion

		#region Constructor

		public Writer(Report report)
		{
			_report = report;
		}

		#endregion

		#region Processing

		public void Write(Stream stream)
		{
			_writer = new StreamWriter(stream);

			IInfo info = _report.Info;

			_writer.Write("Title : ");
			_writer.WriteLine(info.Title);
			_writer.Write("Subject : ");
			_writer.WriteLine(info.Subject);
			_writer.Write("Author : ");
			_writer.WriteLine(info.Author);
			_writer.Write("Manager : ");
			_writer.WriteLine(info.Manager);
			_writer.Write("Company : ");
			_writer.WriteLine(info.Company);
			_writer.Write("Creator : ");
			_writer.WriteLine(info.Creator);
			_writer.Write("Copyright : ");
			_writer.WriteLine(info.Copyright);
			_writer.Write("Category : ");
			_writer.WriteLine(info.Category);
			_writer.Write("Keywords : ");
			_writer.WriteLine(info.Keywords);
			_writer.Write("Comments : ");
			_writer.WriteLine(info.Comments);
			_writer.Write("Created : ");
			// Dates are formatted through Converter.DateTimeFormatInfo rather than the current
			// thread culture.
			_writer.WriteLine(Convert.ToString(info.Created, Converter.DateTimeFormatInfo));
			_writer.Write("Modified : ");
			_writer.WriteLine(Convert.ToString(info.Modified, Converter.DateTimeFormatInfo));

			// Runs the Process overrides below for each section and text element the report
			// visits.
			_report.Process(this);

			_writer.Close();
		}

		public override void Process(Section.Section section)
		{
			_writer.WriteLine("==================================================");
		}

		public override void Process(Text text)
		{
			CharBuffer buffer = new CharBuffer();

			// Atoms that are not characters are skipped, so only the literal characters of the
			// text reach the output.
			foreach (Atoms.Atom atom in text.Atoms)
			{
				if (atom.Type == Atoms.AtomType.Char)
				{
					char c = ((Atoms.Char)atom).Value;

					// A line break (stored as CR) and a lone line feed are widened to CR LF, so
					// "a\nb" is written as "a\r\nb".
					if (c == '\r')
						c = '\n';
					if (c == '\n')
						buffer.Add('\r');

					buffer.Add(c);
				}
			}

			// WriteLine ends every text element with a line terminator, so consecutive texts never
			// run together.
			_writer.WriteLine(buffer.ToString());
		}

		#endregion
	}
}
