/*
 * Describes one UI control's state and the label, image, tip and command strings it shows. It is a
 * dual COM interface, so late-bound script and early-bound callers can both read and set it. Name
 * and the two IsApiCommand flags are read-only; every other member is settable.
 */
namespace WELRINIX.Clients.Office.Common.Models.Controls {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("D1A1C5EB-2BFA-411D-9D5C-9A661D50D46C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IControlModel {
        bool Enabled { get; set; }
        bool Visible { get; set; }
        string LabelName { get; set; }
        string ImageName { get; set; }
        string ScreentipName { get; set; }
        string SupertipName { get; set; }
        bool Pressed { get; set; }
        string Command { get; set; }
        string DescriptionName { get; set; }
        string ApiCommandEnable { get; set; }
        string ApiCommandVisible { get; set; }
        bool IsApiCommandEnableSet { get; }
        bool IsApiCommandVisibleSet { get; }
        string Name { get;  }
    }
}
