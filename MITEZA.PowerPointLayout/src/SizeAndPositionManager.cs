/*
 * Saves, updates, removes and applies named size-and-position records for shapes. The records are
 * kept in CoreSettings as a JSON dictionary keyed by Id. Each method reparses that string, changes
 * the dictionary and serializes it back, so the class holds no state of its own. Sizes and
 * positions are in inches, read from and written to the selected shapes. Slide dimensions come
 * from the active presentation's page setup.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Interfaces;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using MITEZA.Localization;

namespace MITEZA.PowerPointLayout
{
    public class SizeAndPositionManager
    {

        public SizeAndPositionInfo GetSizeAndPositionOfSelection(ApplicationWrapper application)
        {
            // With no selection the result has only the slide dimensions set, and Id stays null
            // until SaveNewShapeToSettings assigns one.
            SizeAndPositionInfo shapeInfo = new SizeAndPositionInfo();
            //If we have a shape selection
            using (ShapeRangeWrapper shapeRangeWrapper = application.GetActiveShapes())
            {
                if (shapeRangeWrapper != null && shapeRangeWrapper.Count > 0)
                {
                    // Only the last shape of the selection is recorded.
                    int index = shapeRangeWrapper.Count - 1;

                    using (ShapeWrapper shape = shapeRangeWrapper[index])
                    {
                        shapeInfo.Name = "";
                        shapeInfo.Height = shape.HeightInInches;
                        shapeInfo.Width = shape.WidthInInches;
                        shapeInfo.VerticalPosition = shape.TopInInches;
                        shapeInfo.HorizontalPosition = shape.LeftInInches;
                        shapeInfo.SlideAspectRatio = GetSlideAspectRatio(application);
                        shapeInfo.Id = GenerateId();
                    }
                }
            }

            CaptureSlideDimensions(application, shapeInfo);

            return shapeInfo;
        }

        /// <summary>
        /// Any exception while saving, including Dictionary.Add on an Id already stored, is
        /// swallowed and shown as a failure toast instead.
        /// </summary>
        public void SaveNewSizeAndPosition(SizeAndPositionInfo shapeInfo)
        {
            try
            {
                SaveNewShapeToSettings(shapeInfo);
                DisplaySaveToast(true);
            }
            catch(Exception)
            {
                DisplaySaveToast(false);
            }
        }

        public void UpdateSizeAndPosition(SizeAndPositionInfo shapeInfo)
        {
            Dictionary<string, SizeAndPositionInfo> size_settings = GetSavedShapesFromSettings();

            // Indexer assignment inserts the record when its Id is not stored yet and replaces it
            // otherwise.
            size_settings[shapeInfo.Id] = shapeInfo;
            CoreSettings.Instance.SizeAndPositionConfigurationSettings = JsonUtilities.ToJson(size_settings, true, false);
        }

        public void RemoveSizeAndPosition(SizeAndPositionInfo shapeInfo)
        {
            Dictionary<string, SizeAndPositionInfo> size_settings = GetSavedShapesFromSettings();

            // Removing an Id that is not stored leaves the dictionary unchanged but still rewrites
            // the settings.
            size_settings.Remove(shapeInfo.Id);
            CoreSettings.Instance.SizeAndPositionConfigurationSettings = JsonUtilities.ToJson(size_settings, true, false);
        }

        public void ApplySizeAndPositionToSelectedShape(ApplicationWrapper application, string Guid, ApplySizeAndPositionSettings settings)
        {
            Dictionary<string, SizeAndPositionInfo> size_settings = GetSavedShapesFromSettings();

            if (size_settings != null && size_settings.Count > 0)
            {
                // Guid must be a stored key; otherwise the indexer throws KeyNotFoundException
                // before any shape is touched.
                SizeAndPositionInfo shapeInfo = size_settings[Guid];

                using (ShapeRangeWrapper shapeRangeWrapper = application.GetActiveShapes())
                {
                    if (shapeRangeWrapper != null && shapeRangeWrapper.Count > 0)
                    {
                        foreach (ShapeWrapper shape in shapeRangeWrapper)
                        {
                            // Autofit is switched off first, so the height set below is not
                            // recalculated to fit the text.
                            if (shape.HasTextFrame)
                            {
                                SetAutofitTextProperty(shape, false);
                            }
                            // The result is ignored: a failing shape may be left partly changed,
                            // and the loop moves on to the next one.
                            TryApplySizeAndPositionToShape(settings, shapeInfo, shape);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True selects shape-to-fit-text and false turns autosizing off; only false is passed
        /// here.
        /// </summary>
        private void SetAutofitTextProperty(ShapeWrapper shape, bool value)
        {
            using (TextFrameWrapper textFrameWrapper = shape.TextFrame)
            {
                textFrameWrapper.AutoSize = (value == true ? EnumsWrapper.PPTAutoSize.ppAutoSizeShapeToFitText :
                                                             EnumsWrapper.PPTAutoSize.ppAutoSizeNone);
            }
        }

        private bool TryApplySizeAndPositionToShape(ApplySizeAndPositionSettings settings, SizeAndPositionInfo storedShape, ShapeWrapper shape)
        {
            bool successfullyApplied = true;
            try {                
                // Size and Position are independent, so for example Size alone keeps each shape's
                // current location. An exception stops the remaining assignments for this shape,
                // so its height may change without its width.
                if (settings.Size)
                {
                    shape.HeightInInches = storedShape.Height;
                    shape.WidthInInches = storedShape.Width;
                }
                if (settings.Position)
                {
                    shape.TopInInches = storedShape.VerticalPosition;
                    shape.LeftInInches = storedShape.HorizontalPosition;
                }
            }
            catch (Exception)
            {
                successfullyApplied = false;
            }

            return(successfullyApplied);
        }

        private Dictionary<string, SizeAndPositionInfo> GetSavedShapesFromSettings()
        {
            return JsonUtilities.ParseJson<Dictionary<string, SizeAndPositionInfo>>(CoreSettings.Instance.SizeAndPositionConfigurationSettings);
        }

        private string GenerateId()
        {
            string id = Guid.NewGuid().ToString();

            Dictionary<string, SizeAndPositionInfo> size_settings = GetSavedShapesFromSettings();

            // New GUIDs are drawn until one is not already a key, so a fresh record cannot
            // overwrite a stored one.
            while(size_settings.ContainsKey(id))
            {
                id = Guid.NewGuid().ToString();
            }

            return(id);
        }

        private void SaveNewShapeToSettings(SizeAndPositionInfo newShape)
        {
            Dictionary<string, SizeAndPositionInfo> size_settings = GetSavedShapesFromSettings();

            // An Id already present, such as one set by GetSizeAndPositionOfSelection, is kept.
            if (newShape.Id == null)
            {
                newShape.Id = GenerateId();
            }

            size_settings.Add(newShape.Id, newShape);

            string new_settings = JsonUtilities.ToJson(size_settings, true, false);

            CoreSettings.Instance.SizeAndPositionConfigurationSettings = new_settings;
        }

        private void DisplaySaveToast(bool saveSuccessful)
        {
            // Defaults to the failure message and error type; only a successful save switches
            // both.
            string saveToastMessage = ResourceStrings.PresentationTools_SizeAndPosition_SaveFailed;
            ToastNotificationType notificationType = ToastNotificationType.Error;

            if (saveSuccessful)
            {
                saveToastMessage = ResourceStrings.PresentationTools_SizeAndPosition_SaveSuccessful;
                notificationType = ToastNotificationType.Information;
            }

            ToastNotificationManager.Instance.Show(saveToastMessage, notificationType);
        }

        private float GetSlideAspectRatio(ApplicationWrapper application)
        {
            float aspectRatio;

            using (PresentationWrapper presentation = application.ActivePresentation)
            {
                using (PageSetupWrapper pageSetup = presentation.PageSetup)
                {
                    float width = pageSetup.SlideWidth;
                    float height = pageSetup.SlideHeight;

                    // Width over height in points; for example 960 by 540 gives about 1.778.
                    aspectRatio = width / height;
                }
            }

            return(aspectRatio);
        }

        public void CaptureSlideDimensions(ApplicationWrapper application, SizeAndPositionInfo shapeInfo)
        {
            using (PresentationWrapper presentation = application.ActivePresentation)
            {
                using (PageSetupWrapper pageSetup = presentation.PageSetup)
                {
                    // Dividing by 72 turns points into inches to match the shape values; a
                    // 960-point-wide slide gives 13.333 inches.
                    shapeInfo.SlideWidth = pageSetup.SlideWidth/72;
                    shapeInfo.SlideHeight = pageSetup.SlideHeight/72;
                }
            }
        }

        public bool HasDuplicateName(SizeAndPositionInfo shapeToCheck)
        {
            bool isDuplicate = false;
            Dictionary<string, SizeAndPositionInfo> sizeSettings = GetSavedShapesFromSettings();

            if(sizeSettings != null)
            {

                foreach (string key in sizeSettings.Keys)
                {
                    SizeAndPositionInfo shape = sizeSettings[key];
                    // Names match case-insensitively, and the record with the same Id is excluded
                    // so a record never clashes with itself; "Logo" and "logo" under different Ids
                    // count as duplicates.
                    if ((string.Equals(shape.Name, shapeToCheck.Name, StringComparison.InvariantCultureIgnoreCase)) &&
                        (shape.Id != shapeToCheck.Id))
                    {
                        isDuplicate = true;
                        break;
                    }
                }
            }

            return isDuplicate;
        }
    }
}
