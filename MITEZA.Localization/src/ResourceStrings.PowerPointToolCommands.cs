using System;

namespace MITEZA.Localization
{
    public partial class ResourceStrings
    {
        /// <summary>
        ///   Looks up a localized string similar to Could not find predefined MITEZA Content Update file..
        /// </summary>
        public static string PowerPoint_Update_File_Not_Found_Default
        {
            // Each read performs a fresh lookup and caches nothing in this class, so a change to
            // the culture used for lookups takes effect on the next read.
            get
            {
                // ResourceManager.GetString returns null, not an exception, when the key exists in
                // neither the requested culture nor any fallback culture, so callers that show
                // this message should handle a null result.
                return ResourceManager.GetString("PowerPoint_Update_File_Not_Found_Default", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to The presentation is password protected. You may remove the password from the Office application..
        /// </summary>
        public static string PowerPoint_Validation_PasswordProtectedMessage
        {
            get
            {
                return ResourceManager.GetString("PowerPoint_Validation_PasswordProtectedMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Presentation is in use. Please try later..
        /// </summary>
        public static string PowerPoint_Validation_PresentationInUse
        {
            get
            {
                return ResourceManager.GetString("PowerPoint_Validation_PresentationInUse", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to PowerPoint is not responding. Please try again..
        /// </summary>
        public static string PowerPoint_Validation_UnresponsiveApp
        {
            get
            {
                return ResourceManager.GetString("PowerPoint_Validation_UnresponsiveApp", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Slide width should be 13 inches (33.84 cm) or 13.333 inches (34.48 cm)..
        /// </summary>
        public static string PowerPoint_Width_Error_2007
        {
            get
            {
                // The inch and centimetre figures are part of the translatable text; this getter
                // does no unit conversion, so translators must keep the numbers as they stand.
                return ResourceManager.GetString("PowerPoint_Width_Error_2007", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Please change the view to Slide View or Normal View and try again..
        /// </summary>
        public static string PowerPoint_With_InValidView
        {
            get
            {
                return ResourceManager.GetString("PowerPoint_With_InValidView", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to There are no slides in this presentation..
        /// </summary>
        public static string PowerPoint_WithNoSlides
        {
            get
            {
                return ResourceManager.GetString("PowerPoint_WithNoSlides", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Use Destination Theme (D).
        /// </summary>
        public static string PPT_Button_Label_DefaultPasteOption
        {
            get
            {
                // The letter in parentheses is part of the label text; translations must keep it
                // so the label still shows its access key.
                return ResourceManager.GetString("PPT_Button_Label_DefaultPasteOption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Paste as Chart (P).
        /// </summary>
        public static string PPT_Button_Label_PasteAsChartOption
        {
            get
            {
                return ResourceManager.GetString("PPT_Button_Label_PasteAsChartOption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Paste as Picture (J).
        /// </summary>
        public static string PPT_Button_Label_PasteAsPictureOption
        {
            get
            {
                return ResourceManager.GetString("PPT_Button_Label_PasteAsPictureOption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Paste as Table (T).
        /// </summary>
        public static string PPT_Button_Label_PasteAsTableOption
        {
            get
            {
                return ResourceManager.GetString("PPT_Button_Label_PasteAsTableOption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Paste as Text (X).
        /// </summary>
        public static string PPT_Button_Label_PasteAsTextOption
        {
            get
            {
                return ResourceManager.GetString("PPT_Button_Label_PasteAsTextOption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Files in the same folder location as presentation or its parent folder(s).
        /// </summary>
        public static string PPT_ChangeSource_Label_FilesInSameFolderAsPresentation
        {
            get
            {
                // The label is shown as returned; if the key is missing the label comes back null,
                // so the caller decides what, if anything, to display.
                return ResourceManager.GetString("PPT_ChangeSource_Label_FilesInSameFolderAsPresentation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deleting notes removes all formatted notes text from the note pane under each slide. Proceed with deletion?.
        /// </summary>
        public static string PPT_DeleteSlideNotes_ConfirmationDialogMessage
        {
            get
            {
                // The confirmation wording ends with a question, so the dialog showing it is
                // expected to offer a yes/no choice.
                return ResourceManager.GetString("PPT_DeleteSlideNotes_ConfirmationDialogMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Notes have been removed from your slides..
        /// </summary>
        public static string PPT_DeleteSlideNotes_SuccessMessage
        {
            get
            {
                return ResourceManager.GetString("PPT_DeleteSlideNotes_SuccessMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to By default all controls are disabled so reviewers cannot accidentally edit the presentation. If you edit anyway, other people are informed that someone has done so. You will still be able to make changes.
        /// 
        ///Do you want to proceed.?.
        /// </summary>
        public static string PPT_Marked_As_Final_WarningText
        {
            // The text holds a blank line before the closing question, so whatever displays it
            // must keep line breaks for the prompt to read as two paragraphs.
            get
            {
                // A missing key yields null here, which would leave the confirmation prompt empty;
                // callers should check for null before building the dialog.
                return ResourceManager.GetString("PPT_Marked_As_Final_WarningText", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copying and adding some notes will remove retained formatting and OLE objects. Continue?.
        /// </summary>
        public static string PPT_MoveSlideNotes_ConfirmationDialogMessage
        {
            get
            {
                // Like the other confirmation texts, this returns null when no entry exists in any
                // culture, which would leave the prompt without a message.
                return ResourceManager.GetString("PPT_MoveSlideNotes_ConfirmationDialogMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to No notes found on slide {0}. 
        ///.
        /// </summary>
        public static string PPT_MoveSlideNotes_NotesNotFoundMessage
        {
            // The text contains a {0} placeholder for the slide number and must go through
            // String.Format before display; a translation that removes or renumbers the
            // placeholder breaks that call.
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_NotesNotFoundMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to moving slide notes....
        /// </summary>
        public static string PPT_MoveSlideNotes_ProgressDialogCaption
        {
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_ProgressDialogCaption", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Inserting notes into Slide {0}....
        /// </summary>
        public static string PPT_MoveSlideNotes_ProgressDialogNotesCaption
        {
            // The returned text is a composite format template: callers pass it to String.Format
            // with the slide number as argument {0}, so every translation must keep the {0}
            // placeholder or formatting will throw or drop the number.
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_ProgressDialogNotesCaption", resourceCulture);
            }
        }
        /// <summary>
        /// The key passed to GetString must match the resource name in the .resx file character for
        /// character; renaming this property does not rename the key, and a mismatch makes the
        /// getter return null.
        /// </summary>
        public static string PPT_MoveSlideNotes_SlideTitle
        {
            // GetString falls back through parent cultures to the neutral resources when the
            // requested culture has no entry, so a missing translation shows the neutral text
            // rather than failing.
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_SlideTitle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Move slide notes to slide (M).
        /// </summary>
        public static string PPT_MoveSlideNotes_SlideTitleCont
        {
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_SlideTitleCont", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Notes have been copied to your slides..
        /// </summary>
        public static string PPT_MoveSlideNotes_SuccessMessage
        {
            get
            {
                return ResourceManager.GetString("PPT_MoveSlideNotes_SuccessMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Inserting notes onto slide {0}....
        /// </summary>
        public static string PPT_Notes_ProgressDialogMessage
        {
            // This is a format template with one placeholder, {0}, for the slide number; any
            // localized value must keep exactly that placeholder so String.Format still gets a
            // matching argument count.
            get
            {
                return ResourceManager.GetString("PPT_Notes_ProgressDialogMessage", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align bottom.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignBottom
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignBottom", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+3.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignBottomDesc
        {
            // Description texts end with the keyboard shortcut after a blank line; the shortcut is
            // display text only and changing it here does not rebind any key.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignBottomDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align center.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignCenter
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignCenter", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+2.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignCenterDesc
        {
            // The shortcut shown after the blank line is plain text; keep it in step with whatever
            // binds the key, because nothing here links the two.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignCenterDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align left.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignLeft
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignLeft", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+4.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignLeftDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignLeftDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align middle.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignMiddle
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignMiddle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+6.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignMiddleDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignMiddleDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align right.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignRight
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignRight", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+5.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignRightDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignRightDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Align top.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignTop
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignTop", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Aligns selected objects.
        ///
        ///Alt+1.
        /// </summary>
        public static string PPT_OfficeToolsManager_AlignTopDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_AlignTopDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy size or position.
        /// </summary>
        public static string PPT_OfficeToolsManager_CopySizeOrPosition
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_CopySizeOrPosition", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Change one or more objects to be the same size or position as one other object.
        ///
        ///Alt+Z.
        /// </summary>
        public static string PPT_OfficeToolsManager_CopySizeOrPositionDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_CopySizeOrPositionDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy size or position.
        /// </summary>
        public static string PPT_OfficeToolsManager_CopySizePosition_ShortDesc
        {
            get
            {
                // This value is looked up under its own key, separate from the full command name,
                // so the two can be translated differently even when the neutral text matches.
                return ResourceManager.GetString("PPT_OfficeToolsManager_CopySizePosition_ShortDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Custom Paste.
        /// </summary>
        public static string PPT_OfficeToolsManager_CustomPaste
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_CustomPaste", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Offers pasting as an image, table (or resizable table) or as an OLE native supported type such as Excel chart, PDF or Word.
        ///
        ///Ctrl+V.
        /// </summary>
        public static string PPT_OfficeToolsManager_CustomPasteDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_CustomPasteDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Decrease shape size.
        /// </summary>
        public static string PPT_OfficeToolsManager_DecreaseShapeSize
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DecreaseShapeSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resizes a selected object to be smaller in width and height.
        ///
        ///Ctrl+Left Arrow Key.
        /// </summary>
        public static string PPT_OfficeToolsManager_DecreaseShapeSizeDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DecreaseShapeSizeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deletes the note pane content.
        ///
        ///Shift+Alt+D.
        /// </summary>
        public static string PPT_OfficeToolsManager_DeleteAllSlideNotesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DeleteAllSlideNotesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Delete all slide notes.
        /// </summary>
        public static string PPT_OfficeToolsManager_DeleteAllSlidesNotes
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DeleteAllSlidesNotes", resourceCulture);
            }
        }
        /// <summary>
        /// The lookup key is the literal string below, not the property name; the two are kept
        /// identical by convention only, so a rename must change both.
        /// </summary>
        public static string PPT_OfficeToolsManager_Desc
        {
            // The text is looked up again on every access, so any culture switch is picked up
            // without restarting the add-in.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_Desc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute horizontally.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeHorizontally
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeHorizontally", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Adds a 0.25 inch/0.635 cm gap between each selected object either horizontally or vertically depending on which has more objects.
        ///
        ///Alt+7.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeHorizontallyDesc
        {
            // The 0.25 inch and 0.635 cm figures are the same gap in two units (0.25 × 2.54 =
            // 0.635); translations must keep both numbers consistent with each other.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeHorizontallyDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute horizontal edges.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdge
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdge", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Adds a 0 inch/0 cm gap between each selected object horizontally.
        ///
        ///Alt+8.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdgeDesc
        {
            // The description states a zero gap in both units; it is display text only and sets no
            // spacing value.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeHorizontallyEdgeToEdgeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute to slide horizontally.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeToSlideHorizontally
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeToSlideHorizontally", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distributes the selected objects equally horizontally across the selected slide range.
        ///
        ///Alt+9.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeToSlideHorizontallyDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeToSlideHorizontallyDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute to slide vertically.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeToSlideVertically
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeToSlideVertically", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distributes the selected objects equally vertically across the selected slide range.
        ///
        ///Alt+0.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeToSlideVerticallyDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeToSlideVerticallyDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute vertically.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeVertically
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeVertically", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Adds a 0.25 inch/0.635 cm gap between each selected object vertically.
        ///
        ///Alt+-.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeVerticallyDesc
        {
            // The gap quoted here (0.25 inch = 0.635 cm) is text only; a change to the spacing
            // used by the command must be mirrored in this resource by hand.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeVerticallyDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Distribute vertical edges.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdge
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdge", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Adds a 0 inch/0 cm gap between each selected object vertically.
        ///
        ///Alt+=.
        /// </summary>
        public static string PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdgeDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_DistributeVerticallyEdgeToEdgeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Agenda.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerAgenda
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerAgenda", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Creates several agendas automatically.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerAgendaDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerAgendaDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Chart.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerChart
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerChart", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects native chart editor (Word, Excel or Graph 2003 depending on native OS).
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerChartDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerChartDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Design Check.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerDesignCheck
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerDesignCheck", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to To manually check the presentation looking for non formatted items and fonts in the slide master.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerDesignCheckDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerDesignCheckDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Favorites.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerFavorites
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerFavorites", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects text from the active text placeholder or text box and creates a list of bulleted or numbered items but also inserts PowerPoint sections.
        ///
        ///Alt+R.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerFavoritesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerFavoritesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Icons.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerIcons
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerIcons", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Inserts vector and custom made icons for MITEZA product offerings.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerIconsDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerIconsDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Images.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerImages
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerImages", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects bulk images and finds them for you on slides based on layout.
        ///
        ///Alt+E.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerImagesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerImagesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Presentation.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerPresentation
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerPresentation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Manages presentation properties, charts and images, icons, tables, links and sections.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerPresentationDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerPresentationDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Slides.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerSlides
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerSlides", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Provides slide management tools.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerSlidesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerSlidesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Table.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerTable
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerTable", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Creates a table from Microsoft Excel range data with automatic column width and row height based on data.
        ///
        ///Ctrl+Alt+V.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerTableDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerTableDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Empower Text Elements.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerTextElements
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerTextElements", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Walks you through placing text and assigning the style guide and layout to the selected slides and text elements.
        ///
        ///Alt+F.
        /// </summary>
        public static string PPT_OfficeToolsManager_EmpowerTextElementsDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_EmpowerTextElementsDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Go to source file.
        /// </summary>
        public static string PPT_OfficeToolsManager_GoToSource
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_GoToSource", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Manages OLE shapes, picture type shapes (including cropping), charts, tables and regular text boxes.
        ///
        ///Alt+L.
        /// </summary>
        public static string PPT_OfficeToolsManager_GoToSourceDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_GoToSourceDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Highlight links - Presentation.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksPresentation
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksPresentation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Highlight links - Presentation.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksPresentation_ShortDesc
        {
            get
            {
                // A separate key from the full name, so a short form can be localized
                // independently even though the neutral texts are identical.
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksPresentation_ShortDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects all OLE objects in the presentation.
        ///
        ///Alt+S.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksPresentationDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksPresentationDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Highlight links - Selection.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksSelection
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksSelection", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects all OLE objects on the selected slides or in the selected shapes.
        ///
        ///Shift+Alt+S.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksSelectionDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksSelectionDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Highlight links - Slides.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksSlides
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksSlides", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Selects all OLE objects on the presentation.
        ///
        ///Alt+X.
        /// </summary>
        public static string PPT_OfficeToolsManager_HighlightLinksSlidesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HighlightLinksSlidesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Horizontal distribution cycle.
        /// </summary>
        public static string PPT_OfficeToolsManager_HorizontalDistributionCycle
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HorizontalDistributionCycle", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Toggles the distribution of selected objects among 3 horizontal alignment positions. Object distribution is undefined (equal spacing & mixed alignment).
        ///
        ///Alt+[.
        /// </summary>
        public static string PPT_OfficeToolsManager_HorizontalDistributionCycleDesc
        {
            // The text contains an ampersand; in a .resx value it is stored escaped, and any
            // control that treats & as a mnemonic marker may need it doubled to show literally.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HorizontalDistributionCycleDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Horizontal resize and distribute.
        /// </summary>
        public static string PPT_OfficeToolsManager_HorizontalResizeAndDistribute
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HorizontalResizeAndDistribute", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resizes selected objects as well as adding a 0.25 inch/0.635 cm space between each object to fill up the entire slide width (slide width - total of object widths each with a 0.25 inch/0.635 cm space between).
        ///
        ///Alt+,.
        /// </summary>
        public static string PPT_OfficeToolsManager_HorizontalResizeAndDistributeDesc
        {
            // The parenthetical describes the width calculation in words: for example, a 13.333
            // inch slide with three objects and two 0.25 inch gaps leaves 13.333 − 0.5 = 12.833
            // inches shared among the objects.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_HorizontalResizeAndDistributeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Increase shape size.
        /// </summary>
        public static string PPT_OfficeToolsManager_IncreaseShapeSize
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_IncreaseShapeSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resizes a selected object to be larger in width and height.
        ///
        ///Ctrl+Right Arrow Key.
        /// </summary>
        public static string PPT_OfficeToolsManager_IncreaseShapeSizeDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_IncreaseShapeSizeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Launch Linked Item Manager.
        /// </summary>
        public static string PPT_OfficeToolsManager_LaunchLinkedItemManager
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_LaunchLinkedItemManager", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Manages OLE shapes, picture type shapes (including cropping), charts, tables and regular text boxes.
        ///
        ///Alt+Y.
        /// </summary>
        public static string PPT_OfficeToolsManager_LaunchLinkedItemManagerDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_LaunchLinkedItemManagerDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Match height.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchHeight
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchHeight", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Alt+V. Makes all selected shapes the height of the first selected shape.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchHeightDesc
        {
            // In this and the other Match texts the shortcut comes first, before the description,
            // unlike the other descriptions where it follows a blank line; code that splits off
            // the shortcut by position must allow for both layouts.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchHeightDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Match size.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchSize
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Alt+G. Makes all selected shapes the height and width of the first selected shape.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchSizeDesc
        {
            // The shortcut leads this text instead of trailing it, so any parsing that expects the
            // shortcut on the last line will not find it here.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchSizeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Match width.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchWidth
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchWidth", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Alt+B. Makes all selected shapes the width of the first selected shape.
        /// </summary>
        public static string PPT_OfficeToolsManager_MatchWidthDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MatchWidthDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Move slide notes to a slide.
        /// </summary>
        public static string PPT_OfficeToolsManager_MoveSlidesNotesToASlide
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MoveSlidesNotesToASlide", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Moves the note pane content to another selected slide overwriting the other.
        ///
        ///Alt+M.
        /// </summary>
        public static string PPT_OfficeToolsManager_MoveSlidesNotesToSlideDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_MoveSlidesNotesToSlideDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Add Section.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointAddSection
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointAddSection", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Adds a new PowerPoint 2010/2013 Section to the Presentation.
        ///
        ///Alt+E.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointAddSectionDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointAddSectionDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Bold.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBold
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBold", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text or toggles if not applied or unapplied to an active text area.
        ///
        ///Ctrl+B.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBoldDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBoldDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Bring object forward.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBringObjectForward
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBringObjectForward", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Brings selected shapes forward one level. If none is selected but a text box is in edit mode, all text is selected first.
        ///
        ///Ctrl+Shift+Page Up.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBringObjectForwardDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBringObjectForwardDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Brings selected shapes to the front. If none is selected but a text box is in edit mode, all text is selected first.
        ///
        ///Ctrl+Shift+F.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBringObjectFrontDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBringObjectFrontDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Bring object to front.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointBringObjectToFront
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointBringObjectToFront", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Center text.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCenterText
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCenterText", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text or toggles if not applied or unapplied to an active text area.
        ///
        ///Ctrl+E.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCenterTextDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCenterTextDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Close window.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCloseWindow
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCloseWindow", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Closes the active operating systems presentation window, Window Explorer Folder Window or Internet Explorer window.
        ///
        ///Ctrl+W.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCloseWindowDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCloseWindowDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCopy
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCopy", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copies a shape or selected text into memory.
        ///
        ///Ctrl+C.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCopyDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCopyDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copy format.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCopyFormat
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCopyFormat", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Copies formatting from the selected shape or text.  Works similar to Format Painter.
        ///
        ///Ctrl+Shift+C.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCopyFormatDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCopyFormatDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Create new presentation.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCreateNewPresentation
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCreateNewPresentation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Creates a new PowerPoint presentation based on the selected presentation (same as CTRL+N).
        ///
        ///Alt+I.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCreateNewPresentationDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCreateNewPresentationDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cut.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCut
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCut", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cuts a shape or selected text from the presentation and places it into memory.
        ///
        ///Ctrl+X.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointCutDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointCutDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Decrease font size.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDecreaseFontSize
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDecreaseFontSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text.
        ///
        ///Ctrl+&lt;.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDecreaseFontSizeDesc
        {
            // The shortcut text is stored with the less-than sign escaped in the .resx XML; the
            // value returned at run time contains the plain character.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDecreaseFontSizeDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Delete word to left.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeft
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeft", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deletes a word to the left of the cursor in an active text box.
        ///
        ///Ctrl+Backspace.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeftDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDeleteWordToLeftDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Duplicate presentation.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDuplicatePresentation
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDuplicatePresentation", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Creates a duplicate presentation from the selected presentation(s).
        ///
        ///Alt+J.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDuplicatePresentationDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDuplicatePresentationDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Duplicate selected shapes.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapes
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapes", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Duplicates selected shapes.
        ///
        ///Ctrl+D.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointDuplicateSelectedShapesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Find.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointFind
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointFind", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Finds text in a presentation such as text on a slide and in slide notes. 
        ///
        ///If a text element is selected, it is set as the find text to search for.
        ///
        ///If a slide is selected, it is set as the slide range to search in.
        ///
        ///A message is shown when text is found. A prompt is also shown when no text is found.
        ///
        ///Ctrl+F.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointFindDesc
        {
            // This text spans several paragraphs separated by blank lines, so the control that
            // shows it must support multi-line text or the sentences run together.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointFindDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Font properties.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointFontProperties
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointFontProperties", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text.
        ///
        ///Ctrl+T.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointFontPropertiesDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointFontPropertiesDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Group objects.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointGroupObjects
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointGroupObjects", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Groups the selected text boxes into a single grouped shape.
        ///
        ///Ctrl+G.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointGroupObjectsDesc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointGroupObjectsDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Header/footer.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Header/footer.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter2
        {
            get
            {
                // Each numbered Header/footer entry uses its own key, so translators can give them
                // different texts even though the neutral values match.
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter2", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text.
        ///
        ///Ctrl+&lt;.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter2Desc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter2Desc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Header/footer.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter3
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter3", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text or toggles if not applied or unapplied to an active text area.
        ///
        ///Ctrl+Shift+Z.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter3Desc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter3Desc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Header/footer.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter4
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter4", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text or toggles if not applied or unapplied to an active text area.
        ///
        ///Ctrl+Shift+X.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooter4Desc
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooter4Desc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text.
        ///
        ///Ctrl+Shift+, 10.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointHeaderFooterDesc
        {
            // The value ends with the shortcut line; the text after the comma is part of the
            // stored string and is shown exactly as written.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointHeaderFooterDesc", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Increase font size.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointIncreaseFontSize
        {
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointIncreaseFontSize", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Applies to selected text.
        ///
        ///Ctrl+&gt;.
        /// </summary>
        public static string PPT_OfficeToolsManager_NativePowerPointIncreaseFontSizeDesc
        {
            // The greater-than sign in the shortcut is XML-escaped only in the resource file;
            // GetString returns the unescaped character.
            get
            {
                return ResourceManager.GetString("PPT_OfficeToolsManager_NativePowerPointIncreaseFontSizeDesc", resourceCulture);
            }
        }
    }
}
