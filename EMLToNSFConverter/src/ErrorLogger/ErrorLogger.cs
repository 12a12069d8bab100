/*
 * A static wrapper around one log4net logger, which the static constructor creates before any
 * method runs. ConfigureLogging loads log4net settings from the application configuration file;
 * call it before logging so output goes to the configured appenders. The other methods write
 * prefixed messages, and none of them lets a logging failure reach the caller.
 */
using System;
using log4net;

namespace ErrorLogger
{
    internal class ErrorLogger
    {
        private static ILog logger;

        public static void ConfigureLogging()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception ex)
            {
                LogException("ExceptionLogger", "ConfigureLogFile", ex);
            }
        }

        public static void LogException(string className, string methodName, Exception ex)
        {
            // Failures here are swallowed because LogException is the fallback for the other
            // methods and has nowhere further to report.
            try
            {
                // The empty entry separates this exception's block from the preceding log lines.
                logger.Error("");
                logger.Error(string.Concat(new string[]
				{
					className, 
					" -> ", 
					methodName, 
					"() : ", 
					ex.Message
				}));
                logger.Error("Stack Strace :: " + ex.StackTrace);
            }
            catch (Exception)
            {
            }
        }

        public static void LogDebug(string message)
        {
            try
            {
                // Debug and information messages are also written through Error and differ only by
                // their prefix.
                logger.Error("Debug -> " + message);
            }
            catch (Exception ex)
            {
                LogException("ExceptionLogger", "LogDebug", ex);
            }
        }

        public static void LogInformation(string message)
        {
            try
            {
                logger.Error("Information  :: " + message);
            }
            catch (Exception ex)
            {
                LogException("ExceptionLogger", "LogInformation", ex);
            }
        }

        static ErrorLogger()
        {
            logger = LogManager.GetLogger("EML To NSF Converter");
        }
    }
}
