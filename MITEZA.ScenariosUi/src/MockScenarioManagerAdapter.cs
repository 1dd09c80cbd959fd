/*
 * Implements IScenarioAdapter with fixed data, and ManageScenarioViewModel's parameterless
 * constructor creates it. Only GetAllScenariosWPF returns data. SelectionChanged accepts and drops
 * handlers, and every other member throws NotImplementedException when called. A view model built
 * on this adapter can therefore list its scenario, but apply, delete, name checks and Dispose
 * throw.
 */
using System;
using FENDALIO.Interfaces;
using MITEZA.ScenariosUi;

namespace MITEZA.ScenariosUi
{
    internal class MockScenarioManagerAdapter : IScenarioAdapter
    {
        /// <summary>
        /// Add and remove ignore the handler, so no subscriber is ever stored and the event is
        /// never raised.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add {}
            remove {}
        }

        public bool ApplyScenario(string guid)
        {
            // Throws, so ManageScenarioViewModel.ApplyScenario ends in an exception rather than
            // returning false.
            throw new NotImplementedException();
        }

        public bool CanAddScenario()
        {
            throw new NotImplementedException();
        }

        public bool CheckExcelReadyState()
        {
            throw new NotImplementedException();
        }

        public void ClosingScenarioManager()
        {
            throw new NotImplementedException();
        }

        public string CreateScenario(string scenarioDataJson)
        {
            throw new NotImplementedException();
        }

        public string CreateScenarioForWpf(string scenarioDataJson)
        {
            throw new NotImplementedException();
        }

        public void DeleteScenario(string guid)
        {
            // Throws, so a confirmed delete stops before the scenario is removed from the bound
            // list or disposed.
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            throw new NotImplementedException();
        }

        public bool DoesScenarioNameExist(string name)
        {
            throw new NotImplementedException();
        }

        public bool DoesScenarioNameExistWpf(string name, string scenarioId)
        {
            throw new NotImplementedException();
        }

        public string FormatStringBasedOffCellsNumberFormat(string address, string value)
        {
            throw new NotImplementedException();
        }

        public string GenerateNewGuid()
        {
            throw new NotImplementedException();
        }

        public string GetAllScenariosWPF()
        {
            // One JSON object. Its "scenarios" array holds a single scenario. Through the
            // JsonProperty names, "scenarios" fills ScenarioList.Scenarios, and "id",
            // "scenarioName" and "scenarioInputsList" fill that Scenario's Id, Name and Inputs.
            // The same scenario id also keys the "scenarioDataList" object. "scenarioDataList",
            // "isModified", "scenarioInputs", "version", "worksheetID" and "worksheetName" have no
            // matching property in ScenarioList, Scenario or ScenarioInput.
            return "{\"scenarioDataList\":{\"50ab1b02 - 0b26 - 46a9 - 971e-4a351faf81f3\":" +
                "{\"id\":\"50ab1b02 - 0b26 - 46a9 - 971e-4a351faf81f3\",\"scenarioName\":\"Test Scenario\"," +
                "\"description\":\"This is a description\",\"scenarioInputs\":{\"4698239f - 1ec0 - 4f91 - " +
                "8e49 - 63984018ebce\":{\"id\":\"4698239f - 1ec0 - 4f91 - 8e49 - 63984018ebce\"" +
                ",\"address\":\"[Tickers]A1\",\"name\":\"MYSYMBOL\",\"value\":\"MSFT\",\"worksheetID\":\"6b2cce87" +
                " - 2c8b - 4e77 - 827c - 020a3294d26f\",\"worksheetName\":\"Tickers\"}},\"scenarioInputsList\":" +
                "[{\"id\":\"4698239f - 1ec0 - 4f91 - 8e49 - 63984018ebce\",\"address\":\"[Tickers]A1\"," +
                "\"name\":\"MYSYMBOL\",\"value\":\"MSFT\",\"worksheetID\":\"6b2cce87 - 2c8b - 4e77 - 827c - 020a3294d26f\"" +
                ",\"worksheetName\":\"Tickers\"}],\"version\":\"1.0\"}},\"scenarios\":[{\"id\":\"50ab1b02 - 0b26 - 46a9 - " +
                "971e-4a351faf81f3\",\"scenarioName\":\"Test Scenario\",\"description\":\"This is a description\",\"scenarioInputs\":" +
                "{\"4698239f - 1ec0 - 4f91 - 8e49 - 63984018ebce\":{\"id\":\"4698239f - 1ec0 - 4f91 - 8e49 - 63984018ebce\"," +
                "\"address\":\"[Tickers]A1\",\"name\":\"MYSYMBOL\",\"value\":\"MSFT\",\"worksheetID\":\"6b2cce87 - 2c8b - 4e77 - 827c - " +
                "020a3294d26f\",\"worksheetName\":\"Tickers\"}},\"scenarioInputsList\":[{\"id\":\"4698239f - 1ec0 - 4f91 - 8e49 - 63984018ebce\"" +
                ",\"address\":\"[Tickers]A1\",\"name\":\"MYSYMBOL\",\"value\":\"MSFT\",\"worksheetID\":\"6b2cce87 - 2c8b - 4e77 - 827c - 020a3294d26f\"" +
                ",\"worksheetName\":\"Tickers\"}],\"version\":\"1.0\"}],\"isModified\":false}";
            
        }

        public string GetWorkbookName()
        {
            throw new NotImplementedException();
        }

        public bool HasScenarios()
        {
            // ScenarioManagerViewModel calls HasScenarios first when choosing its starting page,
            // so building it on this adapter throws.
            throw new NotImplementedException();
        }

        public void SelectAddress(string address)
        {
            throw new NotImplementedException();
        }

        public void SelectNamedRange(string namedRange)
        {
            throw new NotImplementedException();
        }

        public void UpdateScenarioForWpf(string scenarioDataJson)
        {
            throw new NotImplementedException();
        }

        public string ValidateAddress(string address)
        {
            throw new NotImplementedException();
        }
    }
}
