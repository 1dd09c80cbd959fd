namespace LanbeLio.Client.External
{
    /// <summary>
    /// The query string that opens the help page of one topic.
    /// </summary>
    public class HelpQueryString
    {
        private readonly HelpTopicId _topicId;

        public HelpQueryString(HelpTopicId topicId)
        {
            _topicId = topicId;
        }

        public override string ToString()
        {
            return "helpTopicId=" + (int)_topicId;
        }
    }
}
