/*
 * A serializable description of one parameters view: its title, view type, section, and the
 * ParameterDisplay entries it shows. The constructor with arguments leaves ParameterDisplays null,
 * so that list has to be assigned separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LanbeLio.OfficeFormulas.Builder.Models
{
    [Serializable]
    [DataContract]
    public class ParametersViewDisplay
    {
        public ParametersViewDisplay()
        {
        }

        public ParametersViewDisplay(string title, ParametersViewType viewType, ParametersSectionId section)
        {
            Title = title;
            ViewType = viewType;
            Section = section;
        }

        [DataMember(Order = 1)]
        public string Title { get; set; }

        [DataMember(Order = 2)]
        public ParametersViewType ViewType { get; set; }

        [DataMember(Order = 3)]
        public ParametersSectionId Section { get; set; }

        [DataMember(Order = 4)]
        public List<ParameterDisplay> ParameterDisplays { get; set; }
    }
}
