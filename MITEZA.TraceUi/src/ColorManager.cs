/*
 * Hands out brushes from one of two seven-entry palettes so that each distinct address string
 * keeps the same brush for the life of a ColorManager instance. Initialize picks the palette once,
 * from an MsoVersion, and stores it in a static field that every instance reads. GetColor indexes
 * that field, so Initialize must run before the first GetColor call. Each instance keeps its own
 * address map and counter, so two instances may give the same address different brushes. The
 * static brushes at the end are fixed colours shared by other UI elements.
 */
using System.Collections.Generic;
using System.Windows.Media;
using FENDALIO.SystemConfiguration;

namespace MITEZA.TraceUi
{
    public class ColorManager
    {
        private static readonly List<Brush> office2010ColorCode = new List<Brush>()
        {
            new SolidColorBrush(new Color(){R = 0, G = 0, B = 255, A = 255}),
            new SolidColorBrush(new Color(){R = 0, G = 128, B = 0, A = 255}),
            new SolidColorBrush(new Color(){R = 153, G = 0, B = 204, A = 255}),
            new SolidColorBrush(new Color(){R = 128, G = 0, B = 0, A = 255}),
            new SolidColorBrush(new Color(){R = 0, G = 204, B = 51, A = 255}),
            new SolidColorBrush(new Color(){R = 255, G = 102, B = 0, A = 255}),
            new SolidColorBrush(new Color(){R = 204, G = 0, B = 153, A = 255}),
        };

        private static readonly List<Brush> office2013ColorCode = new List<Brush>()
        {
            new SolidColorBrush(new Color(){R = 55, G = 127, B = 158, A = 255}),
            new SolidColorBrush(new Color(){R = 235, G = 94, B = 96, A = 255}),
            new SolidColorBrush(new Color(){R = 141, G = 97, B = 194, A = 255}),
            new SolidColorBrush(new Color(){R = 45, G = 150, B = 57, A = 255}),
            new SolidColorBrush(new Color(){R = 191, G = 76, B = 145, A = 255}),
            new SolidColorBrush(new Color(){R = 227, G = 130, B = 34, A = 255}),
            new SolidColorBrush(new Color(){R = 95, G = 140, B = 237, A = 255}),
        };

        /// <summary>
        /// Shared by all instances and null until Initialize runs.
        /// </summary>
        private static List<Brush> ColorCode;

        /// <summary>
        /// Counts palette assignments made by this instance; it grows only when an address is seen
        /// for the first time.
        /// </summary>
        private int colorAssignmentPointer;
        private Dictionary<string, Brush> AssignedColor;
        public static void Initialize(MsoVersion msoVersion)
        {
            // Versions up to and including ver2010 get office2010ColorCode; every later version
            // gets office2013ColorCode.
            ColorCode = msoVersion <= MsoVersion.ver2010 ? office2010ColorCode : office2013ColorCode;
        }

        public ColorManager()
        {
            colorAssignmentPointer = 0;
            AssignedColor = new Dictionary<string, Brush>();
        }

        public Brush GetColor(string fullAddress)
        {
            Brush assignedColor;
            // A repeated address returns its cached brush without advancing the counter; keys
            // compare as exact, case-sensitive strings.
            if (AssignedColor.TryGetValue(fullAddress, out assignedColor))
            {
                return assignedColor;
            }
            // The modulus 7 matches the entry count of both palettes, so colours repeat in order:
            // the first new address takes entry 0, the seventh takes entry 6 and the eighth wraps
            // back to entry 0.
            assignedColor = ColorCode[colorAssignmentPointer++ % 7];
            AssignedColor[fullAddress] = assignedColor;
            return assignedColor;
        }

        public static readonly SolidColorBrush AlmostBlack_525252 = new SolidColorBrush(new Color(){R = 82, G = 82, B = 82, A = 255});
        public static readonly SolidColorBrush Gray_bfbfbf =new SolidColorBrush(new Color(){R = 191, G = 191, B = 191, A = 255});
        public static readonly SolidColorBrush LightGray_f2f2f2 = new SolidColorBrush(new Color { R = 242, G = 242, B = 242, A = 255 });
        public static readonly SolidColorBrush ActiveItemHighlight = new SolidColorBrush(new Color(){R = 195, G = 228, B = 253, A = 255});
        public static readonly SolidColorBrush RefCellBackground = new SolidColorBrush(new Color(){R = 231, G = 230, B = 230, A = 255});
    }
}
