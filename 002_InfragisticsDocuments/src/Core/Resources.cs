using System;

namespace Infragistics.Documents.Core
{
    /// <summary>
    /// Provides a mechanism for accessing string and object resources.
    /// </summary>
    /// <remarks>
    /// <para class="note"><b>Note</b>: It is not typical for you to interact with this class directly. Rather, you can opt to use
    /// <see cref="Utilities.GetString(String)"/>, <see cref="Utilities.GetString(String, object[])"/> or
    /// <see cref="Utilities.GetObject"/> to take advantage of the same functionality.
    /// </para>
    /// </remarks>
    /// <seealso cref="Utilities.GetString(String)"/>
    /// <seealso cref="Utilities.GetObject(String)"/>
    public class Resources
    {
        /// <summary>
        /// Gets the <see cref="DocumentsCoreResourceCustomizer"/> instance that can be used to customize resources for the Documents.Core assembly.
        /// </summary>
        public static DocumentsCoreResourceCustomizer Customizer
        {
            get
            {
                // The customizer comes from ResourceCustomizerLocator, so it is read fresh on each
                // get and is not cached here.
                return ResourceCustomizerLocator.Customizer;
            }
        }

        /// <summary>
        /// Returns the string value associated with the specified key.
        /// </summary>
        /// <param name="name">The name of the string to retrieve.</param>
        /// <param name="args">Any number of formatted items objects used to format the string.</param>
        /// <returns>The value of the string, as formatted.</returns>
        /// <seealso cref="Utilities.GetString(String, object[])"/>
        /// <seealso cref="Utilities.GetObject(string)"/>
        public static string GetString(string name, params object[] args)
        {
            // Same lookup as the one-argument overload, with args used to fill format placeholders
            // in the stored string.
            return SR.GetString(name, args);
        }

        /// <summary>
        /// Returns the string value associated with the specified key.
        /// </summary>
        /// <param name="name">The name of the string to retrieve.</param>
        /// <returns>The value of the string, in its original format.</returns>
        /// <seealso cref="Utilities.GetObject(string)"/>
        /// <seealso cref="Utilities.GetString(string, object[])"/>
        public static string GetString(string name)
        {
            return SR.GetString(name);
        }

        /// <summary>
        /// Returns the Object value associated with the specified key.
        /// </summary>
        /// <param name="name">The name of the object to retrieve.</param>
        /// <returns>The Object with the specified name.</returns>
        /// <seealso cref="Utilities.GetObject(string)"/>
        /// <seealso cref="Utilities.GetString(string, object[])"/>
        public static object GetObject(string name)
        {
            return SR.GetObject(name);
        }
    }
}
