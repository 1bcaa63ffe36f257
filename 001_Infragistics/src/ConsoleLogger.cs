/*
 * Writes log messages to the console with every level enabled. Each public overload funnels into
 * LogA. The overloads that take arguments pass each one through NativeNullableUtility.WrapNull
 * into an array. MessageFormatter then fills the {} placeholders, and the line is written as the
 * level tag, the logger name, a colon and the formatted text.
 */
namespace Infragistics
{
    internal class ConsoleLogger : ILogger
    {
        private string _name;

        public ConsoleLogger(string name)
        {
            this._name = name;
        }

        public bool IsDebugEnabled
        {
            get { return true; }
        }

        public bool IsErrorEnabled
        {
            get { return true; }
        }

        public bool IsWarnEnabled
        {
            get { return true; }
        }

        public bool IsInfoEnabled
        {
            get { return true; }
        }

        public void Debug(string message)
        {
            // A null argument array makes MessageFormatter return the message unchanged, so braces
            // in a plain message print as written.
            this.LogA(LogLevel.Debug, message, null);
        }

        public void Debug(string message, object o)
        {
            Log(LogLevel.Debug, message, o);
        }

        public void Debug(string message, object o1, object o2)
        {
            Log(LogLevel.Debug, message, o1, o2);
        }

        public void Error(string message)
        {
            this.LogA(LogLevel.Error, message, null);
        }

        public void Error(string message, object o)
        {
            Log(LogLevel.Error, message, o);
        }

        public void Error(string message, object o1, object o2)
        {
            Log(LogLevel.Error, message, o1, o2);
        }

        public void Info(string message)
        {
            this.LogA(LogLevel.Info, message, null);
        }

        public void Info(string message, object o)
        {
            Log(LogLevel.Info, message, o);
        }

        public void Info(string message, object o1, object o2)
        {
            Log(LogLevel.Info, message, o1, o2);
        }

        public void Warn(string message)
        {
            this.LogA(LogLevel.Warn, message, null);
        }

        public void Warn(string message, object o)
        {
            Log(LogLevel.Warn, message, o);
        }

        public void Warn(string message, object o1, object o2)
        {
            Log(LogLevel.Warn, message, o1, o2);
        }

        private void Log(LogLevel level, string messageFormat, object o)
        {
            this.LogA(level, messageFormat, new object[] {
                NativeNullableUtility.WrapNull(o)
            });
        }

        private void Log(LogLevel level, string messageFormat, object o1, object o2)
        {
            this.LogA(level, messageFormat, new object[] {
                NativeNullableUtility.WrapNull(o1),
                NativeNullableUtility.WrapNull(o2)
            });
        }

        private void LogA(LogLevel level, string messageFormat, object[] argArray)
        {
            var formatted = MessageFormatter.Format(messageFormat, argArray);
            // For example, level Warn, name "Sync" and the pattern "{} items" with the argument 3
            // print "[WARN ] Sync: 3 items".
            NativeCoreUtility.WriteToConsole(LevelToString(level) + this._name + ": " + formatted);
        }

        /// <summary>
        /// The tags are padded to equal width. An unlisted level returns null, which string
        /// concatenation treats as empty.
        /// </summary>
        private static string LevelToString(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug: return "[DEBUG] ";
                case LogLevel.Info: return "[INFO ] ";
                case LogLevel.Warn: return "[WARN ] ";
                case LogLevel.Error: return "[ERROR] ";
            }

            return null;
        }
    }
}
