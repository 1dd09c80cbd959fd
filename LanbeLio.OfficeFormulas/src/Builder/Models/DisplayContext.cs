/*
 * A serializable data contract that pairs an integer Id with the list of parameters view displays
 * it groups. It is the value type that DisplayContextProvider stores and looks up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using LanbeLio.OfficeFormulas.Metrics;

namespace LanbeLio.OfficeFormulas.Builder.Models
{
    [Serializable]
    [DataContract]
    public class DisplayContext : IDisplayContext
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public List<ParametersViewDisplay> ParametersViews { get; set; }
    }
}
