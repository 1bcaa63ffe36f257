/*
 * Feeds XML from a string, a stream or an XmlDocument through an XmlReader and reports elements,
 * text and end tags to an XmlPushEventHandler. Every entry point ends in ParseFromXmlReader, which
 * asks the handler whether to stop before each read, then calls ParserFinished and the success
 * block. Exceptions there are turned into a CPError for the error block. ParseFromObject picks the
 * source by the object's runtime type.
 */
using System;
using System.IO;
using System.Xml;

namespace Infragistics
{
    public class NativeXmlPushParser
    {
        public NativeXmlPushParser()
        {
        }

        /* Start .NET parsing - literal port from NR.Java. */
        public static void Parse(string xml, XmlPushEventHandler xmlHandler, ExecutionBlock successHandler,
            ErrorBlock errorHandler)
        {
            try
            {
                XmlReader parser = XmlReader.Create(new StringReader(xml));
                ParseFromXmlReader(parser, xmlHandler, successHandler, errorHandler);
            }
            catch (Exception exc)
            {
                // Only reader creation can throw here, because ParseFromXmlReader catches its own
                // failures.
                errorHandler.Invoke(CPError.CreateError(exc));
            }
        }

        public static CPError ParseFromStream(Stream inputStream, XmlPushEventHandler xmlHandler)
        {
            CPError error = null;
            // Parsing is synchronous, so by the time the call returns, error has been set by the
            // lambda or stays null on success.
            ParseFromStream(inputStream, xmlHandler, () => { }, e => error = e);
            return error;
        }

        public static void ParseFromStream(Stream inputStream, XmlPushEventHandler xmlHandler,
            ExecutionBlock successHandler, ErrorBlock errorHandler)
        {
            try
            {
                XmlReader parser = XmlReader.Create(inputStream);
                ParseFromXmlReader(parser, xmlHandler, successHandler, errorHandler);
            }
            catch (Exception exc)
            {
                errorHandler.Invoke(CPError.CreateError(exc));
            }
        }

        public static void ParseFromObject(object obj, XmlPushEventHandler xmlHandler, ExecutionBlock successHandler,
            ErrorBlock errorHandler)
        {
            try
            {
                // An object of any other type triggers neither the success block nor the error
                // block.
                if (obj is XmlDocument)
                {
                    XmlReader parser = new XmlNodeReader((XmlDocument) obj);
                    ParseFromXmlReader(parser, xmlHandler, successHandler, errorHandler);
                }
                else if (obj is Stream)
                {
                    ParseFromStream((Stream) obj, xmlHandler, successHandler, errorHandler);
                }
                else if (obj is string)
                {
                    Parse((string) obj, xmlHandler, successHandler, errorHandler);
                }
            }
            catch (Exception exc)
            {
                errorHandler.Invoke(CPError.CreateError(exc));
            }
        }

        private static void ParseFromXmlReader(XmlReader parser, XmlPushEventHandler xmlHandler,
            ExecutionBlock successHandler, ErrorBlock errorHandler)
        {
            try
            {
                // The stop check runs before each Read, so a stop request still leads to
                // ParserFinished and the success block rather than to an error.
                while (!xmlHandler.ShouldStopParsing() && parser.Read())
                {
                    switch (parser.NodeType)
                    {
                        case XmlNodeType.Element:
                            // IsEmptyElement and Name are taken before GetElementAttributes moves
                            // the reader onto attribute nodes, where both would describe the
                            // attribute instead.
                            bool isEmpty = parser.IsEmptyElement;
                            string name = parser.Name;
                            xmlHandler.StartElement(name, GetElementAttributes(parser));

                            // XmlReader emits no EndElement for a self-closing tag like <a/>, so
                            // one is made here unless the handler asked to stop.
                            if (isEmpty && !xmlHandler.ShouldStopParsing())
                            {
                                xmlHandler.EndElement(name);
                            }
                            
                            break;
                        // Only Text nodes are forwarded; CDATA and whitespace nodes match no case
                        // and are dropped.
                        case XmlNodeType.Text:
                            xmlHandler.ReadTextValue(parser.Value);
                            break;
                        case XmlNodeType.EndElement:
                            xmlHandler.EndElement(parser.Name);
                            break;
                    }
                }

                xmlHandler.ParserFinished();
                successHandler();
            }
            catch (Exception exc)
            {
                errorHandler.Invoke(CPError.CreateError(exc));
            }
        }

        private static CPDictionary GetElementAttributes(XmlReader parser)
        {
            CPDictionary attributes = new CPDictionary();
            if (parser.HasAttributes)
            {
                for (int i = 0; i < parser.AttributeCount; i++)
                {
                    parser.MoveToAttribute(i);
                    // Keys are qualified attribute names, and namespace declarations such as
                    // xmlns:gml appear here as ordinary attributes.
                    attributes.Add(parser.Name, parser.Value);
                }
            }

            return attributes;
        }
    }
}
