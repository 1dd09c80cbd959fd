/*
 * Word version of the quick-key manager, created lazily as a shared instance. It supplies the Word
 * storage keys, the default-bindings resource and the charting command ids. Its deleted,
 * version-specific and MELMEFEN-specific sets are empty, and it leaves RestrictedQuickKeys to the
 * base class, so only charting ids can be restricted.
 */
using System.Collections.Generic;
using FENDALIO.Interfaces;

namespace MITEZA.Settings.QuickKeySettings
{
	public class WordQuickKeyManager : QuickKeyManager
	{
		public static WordQuickKeyManager _instance;

		public static WordQuickKeyManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new WordQuickKeyManager();
				}
				return _instance;
			}
		}

		protected override string DefaultBindingStorageIdentifier
		{
			get { return @"Resources.DefaultWordKeyBindings.json"; }

		}

		protected override string KeyBindingStorageIdentifier
		{
			get { return "wordKeyBindings"; }

		}

		protected override string FavoriteKeysStorageIdentifier
		{
			get { return "wordKeyFavorites"; }
		}

		protected override HashSet<int> UnprotectedNativeCommandIds
		{
			get
			{
				return UnprotectedNativeWordQuickKeys.CommandIds;
			}
		}

		protected override HashSet<int> ChartingSpecificQuickKeys
		{
			get
			{
				// Command ids disabled for users without a valid charting profile. A new set is
				// built on each read, so the base getter can add to it freely.
				return new HashSet<int>()
					{ 
						17, 
						19, 
						18, 
						199 
					};
			}
		}

		protected override HashSet<int> DeletedQuickKeys
		{
			get { return new HashSet<int>(); }
		}

		protected override HashSet<int> VersionSpecificKeys
		{
			get { return new HashSet<int>(); }
		}

		protected override HashSet<int> MELMEFENSpecificQuickKeys
		{
			get
			{
				return new HashSet<int>();
			}
		}
	}
}
