/*
 * Declares scenario management for an Excel workbook: listing, creating, updating, applying and
 * deleting scenarios, addressed by id strings, plus address and name checks. It extends
 * IDisposable.
 */
using System;

namespace FENDALIO.Interfaces
{
	public interface IScenarioAdapter : IDisposable
	{
		event EventHandler SelectionChanged;

		bool CheckExcelReadyState();

		string GetAllScenariosWPF();

		void ClosingScenarioManager();

		void DeleteScenario(string guid);

		/// <summary>
		/// Apply reports success as a bool, while delete returns nothing.
		/// </summary>
		bool ApplyScenario(string guid);

		void UpdateScenarioForWpf(string scenarioDataJson);

		string CreateScenario(string scenarioDataJson);

		string CreateScenarioForWpf(string scenarioDataJson);

		string ValidateAddress(string address);

		void SelectAddress(string address);

		void SelectNamedRange(string namedRange);

		string GenerateNewGuid();

		bool DoesScenarioNameExist(string name);

		/// <summary>
		/// Also takes a scenarioId, which the plain variant lacks.
		/// </summary>
		bool DoesScenarioNameExistWpf(string name, string scenarioId);

		bool HasScenarios();

		bool CanAddScenario();

		string GetWorkbookName();

		string FormatStringBasedOffCellsNumberFormat(string address, string value);
	}
}
