/*
 * Holds the linked item manager's summary data: a destination file path, a link count and a slide
 * count, parsed from the adapter's JSON. Each property raises a change notification only when the
 * new value differs from the stored one.
 */
using MITEZA.OfficeUi;

namespace MITEZA.LinkingUi
{
  public class ApiLimInitializeViewModel : NotifyPropertyChanged
  {
    private string _destinationFile;
    private int _linkCount;
    private int _slideCount;


    public string DestinationFile
    {
      get => _destinationFile;
      set
      {
        if (_destinationFile != value)
        {
          _destinationFile = value;
          OnPropertyChanged(nameof(DestinationFile));
        }
      }
    }
    public int LinkCount
    {
      get => _linkCount;
      set
      {
        if (_linkCount != value)
        {
          _linkCount = value;
          OnPropertyChanged(nameof(LinkCount));
        }
      }
    }
    public int SlideCount
    {
      get => _slideCount;
      set
      {
        if (_slideCount != value)
        {
          _slideCount = value;
          OnPropertyChanged(nameof(SlideCount));
        }
      }
    }

  }
}
