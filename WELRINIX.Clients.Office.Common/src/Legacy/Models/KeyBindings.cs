using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// An immutable type used to describe a default keybinding for a function.
    /// </summary>
    public class KeyBinding
    {
        KeyPrefix _prefix;
        string _key;
        string _functionName;
        string _title;
        string _description;
        Type _optionsControl;
        bool _disabled;
        OfficeFunctionalityItem _itemId;

        /// <summary>
        /// Returns a string that describes the binding, for use in communicating with the Office host object.  Useful
        /// for creating custom translations of the binding anywhere it needs to be represented to an end-user programmatically, such as tables of contents.
        /// </summary>
        public string KeyCode
        {
            get
            {
                // SendKeys notation, where ^ is Ctrl, % is Alt and + is Shift; for example
                // CtrlShft with key "C" gives "^+C".
                return KeyCodeFromPrefix(_prefix) + _key;
            }
        }

        /// <summary>
        /// Maps an unshifted key, as stored, to the character Shift produces, so that displayed
        /// bindings show "!" rather than "1".
        /// </summary>
        private static readonly Dictionary<string, string> _shiftDisplayMap = new Dictionary<string, string>
        {
            { "`", "~" },
            { "1", "!" },
            { "2", "@" },
            { "3", "#" },
            { "4", "$" },
            { "5", "%" },
            { "6", "^" },
            { "7", "&" },
            { "8", "*" },
            { "9", "(" },
            { "0", ")" },
            { "-", "_" },
            { "=", "+" },
            { "{[}", "{" },
            { "{]}", "}" },
            { "\\", "|" },
            { "'", "\"" },
            { ";", ":" },
            { ",", "<" },
            { ".", ">" },
            { "/", "?" }
        };

        /// <summary>
        /// Returns the binding as a friendly string.
        /// </summary>
        public string KeyString
        {
            get
            {
                string key = _key;
                // Only prefixes that include Shift translate the key; for example CtrlShft with
                // "1" shows "CTRL + SHIFT + !".
                if (PrefixContainsShift(_prefix))
                {
                    if (_shiftDisplayMap.ContainsKey(_key))
                    {
                        key = _shiftDisplayMap[_key];
                    }
                }
                // A prefix with no case in KeyStringFromPrefix yields an empty string, so the
                // result then starts with " + ".
                return KeyStringFromPrefix(_prefix) + " + " + key;
            }
        }

        public string KeyPrefixString
        {
            get
            {
                return KeyStringFromPrefix(_prefix);
            }
        }

        private bool PrefixContainsShift(KeyPrefix prefix)
        {
            // Keep this list in step with the Shift cases in both prefix switches below.
            return (prefix == KeyPrefix.CtrlShft ||
                    prefix == KeyPrefix.CtrlAltShft ||
                    prefix == KeyPrefix.AltShft);
        }

        private string KeyStringFromPrefix(KeyPrefix prefix)
        {
            string result = string.Empty;
            // Prefixes not listed here produce an empty string rather than an error.
            switch (prefix)
            {
                case KeyPrefix.CtrlAlt:
                    result = "CTRL + ALT";
                    break;
                case KeyPrefix.CtrlShft:
                    result = "CTRL + SHIFT";
                    break;
                case KeyPrefix.CtrlAltShft:
                    result = "CTRL + ALT + SHIFT";
                    break;
                case KeyPrefix.Ctrl:
                    result = "CTRL";
                    break;
                case KeyPrefix.AltShft:
                    result = "ALT + SHIFT";
                    break;
            }
            return result;
        }

        private string SanitizeTheKey(string key)
        {
            // Null and empty keys pass through untouched, so Key may end up null.
            if (string.IsNullOrEmpty(key))
            {
                return key;
            }
            key = key.Trim();
            // Keeps only the text inside the first brace pair; for example " {F5} " becomes "F5",
            // and "{ENTER" with no closing brace becomes "ENTER".
            int indexOfOpen = key.IndexOf("{");
            if (indexOfOpen >= 0)
            {
                int indexOfClosed = key.IndexOf("}", indexOfOpen);
                // Any "}" found here lies after the "{", so its index is always positive.
                if (indexOfClosed > 0)
                {
                    key = key.Substring(indexOfOpen + 1, indexOfClosed - indexOfOpen - 1);
                }
                else
                {
                    key = key.Substring(indexOfOpen + 1);
                }
            }
            return key;
        }

        private string KeyCodeFromPrefix(KeyPrefix prefix)
        {
            string result = string.Empty;
            // These codes must match KeyStringFromPrefix case for case; otherwise KeyCode and
            // KeyString describe different keys.
            switch (prefix)
            {
                case KeyPrefix.CtrlAlt:
                    result = "^%";
                    break;
                case KeyPrefix.CtrlShft:
                    result = "^+";
                    break;
                case KeyPrefix.CtrlAltShft:
                    result = "^%+";
                    break;
                case KeyPrefix.Ctrl:
                    result = "^";
                    break;
                case KeyPrefix.AltShft:
                    result = "%+";
                    break;
            }
            return result;
        }

        /// <summary>
        /// If true, then this command cannot be called using this key binding from within the MS Office application.
        /// </summary>
        public bool Disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }
        /// <summary>
        /// Gets the keyboard key for this binding, as defined by MSDN documentation for SendKeys.Send.
        /// </summary>
        public string Key
        {
            get { return _key; }
            // Every assigned key is trimmed and stripped of braces, so the stored key can differ
            // from the XML text.
            set { _key = SanitizeTheKey(value); }
        }

        /// <summary>
        /// Gets the key prefix for this binding.
        /// </summary>
        public KeyPrefix Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        /// <summary>
        /// Gets the name of the key.  This name corresponds to a name understood by the Office host object, and should
        /// not be changed.
        /// </summary>
        public string FunctionName
        {
            get { return _functionName; }
            set { _functionName = value; }
        }

        /// <summary>
        /// Gets the suggested display title for the key binding.  This title should be presented to users wherever they can
        /// see a list of keybindings and their functions, including when customizing the key binding.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string TitleAndPrefix
        {
            get
            {
                // For example, "Copy (CTRL + SHIFT + C)".
                return _title + " (" + KeyString + ")";
            }
        }

        /// <summary>
        /// Gets the suggested descriptive test for what the key binding does.  This is useful to display in the UI, but
        /// essentially unnecessary if the Title is descriptive enough.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets the OfficeFunctionalityItem that restricts this key binding, or null if there is no restriction.
        /// </summary>
        [XmlIgnore]
        public OfficeFunctionalityItem ItemId
        {
            get { return _itemId; }
            // Set only by KeyBindings.Initialize and not serialized, so a freshly read binding has
            // the default item until then.
            internal set { _itemId = value; }
        }

        /// <summary>
        /// Gets the actual System.Type object containing the the options control used in the UI to the extent that the keybinding contains options.
        /// </summary>
        [XmlIgnore]
        public Type OptionsControl
        {
            get { return _optionsControl; }
            set { _optionsControl = value; }
        }

        /// <summary>
        /// Gets the name of the System.Type object containing the the options control used in the UI to the extent that the keybinding contains options.
        /// </summary>
        [XmlElement("OptionsControl")]
        public string OptionsControlString
        {
            get 
            {
                if (_optionsControl == null)
                {
                    // The literal "null" stands in for a missing type so that the value
                    // round-trips through XML.
                    return "null";
                }
                return _optionsControl.ToString(); 
            }
            set 
            {
                if (value == "null")
                {
                    _optionsControl = null;
                }
                else
                {
                    // A name that neither Type.GetType nor any loaded assembly can resolve
                    // silently becomes no options control.
                    _optionsControl = Type.GetType(value) ?? AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(value)).FirstOrDefault(t => t != null); 
                }
            }
        }
    }

    /// <summary>
    /// An immutable IXmlSerializable class that has a set of default keybindings and all other keybinding
    /// meta-settings for PRESCenter.
    /// </summary>
    [XmlRoot("Bindings")]
    public class KeyBindings : IXmlSerializable
    {
        /// <summary>
        /// The functionName constant to use/match on to determine which key binding corresponds to copy with link functionality
        /// </summary>
        public const string CIQKEYS_CopyWithLink = "CIQKEYS_CopyWithLink";

        /// <summary>
        /// The functionName constant to use/match on to determine which key binding corresponds to Fit To PowerPoint Shape functionality
        /// </summary>
        public const string CIQKEYS_FitToPPTShape = "CIQKEYS_FitToPPTShape";

        private bool _keyBindingsHavePermissions = false;
        
        private KeyBinding[] _keyList;
        /// <summary>
        /// The set of keybindings defined for PRESCenter, regardless of whether the current user has access to them.
        /// </summary>
        public KeyBinding[] KeyList
        {
            get 
            { 
                // Returns null until Initialize has run, so callers cannot use bindings that have
                // no permission items yet.
                if (!_keyBindingsHavePermissions)
                {
                    return null;
                }
                return _keyList; }
            set { _keyList = value; }
        }

        /// <summary>
        /// True to disable F1 from launching the help window in Word and Excel.
        /// </summary>
        public bool DisableF1 { get; set; }

        /// <summary>
        /// True to disable insert from launching the add-in manager window in all offices.
        /// </summary>
        public bool DisableInsert { get; set; }

        /// <summary>
        /// Creates a default set of key bindings, and initializes any metadata the bindings will require.
        /// </summary>
        public KeyBindings()
        {
            // An empty array rather than null, so Initialize and WriteXml can loop over it before
            // anything is loaded.
            _keyList = new KeyBinding[0];
        }

        /// <summary>
        /// Loads the permissions information and injects it into the key bindings, which must be done before
        /// the keybindings can actually be used.
        /// </summary>
        public void Initialize()
        {
            // Dictionary.Add throws on a duplicate key, so Initialize must be called only once per
            // instance.
            _permissions.Add(CIQKEYS_CopyWithLink, OfficeFunctionalityItem.QuickLinksShortcutKeys);
            _permissions.Add(CIQKEYS_FitToPPTShape, OfficeFunctionalityItem.QuickLinksShortcutKeys);
            foreach (KeyBinding kb in _keyList)
            {
                OfficeFunctionalityItem foundItem;
                // Functions missing from the map fall back to the general ShortcutKeys permission
                // item.
                if (_permissions.TryGetValue(kb.FunctionName, out foundItem))
                {
                    kb.ItemId = foundItem;
                }
                else
                {
                    kb.ItemId = OfficeFunctionalityItem.ShortcutKeys;
                }
            }
            _keyBindingsHavePermissions = true;
        }

        /// <summary>
        /// Gets the schema for serialization purposes.  No schema is returned; this is required to implement
        /// the interface but serialization is manually instruction.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Desrializes key bindings from an Xml stream.
        /// </summary>
        /// <param name="reader">The reader positioned at the start of the Bindings element in the stream.</param>
        public void ReadXml(XmlReader reader)
        {
            // The expected layout is Bindings > KeyList (KeyBinding elements) > DisableF1 >
            // DisableInsert, which is the order WriteXml uses.
            reader.ReadStartElement("Bindings");
            reader.ReadStartElement("KeyList");
            XmlSerializer serializer = new XmlSerializer(typeof(KeyBinding));
            KeyBinding kb = (KeyBinding)serializer.Deserialize(reader);
            List<KeyBinding> keyBindingList = new List<KeyBinding>();
            // Bindings are read one after another until deserialization yields null.
            while (kb != null)
            {
                keyBindingList.Add(kb);
                kb = (KeyBinding)serializer.Deserialize(reader);
            }
            _keyList = keyBindingList.ToArray();
            // Consumes the KeyList end tag without checking its name.
            reader.Read(); // end element for KeyList
            //F1
            reader.ReadStartElement("DisableF1");
            bool f1;
            // If the text does not parse, TryParse leaves false, so a bad value disables nothing.
            bool.TryParse(reader.Value, out f1);
            DisableF1 = f1;
            // Steps past the text node to the end tag that ReadEndElement expects.
            reader.Read();
            reader.ReadEndElement();
            reader.ReadStartElement("DisableInsert");
            bool insert;
            bool.TryParse(reader.Value, out insert);
            DisableInsert = insert;
            // These reads move past the DisableInsert text, its end tag and the closing Bindings
            // tag purely by position, so any extra node breaks the read.
            reader.Read();

            reader.Read();
            reader.Read();
        }

        /// <summary>
        /// Serializes the key bindings to an Xml stream
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The surrounding Bindings element comes from XmlRoot and the caller's serializer, so
            // only its contents are written here.
            XmlSerializer serializer = new XmlSerializer(typeof(KeyBinding));
            writer.WriteStartElement("KeyList");
            foreach (KeyBinding kb in _keyList)
            {
                serializer.Serialize(writer, kb);
            }
            writer.WriteEndElement();//end keylist
            // bool.ToString writes "True" or "False", which bool.TryParse in ReadXml accepts.
            writer.WriteElementString("DisableF1", DisableF1.ToString());
            writer.WriteElementString("DisableInsert", DisableInsert.ToString());
        }


        /// <summary>
        /// Filled only by Initialize; it maps a function name to the permission item that restricts
        /// that function.
        /// </summary>
        private Dictionary<string, OfficeFunctionalityItem> _permissions = new Dictionary<string, OfficeFunctionalityItem>();
    }
}
