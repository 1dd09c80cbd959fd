/*
 * Turns periodconstants.xml into a map from name to value. TryParse hands out an instance only
 * when every element child of the root has a name.
 */
using System.Collections.Generic;
using System.Xml;

namespace LanbeLio.Client.RefData
{
    /// <summary>
    /// The named period constants of the formula functions, read from periodconstants.xml: each
    /// element below the root gives a name and its value.
    /// </summary>
    public class PeriodConstants
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public IDictionary<string, string> Values
        {
            get { return _values; }
        }

        public static bool TryParse(XmlDocument doc, out PeriodConstants periodConstants)
        {
            periodConstants = null;
            // With no document or no root element the out value stays null.
            if (doc == null || doc.DocumentElement == null)
                return false;

            var result = new PeriodConstants();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                var element = node as XmlElement;
                // Comments, text and whitespace nodes between the elements are skipped.
                if (element == null)
                    continue;
                string name = element.GetAttribute("name");
                // A single nameless element fails the whole parse; no partial map is returned.
                if (string.IsNullOrEmpty(name))
                    return false;
                // A value attribute wins over the inner text: <c name="A">B</c> maps A to B. A
                // repeated name keeps its last value.
                result._values[name] = element.HasAttribute("value") ? element.GetAttribute("value") : element.InnerText;
            }
            periodConstants = result;
            return true;
        }
    }
}
