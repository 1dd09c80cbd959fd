/*
 * Switches one link to a named scenario, or clears its scenario, then records telemetry. The
 * telemetry covers how long that took and how many named ranges the source workbook has.
 */
using FENDALIO.Linking.Api;
using FENDALIO.Linking.Interfaces;
using FENDALIO.UsageTracking;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace MITEZA.Linking
{
    /// <summary>
    /// A specialized Automation Action for Change Source operations
    /// </summary>
    public class LimChangeScenarioAutomationAction : LimAutomationAction
    {
       
        protected string newScenario;

        public LimChangeScenarioAutomationAction(ILinkDestination LinkDestination, string NewScenario)
                    : base(LinkDestination, "LimChangeScenario")
        {
            newScenario = NewScenario;
        }

        protected override void AutomationTask()
        {
            Stopwatch timer = Stopwatch.StartNew();

            // "0" stands for no scenario. Any other string, including empty, is passed on as a
            // scenario to set.
            string NONE = "0"; 
            if(newScenario == NONE)
            {
                linkDestination.LinkInfo.ClearScenario();
            }
            else
            {
                // we automatically save the scenario. 
                // theres not going to be a user able to save manual overrides in the context of the excel workbook open in PPT
                linkDestination.LinkInfo.SetScenario(newScenario, null);
            }

            #region telemetry for scenario usage. 
            // The timer stops before the telemetry objects are built, so only the scenario change
            // itself is timed.
            timer.Stop();
            SourceFileNameRangesDto sourceFileNameRanges = new SourceFileNameRangesDto
            {
                DurationInMs = (int)timer.ElapsedMilliseconds,
                NameRangeCount = linkDestination.LinkInfo.WorkbookNameRangeCount
            };

            // One link is changed, so the details hold a single source file under the key
            // "SourceFile1".
            var LimChangeSourceScenarioSourceDetails = new SourceDetails
            {
                SourceFileCount = 1,
                SourceFiles = new Dictionary<string, IKibanaDto>
                    {
                        {"SourceFile1", sourceFileNameRanges}
                    }
            };


            // AdditionalMetrics.Add throws if either key is already present, so this task must add
            // them only once per token.
            _usageTrackingToken.AdditionalMetrics.Add("NumberOfUpdatedLinks", "1");
            _usageTrackingToken.AdditionalMetrics.Add("SourceDetails", JsonConvert.SerializeObject(LimChangeSourceScenarioSourceDetails, Formatting.Indented));
            #endregion

        }
    }
}
