using System;
using System.IO;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// <para class="body">A class which provides the functionality to write the content of <see cref="Workbook"/> object model into a binary format (BIFF8).</para>
    /// </summary>
    /// <remarks>
    ///		<para class="body">
    ///		The static methods of the BIFF8Writer class can be used to output Workbook objects in the BIFF8 binary file format.
    ///		The generated files are compatible with Excel 97 and later.  BIFF8 is the most efficient 
    ///		way to generate Excel 97 files, but if you need to create XLSX files, you can use the <see cref="XlsxSaveOptions"/> class.
    ///		Saving {BIFF8|Xlsx} files to disk can be accomplished by using the <see cref="Workbook.Save(String)"/> or <see cref="Workbook.Save(String, WorkbookSaveOptions)"/> methods or one of several other Save methods
    ///		of the <see cref="Workbook"/> object. <br/>
    ///		To explicitly save the workbook in one of the <see cref="WorkbookFormat"/> formats, 
    ///		you can specify a file extension that defines the format 
    ///		and use one of the Workbook.Save methods,  or use the optional 
    ///		<see cref="WorkbookSaveOptions.WorkbookFormat"/> parameter of the Workbook.Save methods, which allow you to explicitly  
    ///		save the workbook in particular format (.xlsx, .xls (Excel 97-2003), .xlsb or .xlsm). 
    ///		For backward compatibility, BIFF8 workbooks will be saved by default if the 
    ///		file specified using a Workbook.Save methods has extension BIFF8xx, BIFF8x or BIFF8, 
    ///		otherwise files will be saved in Xlsx format by default.
    ///		Files with extensions xlsb or xlsm will be saved in Excel Binary File Format (.xlsb) or Xlsx Macro-Enabled Workbook format (.xlsm) 
    ///		if the DocumentSaveOptions format is not specified and the workbook properties 
    ///		<see cref="Workbook.IsXlsb"/> or <see cref="Workbook.IsXlsm"/> properties are set, 
    ///		otherwise the files will saved in xlsx format by default.
    ///		<br />
    ///		Alternatively, you can also save files using a <see cref="Stream"/> by using one of the Save methods of the Workbook class which accepts the following arguments: 
    ///		<see cref="Workbook.Save(Stream, String)"/> or <see cref="Workbook.Save(Stream, WorkbookSaveOptions)"/> method.
    ///		</para>
    /// </remarks>
    /// <seealso cref="WorkbookSaveOptions.WorkbookFormat"/>
    [Obsolete("Deprecated. The BIFF8Writer class has been replaced by the Save instance methods of Workbook.", false)]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    public class BIFF8Writer
    {
        /// <summary>
        /// The private constructor means the class is used only through its static methods.
        /// </summary>
        private BIFF8Writer()
        {
        }

        /// <summary>
        /// A static method which saves a <see cref="Workbook"/> object model to a file in the BIFF8 format.
        /// </summary>
        /// <param name="workbook">A <see cref="Workbook"/> containing object model data which will be written to a file.</param>
        /// <param name="fileName">The name of the file to which the Workbook object model will be written in the BIFF8 format.</param>
        /// <remarks>
        ///		<para class="body">
        ///		The static WriteWorkbookToFile method provides a manner in which to output Workbook objects in the BIFF8 binary file format.  The
        ///		generated file is compatible with Excel 97 and later.  BIFF8 is the most efficient way to generate Excel 97 files, but if you need
        ///		to create Xml Spreadsheet files, you can use the <see cref="XmlSpreadsheetWriter"/> class.
        ///		</para>
        ///		<para class="body">
        ///		Alternatively, you can also save files using a <see cref="Stream"/> by using one of the Save methods of the Workbook class which accepts the following arguments: 
        ///		<see cref="Workbook.Save(String)"/> or <see cref="Workbook.Save(String, WorkbookSaveOptions)"/>.
        ///		</para>
        /// </remarks>
        public static void WriteWorkbookToFile( Workbook workbook, string fileName )
        {
            // Only workbook is checked here, so the exception carries the localized
            // LE_ArgumentNullException_Workbook message. fileName goes to Save as given.
            if ( workbook == null )
                throw new System.ArgumentNullException( "workbook", Utilities.GetString("LE_ArgumentNullException_Workbook") );

            // The cast makes the null bind to the WorkbookSaveOptions parameter of Save(String,
            // WorkbookSaveOptions). The format choice is left to Save's handling of missing
            // options.
            workbook.Save(fileName, (WorkbookSaveOptions)null);
        }

        /// <summary>
        /// A static method which saves a <see cref="Workbook"/> object model to a stream in the BIFF8 format.
        /// </summary>
        /// <param name="workbook">A <see cref="Workbook"/> containing object model data which will be written to a file.</param>
        /// <param name="outStream">A <see cref="Stream"/> to which the Workbook data will be written in the BIFF8 format.</param>
        /// <remarks>
        ///		<para class="body">
        ///		The static WriteWorkbookToFile method provides a manner in which to output Workbook objects in the BIFF8 binary file format.  The
        ///		generated file is compatible with Excel 97 and later.  BIFF8 is the most efficient way to generate Excel 97 files, but if you need
        ///		to create Xml Spreadsheet files, you can use the <see cref="XmlSpreadsheetWriter"/> class.
        ///		</para>
        ///		<para class="body">
        ///		Alternatively, you can also save files using a <see cref="Stream"/> by using one of the Save methods of the Workbook class which accepts the following arguments: 
        ///		<see cref="Workbook.Save(Stream, String)"/> or <see cref="Workbook.Save(Stream, WorkbookSaveOptions)"/>.
        ///		</para>
        /// </remarks>
        /// <seealso cref="WorkbookSaveOptions.WorkbookFormat"/>
        public static void WriteWorkbookToStream( Workbook workbook, Stream outStream )
        {
            // Same localized null check as the file variant. outStream itself is not tested here.
            if ( workbook == null )
                throw new System.ArgumentNullException( "workbook", Utilities.GetString("LE_ArgumentNullException_Workbook") );

            // The cast stops the null matching the String parameter of Save(Stream, String). This
            // method does not flush, close or dispose outStream, so the caller keeps ownership of
            // it.
            workbook.Save(outStream, (WorkbookSaveOptions)null);
        }

        /// <summary>
        /// A static method which saves a <see cref="Workbook"/> object model to a stream in the BIFF8 format.
        /// </summary>
        /// <param name="workbook">A <see cref="Workbook"/> containing object model data which will be written to a file.</param>
        /// <param name="outStream">A <see cref="Stream"/> to which the Workbook data will be written in the BIFF8 format.</param>
        /// <remarks>
        ///		<para class="body">
        ///		The static WriteWorkbookToFile method provides a manner in which to output Workbook objects in the BIFF8 binary file format.  The
        ///		generated file is compatible with Excel 97 and later.  BIFF8 is the most efficient way to generate Excel 97 files, but if you need
        ///		to create Xml Spreadsheet files, you can use the <see cref="XmlSpreadsheetWriter"/> class.
        ///		</para>
        ///		<para class="body">
        ///		Alternatively, you can also save files using a <see cref="Stream"/> by using one of the Save methods of the Workbook class which accepts the following arguments: 
        ///		<see cref="Workbook.Save(Stream, String)"/> or <see cref="Workbook.Save(Stream, WorkbookSaveOptions)"/>.
        ///		</para>
        /// </remarks>
        /// <seealso cref="WorkbookSaveOptions.WorkbookFormat"/>
        public static void WriteWorkbookToStreamEx( Workbook workbook, Stream outStream )
        {
            // This body repeats WriteWorkbookToStream step for step, so both stream methods behave
            // alike for the same arguments.
            if ( workbook == null )
                throw new System.ArgumentNullException( "workbook", Utilities.GetString("LE_ArgumentNullException_Workbook") );

            // The cast selects the WorkbookSaveOptions overload here as well. This method leaves
            // outStream open.
            workbook.Save(outStream, (WorkbookSaveOptions)null);
        }
    }
}
