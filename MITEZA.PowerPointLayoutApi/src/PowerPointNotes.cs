/*
 * Holds a note, its slide title and a note length.
 */
namespace MITEZA.PowerPointLayoutApi
{
    public class PowerPointNotes
    {
        public string Note { get; set; }
        public string SlideTitle { get; set; }
        public int NoteLength { get; set; }
    }
}
