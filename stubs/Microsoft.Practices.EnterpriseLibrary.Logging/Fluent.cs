// Stand-in for the Enterprise Library 5 Logging block's fluent configuration
// (ConfigureLogging().LogToCategoryNamed(..).WithOptions.SendTo.RollingFile(..)...ToFile(..)) and the
// logging section it fills, which registers the LogWriter in the container.
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>The logging section: which rolling files each category goes to.</summary>
    public class LoggingSettings : IContainerConfigurationSection
    {
        public const string SectionName = "loggingConfiguration";

        internal List<RollingFileListenerBuilder> Listeners { get; } = new List<RollingFileListenerBuilder>();

        public void RegisterIn(IUnityContainer container)
        {
            var byCategory = new Dictionary<string, List<RollingFlatFileTraceListener>>();
            foreach (var data in Listeners)
            {
                var listener = new RollingFlatFileTraceListener(data.FileName, data.Header, data.Footer,
                    data.Formatter != null ? new TextFormatter(data.Formatter.Template) : null,
                    data.RollSizeKB, data.MaxArchivedFiles, data.Levels);
                if (!byCategory.TryGetValue(data.Category, out var list))
                    byCategory[data.Category] = list = new List<RollingFlatFileTraceListener>();
                list.Add(listener);
            }
            container.RegisterInstance<LogWriter>(new CategoryLogWriter(byCategory));
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public static class LoggingConfigurationSourceBuilderExtensions
    {
        public static ILoggingConfigurationStart ConfigureLogging(this ConfigurationSourceBuilder builder)
            => new LoggingConfigurationBuilder(builder.GetOrAddSection<LoggingSettings>(LoggingSettings.SectionName));
    }

    public class FormatterBuilder
    {
        public TextFormatterBuilder TextFormatterNamed(string formatterName) => new TextFormatterBuilder(formatterName);
    }

    public class TextFormatterBuilder
    {
        internal TextFormatterBuilder(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal string Template { get; private set; }

        public TextFormatterBuilder UsingTemplate(string template)
        {
            Template = template;
            return this;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Fluent
{
    public interface ILoggingConfigurationStart
    {
        LoggingCategoryBuilder LogToCategoryNamed(string categoryName);
    }

    internal class LoggingConfigurationBuilder : ILoggingConfigurationStart
    {
        private readonly LoggingSettings settings;

        public LoggingConfigurationBuilder(LoggingSettings settings)
        {
            this.settings = settings;
        }

        public LoggingCategoryBuilder LogToCategoryNamed(string categoryName) => new LoggingCategoryBuilder(settings, categoryName);
    }

    public class LoggingCategoryBuilder
    {
        private readonly LoggingSettings settings;
        private readonly string category;

        internal LoggingCategoryBuilder(LoggingSettings settings, string category)
        {
            this.settings = settings;
            this.category = category;
        }

        public LoggingCategoryBuilder WithOptions => this;

        public LoggingCategoryBuilder SendTo => this;

        public RollingFileListenerBuilder RollingFile(string listenerName)
        {
            var listener = new RollingFileListenerBuilder(category, listenerName);
            settings.Listeners.Add(listener);
            return listener;
        }
    }

    /// <summary>A rolling flat-file listener for one category; sizes are in kilobytes.</summary>
    public class RollingFileListenerBuilder
    {
        internal RollingFileListenerBuilder(string category, string name)
        {
            Category = category;
            Name = name;
        }

        internal string Category { get; }
        internal string Name { get; }
        internal string FileName { get; private set; }
        internal string Header { get; private set; } = string.Empty;
        internal string Footer { get; private set; } = string.Empty;
        internal int RollSizeKB { get; private set; }
        internal int MaxArchivedFiles { get; private set; }
        internal SourceLevels Levels { get; private set; } = SourceLevels.All;
        internal TextFormatterBuilder Formatter { get; private set; }

        public RollingFileListenerBuilder RollAfterSize(int rollSizeInKB) { RollSizeKB = rollSizeInKB; return this; }

        /// <summary>
        /// The behavior argument is ignored here. The listener always moves a full file to the next
        /// free number, whereas Enterprise Library acts on the Increment or Overwrite choice.
        /// </summary>
        public RollingFileListenerBuilder WhenRollFileExists(RollFileExistsBehavior behavior) => this;

        public RollingFileListenerBuilder CleanUpArchivedFilesWhenMoreThan(int maximumArchivedFiles) { MaxArchivedFiles = maximumArchivedFiles; return this; }

        public RollingFileListenerBuilder Filter(SourceLevels sourceLevel) { Levels = sourceLevel; return this; }

        public RollingFileListenerBuilder WithHeader(string header) { Header = header; return this; }

        public RollingFileListenerBuilder WithFooter(string footer) { Footer = footer; return this; }

        public RollingFileListenerBuilder FormatWith(TextFormatterBuilder formatBuilder) { Formatter = formatBuilder; return this; }

        public RollingFileListenerBuilder ToFile(string fileName) { FileName = fileName; return this; }
    }
}
