/*
 * Holds a saved query that is read back from binary serialization and written out as XML. The
 * special constructor reads the stored entries by name, and
 * DataSourcePersistedQuerySerializationBinder maps the stored types onto this class and
 * DataSourceStatement. ToXml walks the properties into one unformatted XML string for
 * PersistedQueryUtilities. The type can be read by serialization but not written, since
 * GetObjectData throws.
 */
using System;
using System.Xml.Linq;
using System.Runtime.Serialization;


namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries
{
    /// <summary>
    /// Serializable with a custom ISerializable constructor, so field names in the stream are
    /// matched by hand.
    /// </summary>
    [Serializable]
    public class DataSourcePersistedQuery : ISerializable
    {
        public DataSourcePersistedQuery(String queryName, int perspective, int[] masks, int[][] criteria, DataSourceStatement[] statements, short[] exchanges, int perspectiveIndex, int version)
        {
            this.Name = queryName;
            this.KeyPerspective = perspective;
            this.MaskKeys = masks;
            this.Criteria = criteria;
            this.Statements = statements;
            this.KeyExchanges = exchanges;
            this.PerspectiveIndex = perspectiveIndex;
            this.Version = version;
            // CreationDate is left at its default when built through this constructor.
            this.Comments = String.Empty;
        }

        /// <summary>
        /// Called by the formatter when deserializing; entries not named here are ignored, and any
        /// property whose entry is missing keeps its default.
        /// </summary>
        DataSourcePersistedQuery(SerializationInfo info, StreamingContext context)
        {
            bool maskKeysSet = false;
            bool criteriaSet = false;
            bool exchangesSet = false;

            // Scalar entries are cast straight from the enumerated value, while the three array
            // entries are only flagged here and read after the loop with a typed GetValue.
            SerializationInfoEnumerator e = info.GetEnumerator();

            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;

                if ("_name".Equals(entry.Name))
                {
                    this.Name = (string)entry.Value;
                }
                else if ("_comments".Equals(entry.Name))
                {
                    this.Comments = (string)entry.Value;
                }
                else if ("_created".Equals(entry.Name))
                {
                    this.CreationDate = (DateTime)entry.Value;
                }
                else if ("_perspectiveKey".Equals(entry.Name))
                {
                    this.KeyPerspective = (int)entry.Value;
                }
                else if ("_maskKeys".Equals(entry.Name))
                {
                    maskKeysSet = true;
                }
                else if ("_criteria".Equals(entry.Name))
                {
                    criteriaSet = true;
                }
                else if ("_exchanges".Equals(entry.Name))
                {
                    exchangesSet = true;
                }
                else if ("_params".Equals(entry.Name))
                {
                    this.Statements = (DataSourceStatement[])entry.Value;
                }
                else if ("perspectiveIndex".Equals(entry.Name))
                {
                    this.PerspectiveIndex = (int)entry.Value;
                }
                else if ("version".Equals(entry.Name))
                {
                    this.Version = (int)entry.Value;
                }
            }

            // Reading through GetValue with the target type lets the formatter convert the stored
            // value to int[].
            if (maskKeysSet)
            {
                this.MaskKeys = (int[])info.GetValue("_maskKeys", typeof(int[]));
            }

            // A missing or null mask array becomes empty, so ToXml can loop over it without a null
            // check; Criteria and KeyExchanges get the same treatment below.
            if (this.MaskKeys == null)
            {
                this.MaskKeys = new int[0];
            }

            if (criteriaSet)
            {
                this.Criteria = (int[][])info.GetValue("_criteria", typeof(int[][]));
            }

            if (this.Criteria == null)
            {
                this.Criteria = new int[0][];
            }

            if (exchangesSet)
            {
                this.KeyExchanges = (short[])info.GetValue("_exchanges", typeof(short[]));
            }

            if (this.KeyExchanges == null)
            {
                this.KeyExchanges = new short[0];
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writing is not supported; the type exists only to read stored queries.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds one saved-query element whose attributes carry the scalar properties and whose
        /// children are masks, criteria-groups, exchanges and statements, in that order.
        /// </summary>
        public String ToXml()
        {
            XDocument document = new XDocument();
            XElement savedQueryElement = new XElement("saved-query",
                new XAttribute("name", this.Name),
                new XAttribute("comments", this.Comments),
                new XAttribute("date-created", this.CreationDate),
                new XAttribute("perspective", this.KeyPerspective),
                new XAttribute("perspective-index", this.PerspectiveIndex),
                new XAttribute("version", this.Version));

            document.Add(savedQueryElement);

            XElement masksElement = new XElement("masks");
            savedQueryElement.Add(masksElement);

            // Each mask becomes an m element, so MaskKeys {5, 7} gives
            // <masks><m>5</m><m>7</m></masks>.
            foreach (int value in this.MaskKeys)
            {
                masksElement.Add(new XElement("m", value));
            }

            XElement criteriaElement = new XElement("criteria-groups");
            savedQueryElement.Add(criteriaElement);

            // Each inner array becomes its own criteria element of v values, so {{1, 2}, {}} gives
            // one criteria with two v elements and one empty criteria.
            foreach (int[] group in this.Criteria)
            {
                XElement groupElement = new XElement("criteria");
                criteriaElement.Add(groupElement);

                foreach (int value in group)
                {
                    groupElement.Add(new XElement("v", value));
                }
            }

            XElement exchangesElement = new XElement("exchanges");
            savedQueryElement.Add(exchangesElement);

            foreach (short value in this.KeyExchanges)
            {
                exchangesElement.Add(new XElement("exchange", value));
            }

            XElement statementsElement = new XElement("statements");
            savedQueryElement.Add(statementsElement);

            // Each statement becomes one s element with its fields as attributes; Statements is
            // only set when the _params entry was present.
            foreach (DataSourceStatement statement in this.Statements)
            {
                XElement statementElement = new XElement("s",
                    new XAttribute("conn", statement.Connector),
                    new XAttribute("field-key", statement.KeyField),
                    new XAttribute("secondary-key", statement.SecondaryKey),
                    new XAttribute("other-keys", statement.OtherKeys),
                    new XAttribute("op", statement.Op),
                    new XAttribute("val", statement.Value),
                    new XAttribute("val-en", statement.EnglishValue),
                    new XAttribute("b-grp", statement.BeginGroup),
                    new XAttribute("e-grp", statement.EndGroup),
                    new XAttribute("suppress-return", statement.SuppressReturnField));
                statementsElement.Add(statementElement);
            }

            // DisableFormatting yields the XML on a single line without indentation.
            return document.ToString(SaveOptions.DisableFormatting);
        }

        public String Name
        {
            get;
            private set;
        }

        public String Comments
        {
            get;
            private set;
        }

        public DateTime CreationDate
        {
            get;
            private set;
        }

        public int KeyPerspective
        {
            get;
            private set;
        }

        public int[] MaskKeys
        {
            get;
            private set;
        }

        public int[][] Criteria
        {
            get;
            private set;
        }

        public DataSourceStatement[] Statements
        {
            get;
            private set;
        }

        public short[] KeyExchanges
        {
            get;
            private set;
        }

        public int PerspectiveIndex
        {
            get;
            private set;
        }

        public int Version
        {
            get;
            private set;
        }
    }
}
