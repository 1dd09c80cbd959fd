/*
 * Holds a shape's nullable height, width and aspect-ratio lock for data binding and JSON. Each
 * setter stores the value and calls the inherited OnPropertyChanged only when the new value
 * differs from the stored one.
 */
namespace MITEZA.PowerPointLayoutUi.Shared
{
    using Newtonsoft.Json;
    using MITEZA.OfficeUi;
    using MITEZA.PowerPointLayoutUi.JsonConverters;

    /// <summary>
    /// ViewModel class for a shape's size.
    /// </summary>
    public class ShapeViewModel : BaseViewModel
    {
        private double? _height;

        private double? _width;

        private bool? _lockAspectRatio;

        /// <summary>
        /// Gets or sets the shape height value.
        /// </summary>
        public double? Height
        {
            get
            {
                return this._height;
            }

            set
            {
                // Lifted != on double? treats null and null as equal and null and a number as
                // unequal, so changes to or from null raise the notification. NaN differs from
                // itself, so setting NaN twice raises it both times.
                if (this._height != value)
                {
                    this._height = value;
                    // The string passed here must match the property name exactly, or bindings to
                    // Height will not refresh.
                    this.OnPropertyChanged("Height");
                }
            }
        }

        /// <summary>
        /// Gets or sets the shape width value.
        /// </summary>
        public double? Width
        {
            get
            {
                return this._width;
            }

            set
            {
                if (this._width != value)
                {
                    this._width = value;
                    this.OnPropertyChanged("Width");
                }
            }
        }

        /// <summary>
        /// Json.NET uses StringToNullableBoolConverter for this property when reading and writing
        /// JSON, instead of its default bool? handling.
        /// </summary>
        [JsonConverter(typeof(StringToNullableBoolConverter))]
        public bool? LockAspectRatio
        {
            get
            {
                return this._lockAspectRatio;
            }

            set
            {
                if (this._lockAspectRatio != value)
                {
                    this._lockAspectRatio = value;
                    this.OnPropertyChanged("LockAspectRatio");
                }
            }
        }
    }
}
