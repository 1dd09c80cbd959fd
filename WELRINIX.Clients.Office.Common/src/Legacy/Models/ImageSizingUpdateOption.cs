/*
 * Image sizing choices with fixed values 0 to 2, each carrying display text in its Description
 * attribute.
 */
using System.ComponentModel;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum ImageSizingUpdateOption
    {
        [Description("From Aspect Ratio")]
        MaintainAspectRatio = 0,
        [Description("From Source")]
        FromSource = 1,
        [Description("From Destination")]
        FromDestination = 2,
    }
}
