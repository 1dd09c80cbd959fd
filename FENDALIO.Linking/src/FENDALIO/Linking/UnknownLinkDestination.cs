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
	public class UnknownLinkDestination : BaseLinkDestination
	{
		/// <summary>
		/// Calls base constructor.
		/// </summary>
		public UnknownLinkDestination(LinkInfo li) { this.LinkInfo = li; }

		/// <summary>
		/// Returns "-1"
		/// </summary>
		public override DestinationType DestinationType => DestinationType.Unknown;

		/// <summary>
		/// Returns a validator that reports an unknown link type.
		/// </summary>
		public override SourceValidator SourceValidator
		{
			get
			{
				if (_sourceValidator == null)
				{
					// Created lazily and cached in _sourceValidator, so every call gets the same
					// instance.
					_sourceValidator =
						new InvalidLinkValidator(this.LinkInfo, Validators.ValidationResult.UnknownLinkType);
				}

				return _sourceValidator;
			}
		}

		/// <summary>
		/// Returns "Unknown Link".
		/// </summary>
		public override string DisplayName => "Unknown Link";

		/// <summary>
		/// Returns 0.
		/// </summary>
		public override int ThumbnailIndex => 0;

		/// <summary>
		/// Returns "Unknown Image".
		/// </summary>
		public override string ThumbnailImage => "Unknown Image";

		/// <summary>
		/// Returns Unknown type
		/// </summary>
		public override string DisplayLocation => "Unknown";

		/// <summary>
		/// Returns Unsupported.
		/// </summary>
		public override DocumentType DocumentType => DocumentType.Unsupported;

		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void Insert(bool withlink, float offset)
		{
			// Unknown links can never be pasted, updated or re-read; callers such as UpdateInvoker
			// check the type first.
			throw new NotImplementedException("This represents an unknown link type.  It can't be pasted.");
		}


		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void Update()
		{
			throw new NotImplementedException("This represents an unknown link type.  It can't be updated.");
		}

		/// <summary>
		/// Throws an exception.
		/// </summary>
		public override void UpdateLinkInfo()
		{
			throw new NotImplementedException("This represents an unknown link type.  Its link info can't be updated.");
		}

		public override void UpgradeLinkInfo()
		{
            // do nothing here since this can't be programmatically upgraded anway
        }

		/// <summary>
		/// Tells the user that unsupported links cannot be unlinked.
		/// </summary>
		public override void Unlink()
		{
			// Unlink and GoToSource only show a message and never change the document.
			OfficeMessageBox.Instance.Show(MITEZA.Localization.ResourceStrings.General_Unlink_CannotUnlinkUnsupportedLinks);
		}

		public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
		{
			OfficeMessageBox.Instance.Show(MITEZA.Localization.ResourceStrings.General_Validation_UnknownLinkType);
		}

		/// <summary>
		/// No-op since link might be in a document that is not currently open.
		/// </summary>
		public override void GoToDestination()
		{ }

		/// <summary>
		/// Returns a new, cloned instance of this object.
		/// </summary>
		/// <returns></returns>
		public override ILinkDestination Clone() { return new UnknownLinkDestination(this.LinkInfo.Clone()); }
	}
}
