/*
 * Sets up log4net rolling file appenders on the repository root and forwards every ILogger call to
 * one static log4net logger. CreateFileLog builds a text log in a given folder, with a pattern
 * layout and a threshold taken from an integer level. CreateCommLogFileAppender builds a separate
 * message-only file that keeps just events at the custom CommLoggingLevel. Both go through the
 * three-argument CreateFileAppender, which sets size-based rolling and inter-process locking and
 * attaches the appender to the root, so events from any logger reach it. GetLoginInfo formats
 * environment details into a multi-line string and touches no logging state.
 */
using log4net.Core;
using log4net.Repository.Hierarchy;
using System;
using System.Diagnostics;
using System.Linq;
using System.Security;
using System.Text;

namespace FENDALIO.Logging
{
    public class Log4netLogger : ILogger
    {
        /// <summary>
        /// Custom level for the ComLog file: CreateCommLogFileAppender filters on exactly this
        /// level, so only events logged at it reach that file. The value 10 fixes where it ranks
        /// when log4net compares it with thresholds.
        /// </summary>
        public static readonly Level CommLoggingLevel = new Level(10, "ComLog", "ComLogDisplayName");

        /// <summary>
        /// Builds the text log as &lt;appenderName&gt;.txt in the given folder, for example folder
        /// logs and name addin give logs\addin.txt. Each line shows date, thread, level padded to
        /// five characters, logger name and message. ActivateOptions must run after
        /// ConversionPattern is set and before the layout is used.
        /// </summary>
        public static log4net.Appender.IAppender CreateFileAppender(string UserAddinDir, string appenderName)
        {
            var fullfilePath = System.IO.Path.Combine(UserAddinDir, appenderName + ".txt");
            log4net.Layout.PatternLayout patternlayout = new log4net.Layout.PatternLayout();
            patternlayout.ConversionPattern = "%date [%thread] %-5level %logger ==> %message%newline";
            patternlayout.ActivateOptions();
            return CreateFileAppender(appenderName, fullfilePath, patternlayout) as log4net.Appender.FileAppender;
        }

        public static void CreateCommLogFileAppender(string UserDataLogsDirectory, string appenderName)
        {
            // Unlike the text log, each line of this .xml file holds only the message text, with
            // no date, thread or level prefix.
            var fullfilePath = System.IO.Path.Combine(UserDataLogsDirectory, appenderName + ".xml");
            log4net.Layout.PatternLayout patternlayout = new log4net.Layout.PatternLayout();
            patternlayout.ConversionPattern = "%message%newline";
            patternlayout.ActivateOptions();
            log4net.Appender.FileAppender appender = CreateFileAppender(appenderName, fullfilePath, patternlayout) as log4net.Appender.FileAppender;
            // LevelMin and LevelMax both equal CommLoggingLevel, so this filter denies events at
            // every other level and lets matching ones pass. The appender is already attached to
            // the root by CreateFileAppender when the filter is added.
            log4net.Filter.LevelRangeFilter level_filter = new log4net.Filter.LevelRangeFilter();
            level_filter.LevelMax = CommLoggingLevel;
            level_filter.LevelMin = CommLoggingLevel;
            appender.AddFilter(level_filter);
        }

        /// <summary>
        /// Creates and activates a size-rolling file appender and adds it to the repository root,
        /// so it receives events from every logger. Each call attaches another appender, and
        /// calling again with the same name does not replace the first one.
        /// </summary>
        public static log4net.Appender.IAppender CreateFileAppender(string appenderName, string fullfilePath, log4net.Layout.PatternLayout patternlayout)
        {
            Hierarchy hierarchy = (Hierarchy)log4net.LogManager.GetRepository();
            log4net.Appender.RollingFileAppender roller = new log4net.Appender.RollingFileAppender();
            log4net.Filter.LoggerMatchFilter matchFilter = new log4net.Filter.LoggerMatchFilter();
            matchFilter.LoggerToMatch = appenderName;
            // Appends to an existing file instead of truncating it at start-up.
            roller.AppendToFile = true;
            roller.RollingStyle = log4net.Appender.RollingFileAppender.RollingMode.Size;
            roller.Threshold = Level.All;
            roller.File = fullfilePath;
            roller.Layout = patternlayout;
            roller.Name = appenderName;
            // Rolls when the file passes 10MB and keeps at most 10 backups, so one log spans up to
            // 11 files. PreserveLogFileNameExtension keeps the extension last in backup names, as
            // in addin.1.txt rather than addin.txt.1.
            roller.MaximumFileSize = "10MB";
            roller.MaxSizeRollBackups = 10;
            roller.PreserveLogFileNameExtension = true;
            // InterProcessLock serialises writes through a system mutex, so several processes can
            // append to the same file.
            roller.LockingModel = new log4net.Appender.FileAppender.InterProcessLock();
            // ActivateOptions applies the properties set above and opens the file. Threshold, set
            // later by CreateFileLog, is read on each append and needs no reactivation.
            roller.ActivateOptions();
            hierarchy.Root.AddAppender(roller);
            // Root level All lets every event through the logger hierarchy, leaving each
            // appender's Threshold and filters to decide what is written. Configured marks the
            // repository as set up.
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;

            return roller;
        }

        /// <summary>
        /// Creates the text log and sets its threshold through GetLevelFromInt, where the default 5
        /// means Debug. Example: level 2 gives Error, so this appender drops the debug start-up
        /// line below but still writes errors.
        /// </summary>
        public static void CreateFileLog(string userAddinDir, string appendName, int level = 5)
        {
            (CreateFileAppender(userAddinDir, appendName) as log4net.Appender.FileAppender).Threshold = GetLevelFromInt(level);

            Logger.Default.Debug("Starting log4net debug logging.");
        }

        /// <summary>
        /// Builds a summary with one field per line and no trailing newline. Only the user name is
        /// XML-escaped (&amp; becomes &amp;amp;); the other values are inserted as given.
        /// </summary>
        public string GetLoginInfo(Version v, string Username, string ExcelReleaseId, string MacAddress, string URLRoot, int msoVersion, string OSInformationVersionNumber, string Architecture)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("User name: " + SecurityElement.Escape(Username));
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("Excel Release id: " + ExcelReleaseId);
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("MAC address: " + MacAddress);
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("URL Root: " + URLRoot);
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("Office version: " + msoVersion);
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("Plug-in Version: " + v.Major.ToString() + "." + v.Minor.ToString() + "." + v.Build.ToString() + "." + v.Revision.ToString());
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("Windows version: " + OSInformationVersionNumber);
            strBuilder.Append(Environment.NewLine);
            strBuilder.Append("OSBits: " + Architecture);

            return strBuilder.ToString();
        }

        /// <summary>
        /// Maps 1..5 to Fatal, Error, Warn, Info and Debug, and -1 to All. Any other value,
        /// including 0 and 6, gives Off, and a log with that threshold writes nothing.
        /// </summary>
        public static log4net.Core.Level GetLevelFromInt(int s_level)
        {
            log4net.Core.Level level = null;
            switch (s_level)
            {
                case -1:
                    level = Level.All;
                    break;
                case 1:
                    level = Level.Fatal;
                    break;
                case 2:
                    level = Level.Error;
                    break;
                case 3:
                    level = Level.Warn;
                    break;
                case 4:
                    level = Level.Info;
                    break;
                case 5:
                    level = Level.Debug;
                    break;
                default:
                    level = Level.Off;
                    break;
            }
            return level;
        }

        /// <summary>
        /// One log4net logger, named after this class's type, shared by every instance; all the
        /// ILogger methods below go through it.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void Info(string message)
        {
            log.Info(message);
        }

        public void Info(Exception e, string message)
        {
            log.Info(message, e);
        }

        /// <summary>
        /// Makes the same log4net call as Error(string); the two method groups behave identically
        /// in this class.
        /// </summary>
        public void ErrorWithNoDebugMessage(string message)
        {
            log.Error(message);
        }

        public void ErrorWithNoDebugMessage(Exception e)
        {
            log.Error(e);
        }

        public void ErrorWithNoDebugMessage(Exception e, string message)
        {
            log.Error(message, e);
        }

        public void Error(string message)
        {
            log.Error(message);
        }

        public void Error(Exception e)
        {
            log.Error(e);
        }

        public void Error(Exception e, string message)
        {
            log.Error(message, e);
        }

        /// <summary>
        /// Takes object because log4net renders non-string messages through its object renderers.
        /// </summary>
        public void Warn(object message)
        {
            log.Warn(message);
        }

        public void Warn(object message, Exception exception)
        {
            log.Warn(message, exception);
        }

        /// <summary>
        /// Checks IsDebugEnabled first, so nothing reaches log4net when the logger's effective
        /// level is above Debug.
        /// </summary>
        public void Debug(string message)
        {
            if (IsDebugEnabled)
            {
                log.Debug(message);
            }
        }

        /// <summary>
        /// Reflects the logger's effective level in the repository, not an appender's Threshold.
        /// CreateFileAppender sets the root to All, so this can be true even when the file
        /// threshold is Error.
        /// </summary>
        public bool IsDebugEnabled { get { return log.IsDebugEnabled; } }
    }
}
