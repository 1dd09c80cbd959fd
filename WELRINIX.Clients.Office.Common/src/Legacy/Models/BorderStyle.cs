using System.Drawing;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// A defined style of borders that can be applied to a highlighted range.
    /// </summary>
    public class BorderStyle
    {
        private Image _borderImage;
        private string _name;
        /// <summary>
        /// Each array has four slots in the order Bottom, Right, Top, Left, so index 0 is the
        /// bottom border.
        /// </summary>
        private int[] _weightCollection = new int[4];
        private int[] _styleCollection = new int[4];
        private int[] _colorIndexCollection = new int[4];

        /// <summary>
        /// Creates a new BorderStyle
        /// </summary>
        public BorderStyle()
        {
        }

        /// <summary>
        /// The display name of the border style
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// An arry of weights of the borders.  Order is Bottom, Right, Top, Left.  Values are XlLineWeight.
        /// </summary>
        public int[] Weights
        {
            get { return _weightCollection; }
            set { _weightCollection = value; }
        }

        /// <summary>
        /// An arry of styles of the borders.  Order is Bottom, Right, Top, Left.  Values are XlLineStyle.
        /// </summary>
        public int[] Styles
        {
            get { return _styleCollection; }
            set { _styleCollection = value; }
        }

        /// <summary>
        /// An arry of colors of the borders.  Order is Bottom, Right, Top, Left.  Values are an color index.
        /// </summary>
        public int[] ColorIndexes
        {
            // The setters take any array as given, and code that reads slots 0-3 expects a length
            // of at least four.
            get { return _colorIndexCollection; }
            set { _colorIndexCollection = value; }
        }

        /// <summary>
        /// Returns an image that can be shown in an UI element to show what this style would look like to a user.
        /// </summary>
        public Image Image
        {
            // Read-only; nothing in this class assigns the backing field, so it stays null unless
            // set elsewhere.
            get { return _borderImage; }
        }

    }
}
