using System;

namespace FENDALIO.Interfaces
{
    //This enumerator needs to match the enumerator OfficeTools.Environment, defined in the
    //Deploy.Settings project.
    public enum OfficeToolsEnvironment
    {
        /// <summary>
        /// Members must stay in the same order as that enum, because values may be mapped by
        /// number.
        /// </summary>
        Debug,
        DebugOptimized,
        QA,
        Development,
        MIDevelopment,
        Staging,
        MIStaging,
        Production,
        MIProduction,
        Release,
        Beta,
        BetaProduction,
        Intent,
        IntentProduction,
        RCProduction,
        InsiderChannel,
        InsiderProduction,
        InsiderStaging,
        ALL,
        India,
        Scotland,
        United_Kingdom
    }
}
