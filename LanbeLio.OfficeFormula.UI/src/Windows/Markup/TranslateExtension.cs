/*
 * Supplies XAML values by calling LocalString.Get with the stored key each time ProvideValue runs;
 * nothing is cached here, so the result is whatever that lookup returns at the time.
 */
using System;
using System.Windows.Markup;
using FENDALIO.Localization;

namespace LanbeLio.OfficeFormula.UI.Windows.Markup
{
    public class TranslateExtension : MarkupExtension
    {
        private string _key;
        public TranslateExtension(string key)
        {
            _key = key;
        }

        [ConstructorArgument("key")]
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return LocalString.Get(_key);
        }
    }
}
