/*
 * Offers the seven text-wrapping choices for a picture as tool entries, each with a localized
 * caption, an icon and a command. Each command ignores its parameter and makes one call on the
 * adapter held by the ExpanderContentViewModel base, which applies that wrapping. The
 * parameterless constructor plugs in MockDocumentToolsAdapter, so the view can be built without a
 * live document, while the other constructor takes the real adapter.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.WordDocumentToolsUi.Designer;
using MITEZA.WordDocumentToolsUi.Shared;
using MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale;
using System.Windows.Input;
using FENDALIO.Interfaces;

namespace MITEZA.WordDocumentToolsUi.PictureTab
{
	public class PositioningViewModel : ExpanderContentViewModel
	{
		/// <summary>
		/// Chains to the adapter constructor, so the design-time path builds exactly the same tools
		/// as the real one.
		/// </summary>
		public PositioningViewModel()
			: this(new MockDocumentToolsAdapter())
		{
		}

		public PositioningViewModel(IDocumentToolsAdapter adapter)
		    : base(adapter)
		{
		    // The positioning section starts expanded.
		    IsExpanded = true;
            // Each tool pairs a resource string and an icon URL with a RelayCommand bound to one
            // private handler below; the In Front tool uses the PositionFront string, icon and
            // handler.
            PositionInLineWithTextTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionInLineWithText, ImageSourceUrl = WordImageSourceUrls.PositionInLineWithText, Command = new RelayCommand<object>(PositionInLineWithText) };
            PositionSquareTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionSquare, ImageSourceUrl = WordImageSourceUrls.PositionSquare, Command = new RelayCommand<object>(PositionSquare) };
            PositionTightTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionTight, ImageSourceUrl = WordImageSourceUrls.PositionTight, Command = new RelayCommand<object>(PositionTight) };
            PositionThroughTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionThrough, ImageSourceUrl = WordImageSourceUrls.PositionThrough, Command = new RelayCommand<object>(PositionThrough) };
            PositionTopBottomTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionTopBottom, ImageSourceUrl = WordImageSourceUrls.PositionTopBottom, Command = new RelayCommand<object>(PositionTopBottom) };
            PositionBehindTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionBehind, ImageSourceUrl = WordImageSourceUrls.PositionBehind, Command = new RelayCommand<object>(PositionBehind) };
            PositionInFrontTool = new WordToolViewModel {Caption = ResourceStrings.Word_DocumentTools_PositionFront, ImageSourceUrl = WordImageSourceUrls.PositionFront, Command = new RelayCommand<object>(PositionFront) };
        }

		/// <summary>
		/// The view binds each tool button to these; they are set once in the constructor and,
		/// being auto-properties, raise no change notification.
		/// </summary>
		public WordToolViewModel PositionInLineWithTextTool { get; set; }
		public WordToolViewModel PositionSquareTool { get; set; }
		public WordToolViewModel PositionTightTool { get; set; }
		public WordToolViewModel PositionThroughTool { get; set; }
		public WordToolViewModel PositionTopBottomTool { get; set; }
		public WordToolViewModel PositionBehindTool { get; set; }
		public WordToolViewModel PositionInFrontTool { get; set; }

		public ICommand InLineWithTextCommand { get; set; }

		/// <summary>
		/// Each handler ignores param and does no selection check of its own, leaving everything to
		/// the single adapter call.
		/// </summary>
		void PositionInLineWithText(object param)
		{
			Adapter.SetPositionInLineWithText();
		}

		void PositionSquare(object param)
		{
			Adapter.SetPositionSquare();
		}

		void PositionTight(object param)
		{
			Adapter.SetPositionTight();
		}

		void PositionThrough(object param)
		{
			Adapter.SetPositionThrough();
		}

		void PositionTopBottom(object param)
		{
			Adapter.SetPositionTopBottom();
		}

		void PositionBehind(object param)
		{
			Adapter.SetPositionBehind();
		}

		void PositionFront(object param)
		{
			Adapter.SetPositionFront();
		}
	}
}
