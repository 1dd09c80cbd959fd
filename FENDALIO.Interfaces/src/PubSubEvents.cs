namespace FENDALIO.Interfaces
{
    /// <summary>
    /// Topic names for PubSubManager broadcasts, written "Area:Event" like the topics the code
    /// spells out ("General:TaskpaneClosed").
    /// </summary>
    public static class PubSubEvents
    {
        /// <summary>
        /// Subscribers match these values as exact strings. Changing a value disconnects any
        /// handler that still spells out the old topic.
        /// </summary>
        public static class General
        {
            public const string FocusOfficeForm = "General:FocusOfficeForm";
        }

        public static class LinkedItemManager
        {
            public const string RefreshLinks = "LinkedItemManager:RefreshLinks";
            public const string LaunchValidation = "LinkedItemManager:LaunchValidation";
            public const string ShowOnlyErrors = "LinkedItemManager:ShowOnlyErrors";
        }

        public static class ScenarioManager
        {
            /// <summary>
            /// The area prefix equals the nested class name. Keep that pairing when adding topics.
            /// </summary>
            public const string CreateScenarioView = "ScenarioManager:CreateScenarioView";
            public const string EditScenarioView = "ScenarioManager:EditScenarioView";
            public const string ManageScenarioView = "ScenarioManager:ManageScenarioView";
            public const string DeleteConfirmationResponse = "ScenarioManager:DeleteConfirmationResponse";
        }
    }
}
