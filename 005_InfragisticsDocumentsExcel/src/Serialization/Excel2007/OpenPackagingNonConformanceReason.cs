using System;
using System.ComponentModel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    #region OpenPackagingNonConformanceReason

    /// <summary>
    /// An enumeration of the reasons that the file format does not conform to the OPC specifications.
    /// </summary>
    public enum OpenPackagingNonConformanceReason
    {
        /// <summary>
        /// The deserialization mechanism could not obtain a package part to 
        /// examine for conformance.
        /// </summary>
        CouldNotGetPackagePart = -1,

        /// <summary>
        /// The part is conforming.
        /// </summary>
        Conformant = 0,

        /// <summary>
        /// The part's name attribute is missing.
        /// </summary>
        NameMissing,

        /// <summary>
        /// The part's content type is missing.
        /// </summary>
        ContentTypeMissing,

        //The following three validations are part of the "Part names" section of the OP Conventions.

        /// <summary>
        /// The part segment is of length 0.
        /// </summary>
        SegmentEmpty,

        /// <summary>
        /// The part name does not start with a forward slash.
        /// </summary>
        NameDoesNotStartWithForwardSlash,

        /// <summary>
        /// The part name ends with a forward slash.
        /// </summary>
        NameEndsWithForwardSlash,

        /// <summary>
        /// There are character(s) besides p-chars in the part segment.
        /// </summary>
        SegmentHasNonPCharCharacters,

        /// <summary>
        /// The part segment contains percent-encoded forward slash characters.
        /// </summary>
        SegmentHasPercentEncodedSlashCharacters,

        /// <summary>
        /// The part segment contains percent-encoded unreserved characters.
        /// </summary>
        SegmentHasPercentEncodedUnreservedCharacters,

        /// <summary>
        /// The part segment ends with one or more . characters.
        /// </summary>
        SegmentEndsWithDotCharacter,

        /// <summary>
        /// The part segment contains only dots and lacks some other p-chars.
        /// </summary>
        SegmentMissingNonDotCharacter,

        /// <summary>
        /// Another part already exists with an equal, case-insensitive name.
        /// </summary>
        NameDerivesFromExistingPartName,

        /// <summary>
        /// In the case analysis done on the part name, this name appears twice.
        /// </summary>
        DuplicateName,

        /// <summary>
        /// The content type has invalid syntax.
        /// </summary>
        ContentTypeHasInvalidSyntax,

        /// <summary>
        /// The content type has invalid whitespace.
        /// </summary>
        ContentTypeHasInvalidWhitespace,

        /// <summary>
        /// The content type has comments.
        /// </summary>
        ContentTypeHasComments,

        /// <summary>
        /// The content type has (any) parameters.
        /// </summary>
        ContentTypeHasParameters,

        /// <summary>
        /// The growth hint has changed.
        /// </summary>
        GrowthHintChanged,

        /// <summary>
        /// The XML encoding used is not supported.
        /// </summary>
        XmlEncodingUnsupported,

        /// <summary>
        /// The XML is invalid in terms of its enclosing part's schema.
        /// </summary>
        XmlContentInvalidForSchema,

        /// <summary>
        /// The XML sample draws on a namespace that is not defined (or is inconsistently versioned) in the OPC schema sample.
        /// </summary>
        XmlContentDrawsOnUndefinedNamespace,

        /// <summary>
        /// A relationships file targets a relationships part.
        /// </summary>
        RelationshipTargetsOtherRelationship,

        /// <summary>
        /// A relationship ID starts with a character other than a-z or A-Z or contains characters other than letters and numbers.
        /// </summary>
        RelationshipIdInvalid,

        /// <summary>
        /// A relationship type has invalid syntax (it's a URI).
        /// </summary>
        RelationshipTypeInvalid,

        /// <summary>
        /// A relationship target mode other than `external' or `internal' has been specified.
        /// </summary>
        RelationshipTargetInvalid,

        /// <summary>
        /// The relationship target is not specified as a relative reference.
        /// </summary>
        RelationshipTargetNotRelativeReference,

        /// <summary>
        /// Relationship names must be lower case (xml only!).
        /// </summary>
        RelationshipNameInvalid
    }

    #endregion //OpenPackagingNonConformanceReason

    #region OpenPackagingNonConformanceExceptionReason

    /// <summary>
    /// An enumeration of the possible reasons for generation of an <see cref="OpenPackagingNonConformanceException"/>.
    /// </summary>
    public enum OpenPackagingNonConformanceExceptionReason
    {
        /// <summary>
        /// No specific validation failures were observed.
        /// </summary>
        [Browsable(false)]
        None = 0,

        /// <summary>
        /// More than one <see cref="System.IO.Packaging.PackageRelationship"/> was found that 
        /// is a member of the `core package properties' relationship set.
        /// </summary>
        [Obsolete( "CorePropertiesRelationshipAlreadyProcessed will not be used as an exception reason.", false )]
        CorePropertiesRelationshipAlreadyProcessed,

        /// <summary>
        /// A part uses the markup compatibility namespace in XML content.
        /// </summary>
        UsesMarkupCompatibilityNamespace,

        /// <summary>
        /// An XML part contains Dublin core element refinements.
        /// </summary>
        ContainsDublinCoreRefinements,

        /// <summary>
        /// An XML part contains the xml:lang attribute.
        /// </summary>
        ContainsXmlLanguageAttribute,

        /// <summary>
        /// An XML part contains the xsi:type attribute.
        /// </summary>
        XsiTypeAttributeInvalid,

        /// <summary>
        /// An XML part declares a document type.
        /// </summary>
        XmlContainsDocumentTypeDefinition,

        /// <summary>
        /// The same part name occurs twice in a package.
        /// </summary>
        DuplicatePartName
    }
    #endregion //OpenPackagingNonConformanceExceptionReason

    /// <summary>
    /// default(X14Serialization) is None, because members are numbered from 0 in declaration order.
    /// A field that is never assigned therefore reads as None.
    /// </summary>
    internal enum X14Serialization
    {
        None,
        X14Only,
        /// <summary>
        /// Both comes last. Add new members after it so that None, X14Only and Both keep their
        /// numbers.
        /// </summary>
        Both
    }
}
