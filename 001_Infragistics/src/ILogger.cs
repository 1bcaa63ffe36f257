/*
 * Logging contract: ILogger takes messages at four levels, each with zero, one or two extra
 * objects, and exposes a flag per level that a caller can check before building a costly message.
 * ILoggerFactory hands out loggers by name, and LogLevel lists the same four levels in order of
 * rising severity.
 */
namespace Infragistics;

public interface ILogger
{
    void Debug(string message);
    void Debug(string message, object o);
    void Debug(string message, object o1, object o2);

    void Error(string message);
    void Error(string message, object o);
    void Error(string message, object o1, object o2);

    void Info(string message);
    void Info(string message, object o);
    void Info(string message, object o1, object o2);

    bool IsDebugEnabled
    {
        get;
    }
    bool IsErrorEnabled
    {
        get;
    }
    bool IsWarnEnabled
    {
        get;
    }
    bool IsInfoEnabled
    {
        get;
    }

    void Warn(string message);
    void Warn(string message, object o);
    void Warn(string message, object o1, object o2);
}

// Interface for the logger implementation.
public interface ILoggerFactory
{
    /// <summary>
    /// Whether two calls with the same name share one logger instance depends on the
    /// implementation.
    /// </summary>
    ILogger GetLogger(string name);
}

// The types of logs supported by the infragistics logging interface.
public enum LogLevel
{
    Debug,
    Info,
    Warn,
    Error
}
