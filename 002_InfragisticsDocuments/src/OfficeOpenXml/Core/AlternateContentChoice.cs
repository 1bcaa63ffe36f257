/*
 * Holds one alternate-content choice: the namespaces a consumer must support, paired with an
 * Action that emits the content for that choice.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class AlternateContentChoice
	{
		/// <summary>
		/// Wraps the single namespace in a one-element array so that both constructors store the
		/// same enumerable shape.
		/// </summary>
		public AlternateContentChoice( XmlNamespaceDefinitionBase requiredNamespace, Action choiceContent )
			: this( new XmlNamespaceDefinitionBase[ 1 ] { requiredNamespace }, choiceContent )
		{
		}

		public AlternateContentChoice( IEnumerable<XmlNamespaceDefinitionBase> requiredNamespaces, Action choiceContent )
		{
			this.ChoiceContent = choiceContent;
			this.RequiredNamespaces = requiredNamespaces;
		}

		public Action ChoiceContent { get; private set; }
		public IEnumerable<XmlNamespaceDefinitionBase> RequiredNamespaces { get; private set; }
	}
}
