/*
 * QuickKey adds display data to a QuickKeyBinding: a caption, a category with its caption,
 * descriptions and a favorite flag. It also holds a KeyCombination object that is kept in step
 * with the inherited KeyMask string. Setting KeyCombination writes its mask back to KeyMask, and a
 * null combination writes EmptyKeyMask. The copying constructor copies the binding fields and then
 * rebuilds the combination from the copied mask.
 */
using FENDALIO.Utilities;
using FENDALIO.Interfaces;
using FENDALIO.Localization;
using FENDALIO.Notification;
using FENDALIO.OfficeAutomation;
using FENDALIO.PlatformInvoke;
using FENDALIO.Settings;
using Newtonsoft.Json;
using System.Runtime.Versioning;
using System.Windows.Forms;
using MITEZA.Settings;
using Newtonsoft.Json.Converters;
using QuickKeySettings = MITEZA.Settings.QuickKeySettings;

namespace MITEZA.OfficeToolsManagerApi
{
    public class QuickKey : QuickKeyBinding
    {
        private QuickKeySettings.KeyCombination _keyCombination;

        public QuickKey()
        {
        }

        public QuickKey(QuickKeyBinding binding)
        {
            KeyMask = binding.KeyMask;
            CommandName = binding.CommandName;
            CommandId = binding.CommandId;
            Enabled = binding.Enabled;
            MinVersion = binding.MinVersion;
            // Assigning through the property setter also rewrites KeyMask with the new
            // combination's own KeyMask, so the two values agree from construction on.
            KeyCombination = new QuickKeySettings.KeyCombination(KeyMask);
        }

        public string Caption { get; set; }
        public QuickKeySettings.KeyCombination KeyCombination
        {
            get { return _keyCombination; }
            set
            {
                _keyCombination = value;
                // KeyMask is never left pointing at an old combination: clearing the combination
                // to null resets the mask to the empty mask instead of keeping the previous
                // string.
                KeyMask = _keyCombination == null ? QuickKeySettings.KeyCombination.EmptyKeyMask : _keyCombination.KeyMask;
            }
        }
        public QuickKeyCategoryIds Category { get; set; }
        public string CategoryCaption { get; set; }
        public bool IsFavorite { get; set; }
        /// <summary>
        /// Category is treated as a bit set; IsNative and IsProtected are true only when every bit
        /// of the Native or Protected flag is present in Category.
        /// </summary>
        public bool IsNative { get { return ((int)Category & (int)QuickKeyCategoryIds.Native) == (int)QuickKeyCategoryIds.Native; } }
        public bool IsProtected { get { return ((int)Category & (int)QuickKeyCategoryIds.Protected) == (int)QuickKeyCategoryIds.Protected; } }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public bool HasSettings { get; set; }
    }
}
