/*
 * PowerPoint version of the quick-key manager, created lazily as a single instance. It supplies
 * the PowerPoint storage keys and the default-bindings resource. Its restricted-command set also
 * includes the Empower command ids while IsEmpowerEnabled is false. The base class uses these
 * members to load, enable and save bindings.
 */
using System.Collections.Generic;
using FENDALIO.Interfaces;

namespace MITEZA.Settings.QuickKeySettings
{
	public class PowerPointQuickKeyManager : QuickKeyManager
	{
		public static PowerPointQuickKeyManager _instance;

		private PowerPointQuickKeyManager()
		{
			// Starts disabled, so the first RestrictedQuickKeys read restricts the Empower
			// commands unless the flag is set before then.
			IsEmpowerEnabled = false;
		}

		public static PowerPointQuickKeyManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new PowerPointQuickKeyManager();

				return _instance;
			}
		}

		public override HashSet<int> RestrictedQuickKeys
		{
			get
			{
				if (_restrictedQuickKeys == null)
				{
					// The base getter fills and returns the same _restrictedQuickKeys field, so
					// the union below extends the cached set in place. The flag is read only while
					// the cache is built, so a later change takes effect only after
					// InvalidateBindings clears the cache.
					_restrictedQuickKeys = base.RestrictedQuickKeys;
					if (!IsEmpowerEnabled)
						_restrictedQuickKeys.UnionWith(EmpowerSpecificQuickKeys);
				}
				return _restrictedQuickKeys;
			}
		}

		public bool IsEmpowerEnabled { get; set; }

		protected override string DefaultBindingStorageIdentifier
		{
			get { return @"Resources.DefaultPowerPointKeyBindings.json"; }
		}

		protected override string KeyBindingStorageIdentifier
		{
			get { return "powerPointKeyBindings"; }

		}

		protected override string FavoriteKeysStorageIdentifier
		{
			get { return "powerPointKeyFavorites"; }
		}

		protected override HashSet<int> UnprotectedNativeCommandIds
		{
			get
			{
				return UnprotectedNativePowerPointQuickKeys.CommandIds;
			}
		}

		protected override HashSet<int> ChartingSpecificQuickKeys
		{
			get
			{
				// Command ids disabled for users without a valid charting profile. A new set is
				// built on every read, so the base getter can add to it without affecting other
				// callers.
				return new HashSet<int>()
					{ 
						117,
						119,
						118,
						162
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

		private HashSet<int> EmpowerSpecificQuickKeys
		{
			get
			{
				return new HashSet<int>() 
				{
					PowerPointCommandIds.EmpowerAgenda, 
					PowerPointCommandIds.EmpowerChart, 
					PowerPointCommandIds.EmpowerDesignCheck, 
					PowerPointCommandIds.EmpowerFavorites,
					PowerPointCommandIds.EmpowerNewPresentation,
					PowerPointCommandIds.EmpowerOpenCustomizing,
					PowerPointCommandIds.EmpowerPresentation,
					PowerPointCommandIds.EmpowerSetFillColor,
					PowerPointCommandIds.EmpowerSetFont,
					PowerPointCommandIds.EmpowerSetFontColor,
					PowerPointCommandIds.EmpowerSetFontSize,
					PowerPointCommandIds.EmpowerSetLineColor,
					PowerPointCommandIds.EmpowerSlides, 
					PowerPointCommandIds.EmpowerIcons, 
					PowerPointCommandIds.EmpowerImages, 
					PowerPointCommandIds.EmpowerTable, 
					PowerPointCommandIds.EmpowerTextElements,
                };
			}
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
