/*
 * Plain list of Attachment objects, kept in the order they are added.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.Reports.XPS
{
	internal class AttachmentCollection : List<Attachment>
	{
		public AttachmentCollection()
			: base()
		{
		}
	}
}
