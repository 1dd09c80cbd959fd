/*
 * One step of a format cycle: a named, switchable set of format changes with a GUID string id.
 * Serialization hooks adjust the changes around JSON input and output. Before writing, a custom
 * step drops its disabled changes. After reading, a non-custom step whose name is not AutoColor
 * has every change re-enabled, so for those steps per-change switches do not survive a read.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace FENDALIO.Interfaces
{
    public class FormatCycleStep
    {
        public bool IsCustom { get; set; }
        public string Name { get; set; }
        public FormatChangesList FormatChanges;
        [Obsolete("Don't use this property! Further testing needs to be done to ensure nothing breaks if it is deleted.")]
        public int OrdinalID;
        public string Id { get; set; }
        public bool Enabled { get; set; }

        [JsonConstructor]
        public FormatCycleStep()
        {
            Id = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A blank step: empty name, empty change list, enabled, and either custom or built-in as
        /// requested.
        /// </summary>
        public FormatCycleStep(bool isCustom) : this(string.Empty, new FormatChangesList(), true, isCustom)
        {
        }
             
        public FormatCycleStep(string name, FormatChangesList formatChanges, bool enabled, bool isCustom)
        {
            Id = System.Guid.NewGuid().ToString();
            Name = name;
            FormatChanges = formatChanges;
            Enabled = enabled;
            IsCustom = isCustom;
        }

        /// <summary>
        /// Runs before JSON writing, so exported custom steps carry no disabled changes. The
        /// removal edits this object in place, not just the written output.
        /// </summary>
        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            PrepareForExport();
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // The AutoColor step is the only built-in step whose per-change Enabled values are
            // kept as read.
            if (!IsCustom && (!Name.Equals("AutoColor")))
            {
                foreach (var fc in FormatChanges.FormatChanges)
                {
                    fc.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Removes the disabled changes from the shared list in place. Built-in steps are left
        /// untouched, so their disabled changes remain.
        /// </summary>
        public void PrepareForExport()
        {
            if (IsCustom)
            {
                FormatChanges.FormatChanges.RemoveAll(change => !change.Enabled);
            }
        }

        // this constructor takes in ID as a parameter: USE THIS ONLY AS A LAST RESORT WHEN DESERIALIZING FROM AN OLD FORMAT
        public FormatCycleStep(string id, string name, FormatChangesList formatChanges, bool enabled, bool isCustom)
        {
            Id = id;
            Name = name;
            FormatChanges = formatChanges;
            Enabled = enabled;
            IsCustom = isCustom;
        }

        /// <summary>
        /// Orders steps by Name using culture-sensitive comparison, and a null name sorts before
        /// any string.
        /// </summary>
        public static Comparison<FormatCycleStep> GetComparison()
        {
            return (a, b) => string.Compare(a.Name, b.Name);
        }

        /// <summary>
        /// Ignores Id and IsCustom, so a copy with a new GUID still equals the original when its
        /// Name, its Enabled flag and its ordered change list all match.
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

            var step = (FormatCycleStep)obj;

            if (Name != step.Name)
            {
                return false;
            }

            if (Enabled != step.Enabled)
            {
                return false;
            }
            
            if (!FormatChanges.Equals(step.FormatChanges))
            {
                return false;
            }

            return true;
        }
    }
}
