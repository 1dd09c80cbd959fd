/*
 * Base format cycle: a named, switchable, ordered list of steps whose id is a fresh GUID string.
 * Subclasses may override how the command number and the steps are exposed.
 */
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public class FormatCycle: IFormatCycle
    {
        public string Id { get; set; }

        public virtual int ExcelCommandId { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public virtual List<FormatCycleStep> FormatCycleSteps { get; set; }

        public FormatCycle()
        {
            Id = System.Guid.NewGuid().ToString();
            FormatCycleSteps = new List<FormatCycleStep>();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the id and the empty step list are set
        /// before the name and flag.
        /// </summary>
        public FormatCycle(string name, bool enabled):this()
        {
            Name = name;
            Enabled = enabled;
        }
    }
}
