/*
 * A Prism event that carries an IFormula. Subscribe is redeclared virtual, so subclasses can
 * override it, and it forwards to the base.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace LanbeLio.OfficeFormulas.Builder.Events
{
	public class EditFormulaEvent : CompositePresentationEvent<IFormula>
	{
		public new virtual SubscriptionToken Subscribe(Action<IFormula> action)
		{
			return base.Subscribe(action);
		}
	}
}
