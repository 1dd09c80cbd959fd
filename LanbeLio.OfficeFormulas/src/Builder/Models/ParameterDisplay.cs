/*
 * A serializable link between one parameter and the control display context that describes its
 * control, tagged with a ParameterDisplayId. The parameter view models read
 * ControlDisplayContextId to fetch control settings such as default values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models
{
    [Serializable]
    [DataContract]
    public class ParameterDisplay
    {
        public ParameterDisplay()
        {
        }

        public ParameterDisplay(ParameterDisplayId id, int parameterId, int controlDisplayContextId)
        {
            Id = id;
            ParameterId = parameterId;
            ControlDisplayContextId = controlDisplayContextId;
        }
        
        [DataMember(Order = 1)]
        public ParameterDisplayId Id { get; set; }

        [DataMember(Order = 2)]
        public int ParameterId { get; set; }

        [DataMember(Order = 3)]
        public int ControlDisplayContextId { get; set; }
    }
}
