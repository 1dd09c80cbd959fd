/*
 * Holds every control display context by integer id and resolves a display in two steps: first the
 * context, then the control inside it. The result is cast to the display type the caller asks for.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	[Serializable]
	[DataContract]
	public class ControlDisplayContextProvider
	{
		[DataMember(Order = 1)]
		public Dictionary<int, ControlDisplayContext> Items { get; set; }

		/// <summary>
		/// Reads the context id from the parameter display and delegates to the id overload.
		/// </summary>
		public T GetControlDisplay<T>(ParameterDisplay parametersDisplay, ControlDisplayId cid) where T : BaseDisplay
		{
			return GetControlDisplay<T>(parametersDisplay.ControlDisplayContextId, cid);
		}

		public T GetControlDisplay<T>(int controlDisplayContextId, ControlDisplayId cid) where T : BaseDisplay
		{
			ControlDisplayContext cdc;
			// A missing context or a missing control raises ArgumentOutOfRangeException naming the
			// id, rather than returning null. A display of another subtype fails the cast with
			// InvalidCastException.
			if (Items.TryGetValue(controlDisplayContextId, out cdc))
			{
				BaseDisplay db;
				if (cdc.Items.TryGetValue(cid, out db))
				{
					return (T)db;
				}

				throw new ArgumentOutOfRangeException(
					typeof(T).FullName +
					" with Id = \"" + cid + "\" not found in the ControlDisplayContext with Id = \"" + cdc.Id + "\"");
			}

			throw new ArgumentOutOfRangeException(
				"ControlDisplayContext with Id = \"" + controlDisplayContextId + "\" not found in the ControlDisplayContextProvider");
		}
	}
}
