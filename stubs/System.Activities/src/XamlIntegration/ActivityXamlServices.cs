// Stand-in for Windows Workflow Foundation 4 (System.Activities), which Mono lacks: builds the
// activity that a XAML document describes, through the System.Xaml object writer.
using System.IO;
using System.Xaml;

namespace System.Activities.XamlIntegration
{
    public static class ActivityXamlServices
    {
        public static Activity Load(TextReader textReader)
        {
            return (Activity)XamlServices.Load(textReader);
        }
    }
}
