/*
 * Holds XPS document properties as a set of settable strings plus Created and Modified DateTime
 * values; AddProperty takes any further name and value pair.
 */
using System;
namespace Infragistics.Documents.Reports.XPS
{
	public interface IXpsInfo
	{

		string Category { get; set; }
		string Creator { get; set; }
		string Title { get; set; }
		string Subject { get; set; }
		string Description { get; set; }
		string Keywords { get; set; }
		string Language { get; set; }
		string Content { get; set; }
		string Status { get; set; }
		string Version { get; set; }
		string Identifier { get; set; }
		DateTime Created { get; set; }
		DateTime Modified { get; set; }

		void AddProperty(string name, string value);
	}
}
