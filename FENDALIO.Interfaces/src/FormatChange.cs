/*
 * One property-and-value pair within a formatting step, with a flag saying whether it applies.
 * Instances compare by value, which is what lets whole change lists and steps be compared.
 */
using Newtonsoft.Json;

namespace FENDALIO.Interfaces
{
    public class FormatChange
    {
        public string Property { get; set; }
        public string Value { get; set; }
        public bool Enabled { get; set; }

        /// <summary>
        /// Parameterless constructor for JSON, which fills the properties afterwards. The
        /// two-argument form defaults Enabled to true.
        /// </summary>
        [JsonConstructor]
        public FormatChange()
        {
        }

        public FormatChange(string property, string value) : this(property, value, true)
        {
        }

        public FormatChange(string property, string value, bool enabled)
        {
            Property = property;
            Value = value;
            Enabled = enabled;
        }

        /// <summary>
        /// Equal only when the runtime types match exactly, so a subclass instance never equals a
        /// base one. Property and Value use ordinal string comparison, and Enabled must match as
        /// well.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var formatChange = (FormatChange)obj;

            if (Property != formatChange.Property)
            {
                return false;
            }

            if (Value != formatChange.Value)
            {
                return false;
            }

            if (Enabled != formatChange.Enabled)
            {
                return false;
            }

            return true;
        }
    }
}
