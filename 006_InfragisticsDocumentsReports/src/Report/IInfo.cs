namespace Infragistics.Documents.Reports.Report {
    using System;

    public interface IInfo {
        // The title of the document.  
        string Title { get; set; }
        // The subject of the document.
        string Subject { get; set; }
        // The name of the person that created the document.
        string Author { get; set; }
        /// <summary>
        /// The manager responsible for the document.
        /// </summary>
        string Manager { get; set; }
        // The company that created the document.
        string Company { get; set; }
        // Terms of use for the document.  
        string Copyright { get; set; }
        // The category of the document. 
        string Category { get; set; }
        // Phrases used to describe the document.
        string Keywords { get; set; }
        //Free-form comments.
        string Comments { get; set; }
        // The name of the application that created the document.
        string Creator { get; set; }
        // The time at which the document was created.
        DateTime Created { get; set; }
        // The time at which the document was last modified.
        DateTime Modified { get; set; }
        /// <summary>
        /// Adds a custom name and value pair beyond the fixed properties above.
        /// </summary>
        void AddProperty(string name, string value);
    }
}
