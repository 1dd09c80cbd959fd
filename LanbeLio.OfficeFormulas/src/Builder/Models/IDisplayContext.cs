/*
 * Contract for a display context: an integer id plus a list of parameter view displays.
 */
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Builder.Models {
	public interface IDisplayContext {
		int Id {
			get;
			set;
		}

		List<ParametersViewDisplay> ParametersViews {
			get;
			set;
		}

	}
}
