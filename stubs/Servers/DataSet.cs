// Stand-in data of the vendor's data services: the values of fields (IQ_TOTAL_REV, IQ_COMPANY_NAME, ...)
// for identifiers (IBM, MSFT, ...), read from the embedded Data/values.csv.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Servers
{
    public class DataSet
    {
        private readonly Dictionary<string, Dictionary<string, string>> values = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public static DataSet Load()
        {
            var set = new DataSet();
            foreach (string[] cells in Rows("values.csv", 3))
            {
                set.Set(cells[0], cells[1], cells[2]);
            }
            return set;
        }

        /// <summary>The rows of an embedded Data/ file after its heading, cut in the given number of cells; other rows are left out.</summary>
        public static IEnumerable<string[]> Rows(string file, int count)
        {
            using (var stream = typeof(DataSet).Assembly.GetManifestResourceStream("Servers.Data." + file))
            using (var reader = new StreamReader(stream))
            {
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] cells = line.Split(new[] { ',' }, count);
                    if (cells.Length == count)
                    {
                        yield return cells;
                    }
                }
            }
        }

        public void Set(string identifier, string field, string value)
        {
            Dictionary<string, string> fields;
            if (!this.values.TryGetValue(identifier, out fields))
            {
                this.values[identifier] = fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            }
            fields[field] = value;
        }

        /// <summary>The fields the data set holds values of.</summary>
        public string[] Fields
        {
            get
            {
                var fields = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (var identifier in this.values.Values)
                {
                    fields.UnionWith(identifier.Keys);
                }
                return new List<string>(fields).ToArray();
            }
        }

        /// <summary>The identifiers the data set holds values of.</summary>
        public IEnumerable<string> Identifiers
        {
            get { return this.values.Keys; }
        }

        public bool HasIdentifier(string identifier)
        {
            return identifier != null && this.values.ContainsKey(identifier);
        }

        /// <summary>The value of a field for an identifier: a number where the text is one; null when it has none.</summary>
        public object Get(string identifier, string field)
        {
            Dictionary<string, string> fields;
            string text;
            if (identifier == null || field == null || !this.values.TryGetValue(identifier, out fields) || !fields.TryGetValue(field, out text))
            {
                return null;
            }

            double number;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : text;
        }
    }
}
