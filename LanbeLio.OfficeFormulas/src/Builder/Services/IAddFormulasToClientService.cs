/*
 * Contract for adding a list of formulas to the client using the given output options, returning a
 * success flag.
 */
using LanbeLio.OfficeFormulas.Builder.ViewModels;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Builder.Services
{
	public interface IAddFormulasToClientService
	{
		bool Add(IList<IFormula> formulasToAdd, IOutputOptionsViewModel outputOptionsViewModel);
	}
}
