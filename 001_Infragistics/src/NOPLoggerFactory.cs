/*
 * Serves as both the factory and the logger and discards everything. GetLogger returns this same
 * object for any name, every level reports disabled, and each logging method returns at once.
 * LoggerFactory uses it until a real factory is set.
 */
namespace Infragistics
{
    public class NOPLoggerFactory : ILoggerFactory, ILogger
    {
        public bool IsDebugEnabled
        {
            get { return false; }
        }

        public bool IsErrorEnabled
        {
            get { return false; }
        }

        public bool IsWarnEnabled
        {
            get { return false; }
        }

        public bool IsInfoEnabled
        {
            get { return false; }
        }

        public void Debug(string message)
        {
        }

        public void Debug(string message, object o)
        {
        }

        public void Debug(string message, object o1, object o2)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(string message, object o)
        {
        }

        public void Error(string message, object o1, object o2)
        {
        }

        /// <summary>
        /// Returning the same instance means no logger is created per name.
        /// </summary>
        public ILogger GetLogger(string name)
        {
            return this;
        }

        public void Info(string message)
        {
        }

        public void Info(string message, object o)
        {
        }

        public void Info(string message, object o1, object o2)
        {
        }

        public void Trace(string message)
        {
        }

        public void Warn(string message)
        {
        }

        public void Warn(string message, object o)
        {
        }

        public void Warn(string message, object o1, object o2)
        {
        }
    }
}
