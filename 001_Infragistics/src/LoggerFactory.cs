/*
 * Provides one shared source of loggers. Instance forwards every GetLogger call to the factory set
 * by Initialize, which starts as a NOPLoggerFactory, so logging stays silent until a real factory
 * is set. Loggers obtained before Initialize stay no-op.
 */
namespace Infragistics
{
    public class LoggerFactory : ILoggerFactory
    {
        private static readonly LoggerFactory _instance;

        static LoggerFactory()
        {
            _instance = new LoggerFactory();
        }

        public const string GLOBAL_LOGGER_NAME = "Global";

        private ILoggerFactory _factory;

        public static LoggerFactory Instance
        {
            get { return _instance; }
        }

        private LoggerFactory()
        {
            this._factory = new NOPLoggerFactory();
        }

        public void Initialize(ILoggerFactory factory)
        {
            this._factory = factory;
        }

        public ILogger GetLogger()
        {
            return _factory.GetLogger(GLOBAL_LOGGER_NAME);
        }

        public ILogger GetLogger(string name)
        {
            return _factory.GetLogger(name);
        }
    }
}
