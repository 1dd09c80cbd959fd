/*
 * A user-defined format cycle. It starts with an empty name and is enabled. It refers to styles by
 * id. It gets its command number lazily from the dynamic id registry instead of storing one.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FENDALIO.Interfaces
{
    public class CustomFormatCycle : FormatCycle
    {
        [JsonIgnore]
        private int _cachedCommandId = -1;

        public CustomFormatCycle() : base("", true)
        {
            KeyMask = "-";
        }

        [JsonIgnore]
        public override int ExcelCommandId
        {
            get
            {
                // -1 marks a number not yet assigned. The first read registers Id and caches the
                // result, so later changes to Id do not change the number.
                if (_cachedCommandId < 0)
                {
                    _cachedCommandId = DynamicCommanIdHelper.GetDynamicCommandId(Id);
                }

                return _cachedCommandId;
            }
            // Assignments are discarded, so neither JSON reading nor callers can override the
            // derived number.
            set
            {
            }
        }

        /// <summary>
        /// Overridden only to add JsonIgnore, so steps are left out of this type's JSON while
        /// StyleIds and KeyMask are written.
        /// </summary>
        [JsonIgnore]
        public override List<FormatCycleStep> FormatCycleSteps
        {
            get { return base.FormatCycleSteps; }
            set { base.FormatCycleSteps = value; }
        }

        public List<string> StyleIds { get; set; }

        public string KeyMask { get; set; }
    }
}
