namespace FENDALIO.Linking
{
	using System;

	using FENDALIO.Interfaces;
	using FENDALIO.Linking.Interfaces;
	using FENDALIO.Linking.Validators;
	using FENDALIO.Notification;
	using FENDALIO.UsageTracking;

	/// <summary>
	/// Represents a link destination that has no supported type.
	/// </summary>
	public class UnsupportedLinkDestination : BaseLinkDestination
	{

		/// <summary>
		/// Calls base constructor.
		/// </summary>        
		public UnsupportedLinkDestination(LinkInfo li) { this.LinkInfo = li; }

		/// <summary>
		/// Returns "-2"
		/// </summary>
		public override DestinationType DestinationType => DestinationType.Unsupported;

		/// <summary>
		/// Returns a validator that reports an unsupported link type.
		/// </summary>
		public override SourceValidator SourceValidator
		{
			get
			{
				if (_sourceValidator == null)
				{
					// Created lazily and cached; it always reports UnsupportedLinkType.
					_sourceValidator =
						new InvalidLinkValidator(this.LinkInfo, Validators.ValidationResult.UnsupportedLinkType);
				}

				return _sourceValidator;
			}
		}

		/// <summary>
		/// Returns "Unsupported Link".
		/// </summary>
		public override string DisplayName => "Unsupported Link";

		/// <summary>
		/// Returns "Unsupported" type
		/// </summary>
		public override string DisplayLocation => "Unsupported";

		/// <summary>
		/// Returns 0.
		/// </summary>
		public override int ThumbnailIndex => 0;

		/// <summary>
		/// Returns "Unsupported Image".
		/// </summary>
		public override string ThumbnailImage => "Unsupported Image";

		/// <summary>
		/// Returns Unsupported.
		/// </summary>
		public override DocumentType DocumentType => DocumentType.Unsupported;

		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void Insert(bool withlink, float offset)
		{
			// All three mutating operations always throw NotImplementedException.
			throw new NotImplementedException("This represents an unsupported link type.  It can't be pasted.");
		}


		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void Update()
		{
			throw new NotImplementedException("This represents an unsupported link type.  It can't be updated.");
		}

		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void UpdateLinkInfo()
		{
			throw new NotImplementedException("This represents an unsupported link type.  Its link info can't be updated.");
		}

		public override void UpgradeLinkInfo()
		{
            // do nothing here since this can't be programmatically upgraded anway
        }

		/// <summary>
		/// Tells the user that the link type is unsupported.
		/// </summary>
		public override void Unlink()
		{
			// Unlink, GoToSource and GoToDestination only show the same unsupported-type message.
			OfficeMessageBox.Instance.Show(MITEZA.Localization.ResourceStrings.General_Validation_UnsupportedType);
		}

		public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
		{
			OfficeMessageBox.Instance.Show(MITEZA.Localization.ResourceStrings.General_Validation_UnsupportedType);
		}

		/// <summary>
		/// Tells the user that the link type is unsupported.
		/// </summary>
		public override void GoToDestination()
		{
			OfficeMessageBox.Instance.Show(MITEZA.Localization.ResourceStrings.General_Validation_UnsupportedType);
		}

		/// <summary>
		/// Returns a new, cloned instance of this object.
		/// </summary>
		/// <returns></returns>
		public override ILinkDestination Clone() { return new UnsupportedLinkDestination(this.LinkInfo.Clone()); }
	}
}
