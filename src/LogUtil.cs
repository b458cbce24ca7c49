/*
 * Routes application logging to log4net, choosing at call time which logger and which severity
 * method receive a message. A static level, set through Log4netParam_level, is turned into its
 * lower-case enum name. That name both selects the logger from LogManager and picks the matching
 * Info, Debug, Warn, Error or Fatal method. Print returns that method as a message-only delegate,
 * and Error returns it as a message-and-exception delegate. ConfigPath loads the log4net XML
 * configuration and should run before messages are written so the named loggers have appenders.
 */
using System;
using System.IO;

using Peltazo.Data.DBUtility;
using log4net;
using log4net.Appender;
using log4net.Config;


namespace Peltazo.Log
{
    /// <summary>
    /// Log helper
    /// </summary>
    public class LogUtil
    {
        #region public member
        /// <summary>
        /// depostory print log event
        /// </summary>
        /// <param name="message"></param>
        public delegate void PrintEvent(object message);

        /// <summary>
        /// depostory print error log event
        /// </summary>
        /// <param name="message"></param>
        public delegate void ErrorEvent(object message, Exception exception);
        #endregion

        #region log4net config param

        /// <summary>
        /// debug param
        /// </summary>
        const string LOG4NET_PARAM_DEBUG = "debug";

        /// <summary>
        /// info param
        /// </summary>
        const string LOG4NET_PARAM_INFO = "info";

        /// <summary>
        /// warn param
        /// </summary>
        const string LOG4NET_PARAM_WARN = "warn";

        /// <summary>
        /// error param
        /// </summary>
        const string LOG4NET_PARAM_ERRO = "erro";

        /// <summary>
        /// fatal param
        /// </summary>
        const string LOG4NET_PARAM_FATAL = "fatal";

        #endregion

        /// <summary>
        /// log level(config for log4net xml)
        /// </summary>
        private static LogLevel log4netParam_level;

        /// <summary>
        /// get log level
        /// </summary>
        public static LogLevel Log4netParam_level
        {
            // Read on each get of Print or Error, so a change affects only delegates obtained
            // afterwards; until set it holds ALL, the enum's zero value.
            set { log4netParam_level = value; }
            get { return log4netParam_level; }
        }

        /// <summary>
        /// config log level
        /// </summary>
        public static PrintEvent Print
        {
            get
            {
                // For example WARN becomes "warn", giving the logger named warn and its Warn
                // method; ERRO becomes "erro", which matches LOG4NET_PARAM_ERRO.
                string LogTplType = log4netParam_level.ToString().ToLower();
                ILog log = LogManager.GetLogger(LogTplType);
                PrintEvent printMethod;
                switch (LogTplType.ToLower())
                {
                    case LOG4NET_PARAM_INFO:
                        printMethod = log.Info;
                        break;
                    case LOG4NET_PARAM_DEBUG:
                        printMethod = log.Debug;
                        break;
                    case LOG4NET_PARAM_WARN:
                        printMethod = log.Warn;
                        break;
                    case LOG4NET_PARAM_ERRO:
                        printMethod = log.Error;
                        break;
                    case LOG4NET_PARAM_FATAL:
                        printMethod = log.Fatal;
                        break;
                    // ALL and OFF have no case and fall here, writing at Info level to the logger
                    // named all or off.
                    default:
                        printMethod = log.Info;
                        break;
                }

                return printMethod;
            }
        }

        /// <summary>
        /// config error log level
        /// </summary>
        public static ErrorEvent Error
        {
            get
            {
                string LogTplType = log4netParam_level.ToString().ToLower();
                ILog log = LogManager.GetLogger(LogTplType);
                // Each level method has a one-argument overload and an (object, Exception)
                // overload; assigning to ErrorEvent selects the second, so the exception reaches
                // log4net.
                ErrorEvent printMethod;
                switch (LogTplType.ToLower())
                {
                    case LOG4NET_PARAM_INFO:
                        printMethod = log.Info;
                        break;
                    case LOG4NET_PARAM_DEBUG:
                        printMethod = log.Debug;
                        break;
                    case LOG4NET_PARAM_WARN:
                        printMethod = log.Warn;
                        break;
                    case LOG4NET_PARAM_FATAL:
                        printMethod = log.Fatal;
                        break;
                    case LOG4NET_PARAM_ERRO:
                        printMethod = log.Error;
                        break;
                    default:
                        printMethod = log.Info;
                        break;
                }

                return printMethod;
            }
        }

        /// <summary>
        /// config log config file's path
        /// </summary>
        /// <param name="ConfigFile">log config file's path</param>
        public static void ConfigPath(string ConfigFile)
        {
            // An empty path loads configuration from the application's config file through the
            // parameterless Configure; a null path is not equal to String.Empty and goes to new
            // FileInfo, which throws ArgumentNullException.
            if (ConfigFile != String.Empty)
                XmlConfigurator.Configure(new FileInfo(ConfigFile));
            else
                XmlConfigurator.Configure();
        }

    }
}
