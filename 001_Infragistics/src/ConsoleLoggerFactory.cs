/*
 * Creates console loggers and uses the global logger name when the name is null.
 */
namespace Infragistics
{
    public class ConsoleLoggerFactory : ILoggerFactory
    {
        public ILogger GetLogger(string name)
        {
            return new ConsoleLogger(name != null ? name : LoggerFactory.GLOBAL_LOGGER_NAME);
        }
    }
}
