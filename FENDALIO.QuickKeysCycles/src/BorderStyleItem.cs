/*
 * Holds one border edge as a mutable line style object plus an optional colour, and forwards style
 * and weight reads and writes to that object while raising this item's own change notices. Clone
 * and the equality members all reduce an item to its style, weight and colour fields. Equals and
 * GetHashCode read the same fields, so equal items hash alike.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    /// <summary>
    /// One border edge: a shared BorderLineStyle plus a colour.
    /// </summary>
    public class BorderStyleItem : IBorderStyleItem, ICloneable, INotifyPropertyChanged
    {
        /// <summary>
        /// BorderStyle and BorderWeight dereference this field, so assigning a null BorderLineStyle
        /// makes them throw.
        /// </summary>
        private BorderLineStyle _borderLineStyle;
        private ColorEntity _borderColorEntity;


        public BorderStyleItem()
        {
            // Gives the BorderStyle and BorderWeight setters an object to write into; both start
            // at their enum defaults.
            _borderLineStyle = new BorderLineStyle();
        }
        public BorderLineStyle BorderLineStyle
        {
            get { return _borderLineStyle; }
            set
            {
                // Stores the reference itself, so later writes through BorderStyle or BorderWeight
                // change the assigned object, including an item taken from BorderStylesList.
                _borderLineStyle = value;
                // Raises BorderStyle rather than BorderLineStyle, so listeners of BorderWeight get
                // no notice when the whole line style is swapped.
                OnPropertyChanged(nameof(BorderStyle));
            }
        }

        public ExcelLineStyle BorderStyle
        {
            get { return _borderLineStyle.LineStyle; }
            set
            {
                // The inner object raises its own PropertyChanged here, then this item raises one
                // for BorderStyle.
                _borderLineStyle.LineStyle = value;
                OnPropertyChanged(nameof(BorderStyle));
            }
        }

        public ExcelBorderWeight BorderWeight
        {
            get { return _borderLineStyle.LineWeight; }
            set
            {
                _borderLineStyle.LineWeight = value;
                OnPropertyChanged(nameof(BorderWeight));
            }
        }

        public ColorEntity BorderColorEntity
        {
            get { return _borderColorEntity; }
            set
            {
                _borderColorEntity = value;
                OnPropertyChanged(nameof(BorderColorEntity));
            }
        }

        public override string ToString()
        {
            // A border with no colour set shows an empty colour.
            return string.Format("border: {0}, {1}, {2}", ColorTranslator.ToHtml(BorderColorEntity == null ? Color.Empty : BorderColorEntity.Color), BorderStyle, BorderWeight);
        }

        /// <summary>
        /// The clone gets its own BorderLineStyle with the same style and weight, and shares
        /// the same ColorEntity instance.
        /// </summary>
        public object Clone()
        {
            // The initializer runs through the setters, which write into the new item's own line
            // style; no handlers are attached yet, so the notices they raise reach no one.
            BorderStyleItem styleItem = new BorderStyleItem
                {BorderStyle = this.BorderStyle,
                 BorderWeight = this.BorderWeight,
                 BorderColorEntity = BorderColorEntity};
            return styleItem;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            // The exact type check means a subclass instance never equals a base instance; the
            // pattern match below only performs the cast.
            if (obj == null || GetType() != obj.GetType())
                return false;
            if (!(obj is BorderStyleItem otherStyle))
                return false;

            // Compares line style, weight and colour, matching GetHashCode.
            if (_borderLineStyle.LineStyle != otherStyle.BorderStyle || _borderLineStyle.LineWeight != otherStyle.BorderWeight)
                return false;
            ColorEntity otherColor = otherStyle.BorderColorEntity;
            // One colour null and the other set means unequal; both null passes on to return true.
            if ((_borderColorEntity == null) != (otherColor == null))
                return false;
            // Colours compare by ToArgb, so a named and an unnamed Color with the same channels
            // match, which Color.Equals would not give.
            if (_borderColorEntity != null &&
                (_borderColorEntity.ItemType != otherColor.ItemType ||
                 _borderColorEntity.TintAndShade != otherColor.TintAndShade ||
                 _borderColorEntity.Color.ToArgb() != otherColor.Color.ToArgb()))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Includes the colour only when BorderColorEntity is set.
                int hashCode = (int) _borderLineStyle.LineStyle;
                hashCode = (hashCode*397) ^ (int) _borderLineStyle.LineWeight;
                if (_borderColorEntity == null)
                    return hashCode;
                hashCode = (hashCode*397) ^ (int) _borderColorEntity.ItemType;
                hashCode = (hashCode*397) ^ (int) _borderColorEntity.TintAndShade;
                // The four channels are the ones ToArgb packs, so colours Equals treats as the
                // same also hash the same.
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.A);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.B);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.G);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.R);
                return hashCode;
            }
        }

    }
}
