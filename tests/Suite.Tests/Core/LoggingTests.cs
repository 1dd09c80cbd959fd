using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using FENDALIO.Logging;
using Xunit;

namespace Suite.Tests.Core
{
    public class LoggingTests
    {
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "core-logging-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string ReadShared(string path)
        {
            // ReadWrite and Delete sharing let the file be read while the logger still holds it
            // open.
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void FileLogKeepsMessagesAtOrAboveItsLevel()
        {
            // FENDALIO.Excel ExcelApi startup: Log4netLogger.CreateFileLog(dir, name, level)
            string dir = NewFolder();
            // Level 4 lies between FATAL (1) and DEBUG (5). The asserts show Info and Error kept
            // and Debug dropped.
            Log4netLogger.CreateFileLog(dir, "CoreInfoLog", 4);
            Logger.Default.Info("core info line");
            Logger.Default.Debug("core debug line");
            Logger.Default.Error(new InvalidOperationException("core failure"), "core error line");

            string text = ReadShared(Path.Combine(dir, "CoreInfoLog.txt"));
            // This pins the exact line layout, including the two spaces after INFO.
            Assert.Contains("INFO  FENDALIO.Logging.Log4netLogger ==> core info line", text);
            Assert.Contains("core error line", text);
            // The exception's message is written as well as the log text.
            Assert.Contains("core failure", text);
            Assert.DoesNotContain("core debug line", text);
        }

        [Theory]
        [InlineData(-1, "ALL")]
        [InlineData(1, "FATAL")]
        [InlineData(5, "DEBUG")]
        [InlineData(0, "OFF")]
        [InlineData(6, "OFF")]
        public void LevelNumbersMapToLog4netLevels(int number, string level)
        {
            Assert.Equal(level, Log4netLogger.GetLevelFromInt(number).Name);
        }

        [Fact]
        public void EveryTraceCategoryHasItsOwnSourceWritingToTheTraceLog()
        {
            // FENDALIO.Excel/FENDALIO.PowerPoint/FENDALIO.Word start tracing with TraceLogger.Instance.Inilialize(path, level)
            string dir = NewFolder();
            // Level 5 enables Verbose, which ShouldTrace confirms.
            TraceLogger.Instance.Inilialize(dir, 5);
            Assert.True(TraceLogger.Instance.ShouldTrace(TraceEventType.Verbose));

            // Every enum value must get a source named after it, so adding a category needs no
            // change here.
            foreach (TraceCategory category in Enum.GetValues(typeof(TraceCategory)))
            {
                Assert.Equal(category.ToString(), TraceLogger.Instance.Get(category).Name);
            }

            TraceLogger.Instance.TraceEvent(TraceEventType.Information, TraceCategory.KeyMaskingAndMacroEvents, TraceEventId.PasteCheck, "core trace line");
            TraceSource source = TraceLogger.Instance.Get(TraceCategory.KeyMaskingAndMacroEvents);
            // Flush before reading, or buffered text may not be in the file yet.
            source.Flush();
            string text = ReadShared(Path.Combine(dir, "TraceLog.xml"));
            Assert.Contains("core trace line", text);
            Assert.Contains("KeyMaskingAndMacroEvents", text);
        }

        [Fact]
        public void ATraceSourceAskedForBeforeTracingStartsDropsWhatIsTraced()
        {
            // MITEZA.Automators's automators trace through TraceLogger.Instance.Get(category), also before a
            // start has called Inilialize; the trace is process-wide, so it is put back afterwards
            FieldInfo[] fields = typeof(TraceLogger).GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Where(f => !f.IsInitOnly).ToArray();
            object[] found = fields.Select(f => f.GetValue(TraceLogger.Instance)).ToArray();
            try
            {
                // _lock is left alone. Value-type fields get their default and reference fields
                // get null.
                foreach (FieldInfo field in fields.Where(f => f.Name != "_lock"))
                {
                    field.SetValue(TraceLogger.Instance, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }

                TraceSource source = TraceLogger.Instance.Get(TraceCategory.Automation);

                Assert.NotNull(source);
                // Tracing before the start must not throw.
                source.TraceInformation("before the start");
            }
            finally
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    fields[i].SetValue(TraceLogger.Instance, found[i]);
                }
            }
        }
    }
}
