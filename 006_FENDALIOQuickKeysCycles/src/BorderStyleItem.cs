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
        private BorderLineStyle _borderLineStyle;
        private ColorEntity _borderColorEntity;


        public BorderStyleItem()
        {
            _borderLineStyle = new BorderLineStyle();
        }
        public BorderLineStyle BorderLineStyle
        {
            get { return _borderLineStyle; }
            set
            {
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
            // Throws if BorderColorEntity was never set.
            return string.Format("border: {0}, {1}, {2}", ColorTranslator.ToHtml(BorderColorEntity.Color), BorderStyle, BorderWeight);
        }

        /// <summary>
        /// Shallow copy: the clone shares the same BorderLineStyle and ColorEntity instances, so
        /// setting BorderStyle or BorderWeight on either item changes both.
        /// </summary>
        public object Clone()
        {
            BorderStyleItem styleItem = new BorderStyleItem
                {BorderLineStyle = this.BorderLineStyle,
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
            if (obj == null || GetType() != obj.GetType())
                return false;
            if (!(obj is BorderStyleItem otherStyle))
                return false;

            // Compares only line style and weight; colour is not part of equality, although
            // GetHashCode includes it.
            if (_borderLineStyle.LineStyle != otherStyle.BorderStyle || _borderLineStyle.LineWeight != otherStyle.BorderWeight)
                return false;
            if (_borderLineStyle.LineStyle != otherStyle.BorderStyle || _borderLineStyle.LineWeight != otherStyle.BorderWeight)
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Reads the colour, so this throws while BorderColorEntity is null.
                int hashCode = (int) _borderLineStyle.LineStyle;
                hashCode = (hashCode*397) ^ (int) _borderLineStyle.LineWeight;
                hashCode = (hashCode*397) ^ (int) _borderColorEntity.ItemType;
                hashCode = (hashCode*397) ^ (int) _borderColorEntity.TintAndShade;
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.A);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.B);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.G);
                hashCode = (hashCode*397) ^ (_borderColorEntity.Color.R);
                return hashCode;
            }
        }

    }
}
