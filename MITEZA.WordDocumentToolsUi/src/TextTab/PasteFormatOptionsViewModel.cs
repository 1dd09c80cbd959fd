/*
 * Wraps a PasteFormatOptions flags value so that each kind of format can be bound to its own
 * checkbox. Each bool property reads its bit from Model, and its setter sets or clears only that
 * bit, leaving the others as they are. CopyPasteViewModel passes the combined Model to the
 * adapter's PasteFormat when the general paste command runs. Model has a private setter, so the
 * flags change only through the constructors or these properties.
 */
namespace MITEZA.WordDocumentToolsUi.TextTab
{
    using FENDALIO.Interfaces;
    using MITEZA.OfficeUi;

    public class PasteFormatOptionsViewModel : BaseViewModel
    {
        #region Constructor
        /// <summary>
        /// Starts from PasteFormatOptions.All, so every option whose bit is part of All reads true
        /// until the user clears it.
        /// </summary>
        public PasteFormatOptionsViewModel()
        {
            // Init all to True
            this.Model = PasteFormatOptions.All;
        }

        /// <summary>
        /// Takes the given flags as they are, and no property change is raised for the starting
        /// state.
        /// </summary>
        public PasteFormatOptionsViewModel(PasteFormatOptions model)
        {
            this.Model = model;
        }
        #endregion

        /// <summary>
        /// Gets the Model
        /// </summary>
        public PasteFormatOptions Model { get; private set; }

        #region Properties
        public bool Font
        {
            get
            {
                // Compares the masked value with the flag itself, so the result is true only when
                // every bit of Font is present in Model.
                return (this.Model & PasteFormatOptions.Font) == PasteFormatOptions.Font;
            }
            set
            {
                // Writing the value already held does nothing and raises no notification, which
                // keeps bound checkboxes from echoing changes back.
                if (this.Font != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.Font;
                    }
                    else
                    {
                        // Clearing with the complement removes only this bit: from Font|Color,
                        // setting Font to false leaves Color.
                        this.Model = this.Model & ~PasteFormatOptions.Font;
                    }

                    // Only "Font" is announced, so a listener on Model is not told that the flags
                    // changed.
                    OnPropertyChanged("Font");
                }
            }
        }

        public bool FontSize
        {
            get
            {
                return (this.Model & PasteFormatOptions.FontSize) == PasteFormatOptions.FontSize;
            }
            set
            {
                if (this.FontSize != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.FontSize;
                    }
                    else
                    {
                        this.Model = this.Model & ~PasteFormatOptions.FontSize;
                    }

                    OnPropertyChanged("FontSize");
                }
            }
        }

        public bool LineSpacing
        {
            get
            {
                return (this.Model & PasteFormatOptions.LineSpacing) == PasteFormatOptions.LineSpacing;
            }
            set
            {
                if (this.LineSpacing != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.LineSpacing;
                    }
                    else
                    {
                        this.Model = this.Model & ~PasteFormatOptions.LineSpacing;
                    }

                    OnPropertyChanged("LineSpacing");
                }
            }
        }

        /// <summary>
        /// Same pattern as Font, though PasteIndentation in CopyPasteViewModel pastes the Indent
        /// flag alone, whatever this view model holds.
        /// </summary>
        public bool Indent
        {
            get
            {
                return (this.Model & PasteFormatOptions.Indent) == PasteFormatOptions.Indent;
            }
            set
            {
                if (this.Indent != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.Indent;
                    }
                    else
                    {
                        this.Model = this.Model & ~PasteFormatOptions.Indent;
                    }

                    OnPropertyChanged("Indent");
                }
            }
        }

        public bool Color
        {
            get
            {
                return (this.Model & PasteFormatOptions.Color) == PasteFormatOptions.Color;
            }
            set
            {
                if (this.Color != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.Color;
                    }
                    else
                    {
                        this.Model = this.Model & ~PasteFormatOptions.Color;
                    }

                    OnPropertyChanged("Color");
                }
            }
        }

        public bool Alignment
        {
            get
            {
                return (this.Model & PasteFormatOptions.Alignment) == PasteFormatOptions.Alignment;
            }
            set
            {
                if (this.Alignment != value)
                {
                    if (value)
                    {
                        this.Model = this.Model | PasteFormatOptions.Alignment;
                    }
                    else
                    {
                        this.Model = this.Model & ~PasteFormatOptions.Alignment;
                    }

                    // Each setter announces only its own property name, so a new option needs its
                    // own get, guard, set or clear, and notify steps with its flag and name.
                    OnPropertyChanged("Alignment");
                }
            }
        }
        #endregion
    }
}
