/*
 * Process-wide singleton with two flags that record whether the shared-workbook and
 * protected-workbook warnings have been shown; Clear resets both so they can show again.
 */
namespace FENDALIO.Linking.Helper
{
  public class DisplayedMessageTracker
  {
    private static readonly DisplayedMessageTracker _instance = new DisplayedMessageTracker();

    private DisplayedMessageTracker() { }

    public static DisplayedMessageTracker Instance
    {
      get { return _instance; }
    }

    public bool SharedWorkbookWarningDisplayed { get; set; }
    public bool ProtectedWorkbookWarningDisplayed { get; set; }

    public void Clear()
    {
      SharedWorkbookWarningDisplayed = false;
      ProtectedWorkbookWarningDisplayed = false;
    }
  }
}
