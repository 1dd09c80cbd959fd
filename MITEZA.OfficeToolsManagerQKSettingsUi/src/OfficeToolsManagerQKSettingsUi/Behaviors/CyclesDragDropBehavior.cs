/*
 * Adjusts the shared highlight drag-and-drop behavior for cycle step rows by changing only the
 * default values of three inherited dependency properties for this type.
 */
using MITEZA.OfficeUi.Behaviors;
using MITEZA.OfficeToolsManagerQKSettingsUi.Excel.Shared.ViewModels;
using System.Windows;

namespace MITEZA.OfficeToolsManagerQKSettingsUi.Behaviors
{
    public class CyclesDragDropBehavior : HighlightDragDropBehavior<CycleSettingStepViewModel>
    {
        /// <summary>
        /// The static constructor runs once for the type, so every instance starts with dragging
        /// enabled and target highlighting off.
        /// </summary>
        static CyclesDragDropBehavior()
        {
            DisableDragProperty.OverrideMetadata(typeof(CyclesDragDropBehavior), new PropertyMetadata(false));
            IsHighlightTargetProperty.OverrideMetadata(typeof(CyclesDragDropBehavior), new PropertyMetadata(false));
            HighlightBrushProperty.OverrideMetadata(typeof(CyclesDragDropBehavior),
                new PropertyMetadata(DefaultHighlightBrush));
        }
    }
}
