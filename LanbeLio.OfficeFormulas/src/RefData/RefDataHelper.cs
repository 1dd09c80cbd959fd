/*
 * Builds the map from each RefDataType to the object that supplies it and passes it to
 * RefDataManager.Initialize in a single call, so each provider class listed here is constructed
 * once per call.
 */
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.RefData.FormulaBuilder;

namespace LanbeLio.OfficeFormulas.RefData
{
    public static class RefDataHelper
    {
        public static void InitializeRefDataManager()
        {
            // A collection initializer calls Dictionary.Add for each entry, so listing a
            // RefDataType twice throws ArgumentException before Initialize runs. The keys should
            // match the RefDataType each provider reports itself, as they do for the menu, period
            // constant, metric, function signature and control display context providers.
            LanbeLio.Client.RefDataManager.Initialize(new Dictionary<LanbeLio.Client.RefDataType, LanbeLio.Client.IRefData>()
            {
                {LanbeLio.Client.RefDataType.FormulaXml, new FormulaXMLRefData()},
                {LanbeLio.Client.RefDataType.MenuXml, new MenuXMLRefData()},
                {LanbeLio.Client.RefDataType.PeriodConstants, new PeriodConstantsRefData()},
                {LanbeLio.Client.RefDataType.IQNames, new IQNamesXMLRefData()},
                {LanbeLio.Client.RefDataType.OfficeItemPermissions, new LanbeLio.Client.Permissions.FunctionalityPermissionRefData()},

                {LanbeLio.Client.RefDataType.TabsBlob, new TabRefData()},
                {LanbeLio.Client.RefDataType.MetricProvider, new MetricProviderRefData()},
                {LanbeLio.Client.RefDataType.FunctionSigProvider, new FunctionSignatureProviderRefData()},
				{LanbeLio.Client.RefDataType.MetricTreeProvider, new MetricTreeProviderRefData()},
                {LanbeLio.Client.RefDataType.DisplayContextProvider, new DisplayContextProviderRefData()},
                {LanbeLio.Client.RefDataType.ControlDisplayContextProvider, new ControlDisplayContextProviderRefData()},

            });
        }
    }
}
