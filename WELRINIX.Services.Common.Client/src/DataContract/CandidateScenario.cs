/*
 * Pairs a numeric scenario id with a jagged array of token candidates, serialized under camel-case
 * data-contract names.
 */
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract
{
    [DataContract]
    public class CandidateScenario
    {
        [DataMember(Name = "scenarioId")]
        public int ScenarioId { get; set; }
        [DataMember(Name = "tokenCandidateData")]
        public TokenCandidateData[][] TokenCandidateData { get; set; }
    }
}
