using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using FENDALIO.Logging;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// This class migrates the legacy quick ket style to MI 39 styles
    /// </summary>
    public class LegacyQuickKeyStyleImport
    {
        XmlNodeList stylesXml;
        /// <summary>
        /// These prefixes must match the namespace prefixes in the serialized legacy XML, because
        /// XmlElement indexers match on the qualified name.
        /// </summary>
        private readonly string IS_SET = "d3p1:IsSet";
        private readonly string VALUE = "d3p1:Value";
        private readonly string BORDER_COLOR_STRING = "d3p1:ColorString";
        private readonly string COLOR_STRING = "d4p1:ColorString";
        private List<FormatCycleStep> styles = new List<FormatCycleStep>();
        private List<LegacyKeyBindingUiModel> _failedStylesUi = new List<LegacyKeyBindingUiModel>();

        public List<LegacyKeyBindingUiModel> FailedStylesUi { get { return _failedStylesUi; } }

        public LegacyQuickKeyStyleImport(XmlNodeList stylesXml)
        {
            if (stylesXml != null)
            {
                this.stylesXml = stylesXml;
                QuickKeyBindingDeserialize();
                QuickKeyBindingImport();
            }
        }
        /// <summary>
        /// Deserilize all melmefen styles in the styles xml and create styles formatChangeList of MI37.
        /// </summary>
        private void QuickKeyBindingDeserialize()
        {
            string stylesName = null;
            string styleID = null;
            foreach (XmlElement styleNode in stylesXml)
            {
                try
                {
                    // The name is assigned before any step that can fail, so the failed entry
                    // shows the name. If the Name lookup itself throws, the name from the previous
                    // style is used instead.
                    stylesName = styleNode["Name"].InnerText;
                    styleID = styleNode["Id"].InnerText;
                    var formatChanges = GetAllChangedProperties(styleNode);

                    ConvertStylesValuesFromMelmefenToMI(formatChanges);
                    // A style with no set properties is reported as failed and not created.
                    if (formatChanges.Any())
                    {
                        var formatChangesList = new FormatChangesList()
                        {
                            FormatChanges = formatChanges
                        };
                        // The name is made unique before the style is added, so an existing style
                        // with the same name is not overwritten.
                        stylesName = StylesManager.Instance.GetUniqueStyleName(stylesName);
                        styles.Add(new FormatCycleStep(styleID, stylesName, formatChangesList, true, true));
                    }
                    else
                    {
                        _failedStylesUi.Add(new LegacyKeyBindingUiModel(stylesName, MigrationType.QCLStyle));
                    }
                }
                catch (Exception ex)
                {
                    _failedStylesUi.Add(new LegacyKeyBindingUiModel(stylesName, MigrationType.QCLStyle));
                    Logger.Default.Error("Failed to import Style" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Converts melmefen property names to mi37 proprty names when they are different.
        /// </summary>
        /// <param name="formatChanges">format change list containg melmefen property and values</param>
        private void ConvertStylesValuesFromMelmefenToMI(List<FormatChange> formatChanges)
        {

            foreach (var formatValue in formatChanges)
            {
                // This maps property values, not names. Values that are not in the map are kept as
                // they are.
                if (LegacyConstants.LegacyQuickKeyPropertyValueMap.TryGetValue(formatValue.Value,
                    out string miFormatValue))
                    formatValue.Value = miFormatValue;
            }
        }

        /// <summary>
        /// Gets non border and border modification in the style node.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Format changes list for rigen of <see cref="FormatChange"/> class</returns>
        private List<FormatChange> GetAllChangedProperties(XmlElement legacyStyle)
        {

            var formatChaneListstyle = GetNonBorderStyleProperty(legacyStyle);
            var formatChangeListBorder = GetAllBorderProperties(legacyStyle);
            // Non-border properties come first and border properties are appended after them.
            formatChaneListstyle.AddRange(formatChangeListBorder);
            return formatChaneListstyle;
        }

        /// <summary>
        /// Gets all the modified non border properties for the style node. 
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Non Border Format changes list</returns>
        private List<FormatChange> GetNonBorderStyleProperty(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();
            string propertyName, propertyValue;
            foreach (XmlElement childStyleNode in legacyStyle.ChildNodes)
            {
                // A malformed child is logged and skipped, so the rest of the style still imports.
                try
                {
                    // Elements without text carry no setting and are skipped.
                    if (!string.IsNullOrEmpty(childStyleNode.InnerText))
                    {
                        propertyName = childStyleNode.LocalName;
                        if (!propertyName.Contains("Border"))
                        {
                            bool isSet = Convert.ToBoolean(childStyleNode[IS_SET].InnerText);
                            propertyValue = childStyleNode[VALUE].InnerText;
                            // A property counts only when IsSet is true and its value is not
                            // xlGuess.
                            if (isSet)
                                if (propertyValue != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelYesNoGuess.xlGuess.ToString())
                                {
                                    // The name is translated before the Color check, so a renamed
                                    // property is tested under its new name.
                                    propertyName = GetMelmefenToMiPropertyName(propertyName, formatChanges);
                                    if (propertyName.Contains("Color"))
                                        propertyValue = childStyleNode[VALUE][COLOR_STRING].InnerText;
                                    formatChanges.Add(new FormatChange(propertyName, propertyValue));
                                }

                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Default.Error("Unable to Deserialize Non Border Elements" + ex.Message);
                }

            }
            return formatChanges;
        }

        /// <summary>
        /// Manages few MI 39 proprety names different from melmefen roperty values
        /// </summary>
        /// <param name="propertyName">melmefen propety name</param>
        /// <param name="formatChanges">melmefen format changes list</param>
        /// <returns>Mi property name</returns>
        private string GetMelmefenToMiPropertyName(string propertyName , List<FormatChange> formatChanges)
        {
            switch (propertyName)
            {
                case "Font":
                    return "FontName";
                case "TextDirection":
                    return "ReadingOrder";
                case "Italics":
                    // Italics combined with an earlier Bold that is not xlNo become a single
                    // BoldItalic property, and the Bold entry is removed. This works only if Bold
                    // came before Italics in the XML.
                    return GetFontStyle(formatChanges);
                default:
                    return propertyName;
            }
        }
        /// <summary>
        /// Manages bold italic encoding diff from melmefen to MI. checks for remove all bold property and set font style 
        /// </summary>
        /// <param name="formatChanges">melmefen format changes list</param>
        /// <returns>Mi or melmefen font style</returns>
        private string GetFontStyle(List<FormatChange> formatChanges)
        {
            if (formatChanges.RemoveAll(s => s.Property == "Bold" && s.Value != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelYesNoGuess.xlNo.ToString()) > 0)
            {
                return "BoldItalic";
            }
            else
            {
                return "Italic";
            }
        }
        /// <summary>
        /// Gets all border modification in the style node including bottom, left, top and right.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Border Format changes list.</returns>
        private List<FormatChange> GetAllBorderProperties(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();
            // If one side throws, the sides after it are skipped and only the sides already added
            // are kept.
            try
            {
                formatChanges.AddRange(GetBorderPropertyBottom(legacyStyle));
                formatChanges.AddRange(GetBorderPropertyLeft(legacyStyle));
                formatChanges.AddRange(GetBorderPropertyRight(legacyStyle));
                formatChanges.AddRange(GetBorderPropertyTop(legacyStyle));
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Unable to Deserialize Border Elements" + ex.Message);
            }
            return formatChanges;
        }

        /// <summary>
        /// Get border properties for bottom line of border.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Format Changes List containing border properties for bottom.</returns>
        private List<FormatChange> GetBorderPropertyBottom(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();
            // Each side adds its color, line style and weight only when its IsSet flag is true.
            if (Convert.ToBoolean(legacyStyle["IsBottomBorderSet"].InnerText))
            {
                formatChanges.Add(new FormatChange("BorderBottomColor", legacyStyle["BorderColorBottom"][BORDER_COLOR_STRING].InnerText));
                formatChanges.Add(new FormatChange("BorderBottomLineStyle", legacyStyle["BorderStyleBottom"].InnerText));
                formatChanges.Add(new FormatChange("BorderBottomWeight", legacyStyle["BorderWeightBottom"].InnerText));
            }
            return formatChanges;
        }

        /// <summary>
        /// Get border properties for Left line of border.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Format Changes List containing border properties for Left.</returns>
        private List<FormatChange> GetBorderPropertyLeft(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();
            if (Convert.ToBoolean(legacyStyle["IsLeftBorderSet"].InnerText))
            {
                formatChanges.Add(new FormatChange("BorderLeftColor", legacyStyle["BorderColorLeft"][BORDER_COLOR_STRING].InnerText));
                formatChanges.Add(new FormatChange("BorderLeftLineStyle", legacyStyle["BorderStyleLeft"].InnerText));
                formatChanges.Add(new FormatChange("BorderLeftWeight", legacyStyle["BorderWeightLeft"].InnerText));
            }
            return formatChanges;
        }

        /// <summary>
        /// Get border properties for top line of border.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Format Changes List containing border properties for top.</returns>
        private List<FormatChange> GetBorderPropertyTop(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();
            if (Convert.ToBoolean(legacyStyle["IsTopBorderSet"].InnerText))
            {
                formatChanges.Add(new FormatChange("BorderTopColor", legacyStyle["BorderColorTop"][BORDER_COLOR_STRING].InnerText));
                formatChanges.Add(new FormatChange("BorderTopLineStyle", legacyStyle["BorderStyleTop"].InnerText));
                formatChanges.Add(new FormatChange("BorderTopWeight", legacyStyle["BorderWeightTop"].InnerText));
            }
            return formatChanges;
        }

        /// <summary>
        /// Get border properties for right line of border.
        /// </summary>
        /// <param name="legacyStyle">Styles node to be migrated.</param>
        /// <returns>Format Changes List containing border properties for right.</returns>
        private List<FormatChange> GetBorderPropertyRight(XmlElement legacyStyle)
        {
            var formatChanges = new List<FormatChange>();

            if (Convert.ToBoolean(legacyStyle["IsRightBorderSet"].InnerText))
            {
                formatChanges.Add(new FormatChange("BorderRightColor", legacyStyle["BorderColorRight"][BORDER_COLOR_STRING].InnerText));
                formatChanges.Add(new FormatChange("BorderRightLineStyle", legacyStyle["BorderStyleRight"].InnerText));
                formatChanges.Add(new FormatChange("BorderRightWeight", legacyStyle["BorderWeightRight"].InnerText));
            }

            return formatChanges;
        }

        /// <summary>
        /// Sets Text format or custom cycle format for all styles from styles List
        /// </summary>
        private void QuickKeyBindingImport()
        {
            foreach (var style in styles)
            {
                // Styles are saved only after all of them have been parsed.
                StylesManager.Instance.SetCustomStyle(style);
            }
        }
    }
}
