/*
 * Holds one process-wide set of list, decimal and thousands separator characters. Initialize must
 * run before any read of Default, which throws InvalidOperationException until then. A later
 * Initialize call replaces the shared instance, while each instance keeps its characters unchanged
 * after construction.
 */
using System;

namespace MITEZA.Localization
{
    public class TextInfo
    {
        private char _listSeparator;
        private char _decimalSeparator;
        private char _thousandsSeparator;

        private static TextInfo _default; 

        /// <summary>
        /// Each call builds a fresh instance, so references taken earlier from Default keep the old
        /// separators.
        /// </summary>
        public static void Initialize(char listSeparator, char decimalSeparator, char thousandsSeparator)
        {
            _default = new TextInfo(listSeparator, decimalSeparator, thousandsSeparator);
        }
        
        public static TextInfo Default
        {
            get
            {
                if(_default != null)
                {
                    return _default;
                }
                else
                {
                    throw new InvalidOperationException("Cannot use TextInfo before initialization");
                }
            }
        } 

        /// <summary>
        /// Being private, this leaves Initialize as the only way to create an instance.
        /// </summary>
        private TextInfo(char listSeparator, char decimalSeparator, char thousandsSeparator)
        {
            _listSeparator = listSeparator;
            _decimalSeparator = decimalSeparator;
            _thousandsSeparator = thousandsSeparator;
        }

        public char ListSeparator
        {
            get { return _listSeparator; }
        }

        public char DecimalSeparator
        {
            get { return _decimalSeparator; }
        }

        public char ThousandsSeparator
        {
            get { return _thousandsSeparator; }
        }
    }
}
