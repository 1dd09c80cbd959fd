// Stand-in for the Enterprise Library 5 Logging block's rolling flat-file listener and text
// formatter (Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners / .Formatters).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public enum RollFileExistsBehavior
    {
        Increment,
    }

    /// <summary>
    /// Appends formatted entries that pass its level filter to a file. When the file has reached the
    /// roll size it is moved to "name.N.ext" (next free N) and archives beyond the kept count are deleted.
    /// </summary>
    public class RollingFlatFileTraceListener
    {
        private static readonly Dictionary<string, object> FileLocks = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        private readonly string fileName;
        private readonly string header;
        private readonly string footer;
        private readonly Formatters.TextFormatter formatter;
        private readonly long rollSizeInBytes;
        private readonly int maxArchivedFiles;
        private readonly SourceLevels filter;

        public RollingFlatFileTraceListener(string fileName, string header, string footer, Formatters.TextFormatter formatter,
            int rollSizeKB, int maxArchivedFiles, SourceLevels filter)
        {
            this.fileName = Path.GetFullPath(fileName);
            this.header = header ?? string.Empty;
            this.footer = footer ?? string.Empty;
            this.formatter = formatter;
            this.rollSizeInBytes = rollSizeKB * 1024L;
            this.maxArchivedFiles = maxArchivedFiles;
            this.filter = filter;
        }

        public void Write(LogEntry entry)
        {
            if (((int)entry.Severity & (int)filter) == 0)
                return;

            var text = formatter != null ? formatter.Format(entry) : entry.Message;
            lock (LockFor(fileName))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                RollIfNeeded();
                using (var stream = new FileStream(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                using (var writer = new StreamWriter(stream))
                {
                    if (header.Length > 0) writer.WriteLine(header);
                    writer.WriteLine(text);
                    if (footer.Length > 0) writer.WriteLine(footer);
                }
            }
        }

        private static object LockFor(string path)
        {
            lock (FileLocks)
            {
                if (!FileLocks.TryGetValue(path, out var l))
                    FileLocks[path] = l = new object();
                return l;
            }
        }

        private void RollIfNeeded()
        {
            var file = new FileInfo(fileName);
            if (rollSizeInBytes <= 0 || !file.Exists || file.Length < rollSizeInBytes)
                return;

            var directory = file.DirectoryName;
            var stem = Path.GetFileNameWithoutExtension(fileName);
            var extension = Path.GetExtension(fileName);
            var pattern = new Regex("^" + Regex.Escape(stem) + @"\.(\d+)" + Regex.Escape(extension) + "$", RegexOptions.IgnoreCase);
            var archives = Directory.GetFiles(directory)
                .Select(p => new { Path = p, Match = pattern.Match(Path.GetFileName(p)) })
                .Where(a => a.Match.Success)
                .Select(a => new { a.Path, Number = int.Parse(a.Match.Groups[1].Value, CultureInfo.InvariantCulture) })
                .OrderBy(a => a.Number)
                .ToList();

            var next = archives.Count == 0 ? 1 : archives.Last().Number + 1;
            File.Move(fileName, Path.Combine(directory, stem + "." + next + extension));

            if (maxArchivedFiles > 0)
            {
                var excess = archives.Count + 1 - maxArchivedFiles;
                foreach (var old in archives.Take(Math.Max(0, excess)))
                {
                    try { File.Delete(old.Path); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                }
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    /// Fills a template: {timestamp(format)}, {category}, {message}, {newline}, {property(Name)} (a public
    /// property of the entry). Other tokens are left as written.
    /// </summary>
    public class TextFormatter
    {
        private static readonly Regex Token = new Regex(@"\{(\w+)(?:\(([^)]*)\))?\}");
        private readonly string template;

        public TextFormatter(string template)
        {
            this.template = template ?? "{message}";
        }

        public string Format(LogEntry entry)
        {
            return Token.Replace(template, m =>
            {
                var argument = m.Groups[2].Value;
                switch (m.Groups[1].Value)
                {
                    case "timestamp":
                        // Enterprise Library reads a "local:" prefix as a request for local time.
                        // This stub passes the prefix into the format string unchanged.
                        return argument.Length > 0 ? entry.TimeStamp.ToString(argument, CultureInfo.InvariantCulture) : entry.TimeStamp.ToString(CultureInfo.InvariantCulture);
                    case "category":
                        return string.Join(", ", entry.Categories);
                    case "message":
                        return entry.Message;
                    case "newline":
                        return Environment.NewLine;
                    case "property":
                        var value = entry.GetType().GetProperty(argument)?.GetValue(entry);
                        return Convert.ToString(value, CultureInfo.InvariantCulture);
                    default:
                        // Tokens that Enterprise Library fills, such as {severity}, {title} or
                        // {tab}, stay as written in this stub.
                        return m.Value;
                }
            });
        }
    }
}
