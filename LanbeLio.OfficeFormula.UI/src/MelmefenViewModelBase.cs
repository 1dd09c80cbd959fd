/*
 * Prism NotificationObject base for view models that also carries a settable usage-tracking token.
 */
using Microsoft.Practices.Prism.ViewModel;
using FENDALIO.UsageTracking;

namespace LanbeLio.OfficeFormula.UI
{
	public class MelmefenViewModelBase: NotificationObject
	{
		protected internal UsageTrackingToken UsageTrackingToken
		{
			get; set;
		}
	}
}
