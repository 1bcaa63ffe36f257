namespace Infragistics.Documents.Excel
{
	using System;

	/// <summary>
	/// AssemblyRef defines the constants used to create AssemblyInfo.
	/// </summary>
	internal class AssemblyRef
	{
		/// <summary>
		/// Gets the value of the standard resource file that is associated with the assembly.
		/// </summary>
		public const string BaseResourceName = "Infragistics.Documents.Excel.strings" +
			";Infragistics.Documents.Excel.strings.CalcEngine" +
			";Infragistics.Documents.Excel.strings.CalcManager" +
			";Infragistics.Documents.Excel.strings.CalcManager_Functions";
		internal const string AssemblyPrefix = "Infragistics.Web";
		/// <summary>
		/// AssemblyName is AssemblyPrefix followed by ".Documents.Excel", and AssemblyProduct
		/// repeats it. Changing the prefix changes both.
		/// </summary>
		internal const string AssemblyName = AssemblyPrefix + ".Documents.Excel";
		internal const string AssemblyProduct = AssemblyName;
		internal const string AssemblyDescriptionBase = "Infragistics Excel class library";
		internal const string Configuration = "Release";
		internal const string ProductTitleSuffix = "";
	}
}

namespace System.Windows.Forms
{
	/// <summary>
	/// This class is only defined to guarantee that the base namespace of this project
	/// will never be a least-qualified namespace of another class within the same project.
	/// Such namespace conflicts could possibly hijack the code-completion mechanism of
	/// Visual Studio.NET.
	/// </summary>
	internal class DummyClass
	{
	}
}

namespace Infragistics.Shared
{
	/// <summary>
	/// Resource File Version
	/// </summary>
	internal sealed class AssemblyVersion
	{
		public const string MajorMinor = "24.1";
		public const string Build = "20241";
		public const string Revision = "43";
		/// <summary>
		/// With these parts, Version is "24.1.20241.43", and FileVersion is the same string.
		/// </summary>
		public const string Version = MajorMinor + "." + Build + "." + Revision;
		public const string FileVersion = Version;
		public const string CompanyName = "Infragistics Inc.";
		public const string EndCopyrightYear = "2024";
		public const string SatelliteContractVersion = MajorMinor + ".0.0";
		public const string Configuration = "Release";

		/// <summary>
		/// The private constructor stops instances being created. The class only carries constants.
		/// </summary>
		private AssemblyVersion()
		{
		}
	}
}
