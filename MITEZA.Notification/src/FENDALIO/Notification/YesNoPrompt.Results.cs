namespace FENDALIO.Notification
{
    /// <summary>
    /// DoNotShowAgain result based on button clicked
    /// </summary>
    [System.Flags]
    public enum DoNotShowAgainResult
    {
        /// <summary>
        /// Yes
        /// </summary>
        Yes = 0,
        /// <summary>
        /// No
        /// </summary>
        No = 1,
        /// <summary>
        /// Donotshowagain/Cancel
        /// </summary>
        DoNotShowAgain = 2,
        /// <summary>
        /// The answers as the prompts' callers name them: the button, with or without the box ticked
        /// </summary>
        Continue = Yes,
        ok = Yes,
        notChecked = No,
        YesAndDoNotShowAgain = Yes | DoNotShowAgain,
        YesDontShowAgain = Yes | DoNotShowAgain,
        ContinueAndDisable = Yes | DoNotShowAgain,
        dontShowAgainAnswerYes = Yes | DoNotShowAgain,
        NoAndDoNotShowAgain = No | DoNotShowAgain,
        CancelAndDisable = No | DoNotShowAgain,
        dontShowAgainAnswerNo = No | DoNotShowAgain
    }

    /// <summary>
    /// Enum for Result
    /// </summary>
    [System.Flags]
    public enum YesNoPromptResult
    {
        /// <summary>
        /// Enum for Yes
        /// </summary>
        Yes = 0x0,
        /// <summary>
        /// Enum for No
        /// </summary>
        No = 0x1,

    }
}
