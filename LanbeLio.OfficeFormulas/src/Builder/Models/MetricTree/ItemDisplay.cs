/*
 * A serializable display name and description for a metric tree item, compared by value. Equals
 * requires the exact same runtime type and equal DisplayName and Description strings. GetHashCode
 * XORs the two strings' hashes and leaves out Description when it is null.
 */
using System;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormula.UI.Metrics.MetricTree;

namespace LanbeLio.OfficeFormulas.Builder.Models.MetricTree
{
    [Serializable]
    [DataContract]
    public class ItemDisplay : IItemDisplay
    {
		#region Public Member Properties
		#region Persistance Serialization
		[DataMember(Order = 1)]
		public string DisplayName { get; set; }

		[DataMember(Order = 2)]
		public string Description { get; set; }
		#endregion Persistance Serialization
		#endregion Public Member Properties

		#region Overrides
		#region Equals

		public override bool Equals(object obj) // Overriding Equals also mandates that we override GetHashCode
		{
			if (obj == this)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// The exact type check keeps a subclass instance from equaling a base instance, so the
			// cast below always succeeds.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			var itemDisplay = obj as ItemDisplay;
			if (itemDisplay.DisplayName != DisplayName)
			{
				return false;
			}
			if (itemDisplay.Description != Description)
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode() // Overriding GetHashCode is required because we override Equals
		{
			var hashCode = DisplayName.GetHashCode();

			if (Description != null)
			{
				hashCode ^= Description.GetHashCode();
			}

			return hashCode;
		}
		#endregion
		#endregion
	}
}
