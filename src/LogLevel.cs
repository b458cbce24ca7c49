namespace Peltazo.Log
{
    /// <summary>
    /// log level enum
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// all level enum
        /// </summary>
        ALL = 0,
        /// <summary>
        /// debug level enum
        /// </summary>
        DEBUG,
        /// <summary>
        /// info level enum
        /// </summary>
        INFO,
        /// <summary>
        /// warn level enum
        /// </summary>
        WARN,
        /// <summary>
        /// error level enum
        /// </summary>
        ERRO,
        /// <summary>
        /// fatal level enum
        /// </summary>
        FATAL,
        /// <summary>
        /// off level enum
        /// </summary>
        OFF
    }
}
