/*
 * Maps each command to an automation action built over the shared Word automation context held
 * since construction, and reports a bool to the caller. Most methods follow one pattern: with the
 * flag set they return the action's CanExecuteAction result, otherwise they call Execute and
 * return true. The native Word commands, the settings import and export, and the two manager
 * launchers run on every call whatever the flag. The settings methods turn their failure
 * exceptions into false. Each call builds a fresh action object, so one command's action shares
 * nothing with another's except the context.
 */
namespace FENDALIO.Word
{
	using System;
	using MITEZA.WordLinkingApi;
	using MITEZA.OfficeAutomation;
	using MITEZA.WordOfficeToolsManagerApi;
	using MITEZA.WordCharting.AutomationAction;
	using MITEZA.WordDocumentToolsApi;
	using FENDALIO.Interfaces;
	using FENDALIO.OfficeAutomation;
	using MITEZA.WordAutomation;
	using FENDALIO.Exceptions;
	using MITEZA.UiOfficeComBridge;
	internal class WordCommandExecutor
	{
		#region private member variables
		/// <summary>
		/// Every action that needs the Word session gets this context. It is set once in the
		/// constructor and the shown code never reassigns it; the constructor does not check it for
		/// null.
		/// </summary>
		private WordAutomationContext _context;
		#endregion

		#region constructor
		public WordCommandExecutor(WordAutomationContext context)
		{
			_context = context;
		}
		#endregion

		#region public methods

		#region Main Menu - Paste Section
		/// <summary>
		/// A check builds one action and only asks whether it could run. An execute call builds a
		/// second instance and returns true without asking first, so a caller that wants the guard
		/// must call with the flag set first. Exceptions from Execute are not caught and reach the
		/// caller.
		/// </summary>
		public bool RunPasteRangeAsPicture(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextPicture).CanExecuteAction();
			}
			else
			{
				new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextPicture).Execute();
			}
			return result;
		}

		/// <summary>
		/// Same pattern as the picture paste, with the RichText destination passed to the paste
		/// action.
		/// </summary>
		public bool RunPasteRangeAsText(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichText).CanExecuteAction();
			}
			else
			{
				new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichText).Execute();
			}
			return result;
		}

		/// <summary>
		/// Builds the same action type with the same RichTextPicture destination as
		/// RunPasteRangeAsPicture, so the two methods behave the same for both the check and the
		/// execute path.
		/// </summary>
		public bool RunPasteChartAsPicture(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextPicture).CanExecuteAction();
			}
			else
			{
				new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextPicture).Execute();
			}
			return result;
		}

		//To Handle Procedure For Paste Range As Table
		public bool RunPasteRangeAsTable(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				// The Table destination is the only thing that sets this paste apart from the
				// other paste commands here.
				result = new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.Table).CanExecuteAction();
			}
			else
			{
				new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.Table).Execute();
			}
			return result;
		}

		/// <summary>
		/// The default paste uses the RichTextObject destination. The check and execute paths each
		/// create their own action instance from the same arguments.
		/// </summary>
		public bool RunPasteRangeAsDefault(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextObject).CanExecuteAction();
			}
			else
			{
				new PasteIntoActiveWordSelectionAutomationAction(_context, DestinationType.RichTextObject).Execute();
			}
			return result;
		}
		#endregion

		#region  Main Menu - Update Section
		/// <summary>
		/// Checks or runs the go-to-source action against the context. The action gets no argument
		/// beyond the context, so it works on whatever the context currently holds.
		/// </summary>
		public bool RunGoToSource(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new GoToSourceAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new GoToSourceAutomationAction(_context).Execute();
			}
			return result;
		}

		/// <summary>
		/// Each update command differs from the others only in the action type it builds:
		/// selection, page or whole document. All three take just the context.
		/// </summary>
		public bool RunUpdateSelection(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new UpdateActiveWordSelectionAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new UpdateActiveWordSelectionAutomationAction(_context).Execute();
			}
			return result;
		}

		public bool RunUpdatePage(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new UpdateActivePageAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new UpdateActivePageAutomationAction(_context).Execute();
			}
			return result;
		}

		public bool RunUpdateDocument(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new UpdateActiveDocumentAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new UpdateActiveDocumentAutomationAction(_context).Execute();
			}
			return result;
		}

		public bool RunLogin(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				// An availability check on this command reports true without invoking the login
				// UI action.
				result = true;
			}
			else
			{
				// Unlike the other commands, login goes through a UI COM bridge built on the
				// context's Word application object and invokes a named UI action rather than an
				// automation action object.
				new WordUiComBridge(_context.WordApplication).InvokeAction(UiActionConstants.Login);
			}
			return result;
		}

		/// <summary>
		/// Follows the same check-or-execute pattern with the smart update action. Its result in
		/// check mode is whatever CanExecuteAction returns.
		/// </summary>
		public bool RunUpdateSmart(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new UpdateSmartAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new UpdateSmartAutomationAction(_context).Execute();
			}
			return result;
		}
		#endregion

		#region Main Menu - Windows Section
		/// <summary>
		/// The flag is not read. Every call builds the native action with a command name, a
		/// category string and an id value from WordIdMso, executes it, and reports true. Every
		/// native command method below uses this same three-argument shape.
		/// </summary>
		public bool RunNativeCloseDocument(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeCloseDocument", "DOCUMENT", FENDALIO.Interfaces.WordIdMso.NativeCloseDocument);
			action.Execute();
			return result;
		}
		#endregion

		#region Font Size Section
		/// <summary>
		/// Decreases font size through the native action with the FORMATTING category. As with the
		/// other native commands, a check call also executes it.
		/// </summary>
		public bool RunNativeDecreaseFontSize(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeDecreaseFontSize", "FORMATTING", FENDALIO.Interfaces.WordIdMso.NativeDecreaseFontSize);
			action.Execute();
			return result;
		}
		#endregion

		#region Backup & Recovery Section
		/// <summary>
		/// Runs regardless of the flag and needs no context. Only ExportActionFailedException
		/// becomes false; any other exception propagates.
		/// </summary>
		public bool AutoBackUpSettingsAutomationAction(bool onlyCheckIfCanExecute = false)
		{
			try
			{
				new AutoBackUpSettingsAutomationAction().Execute();
			}
			catch (ExportActionFailedException)
			{
				return false;
			}
			return true;
		}

		#endregion

		#region File Section
		public bool RunNativeOpenFile(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			// The name string and the WordIdMso member match for each native command in this file.
			// Keep them paired when adding a new one.
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeOpenFile", "DOCUMENT", FENDALIO.Interfaces.WordIdMso.NativeOpenFile);
			action.Execute();
			return result;
		}

		public bool RunNativePrintPreview(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativePrintPreview", "PRODUCTIVITY", FENDALIO.Interfaces.WordIdMso.NativePrintPreview);
			action.Execute();
			return result;
		}

		/// <summary>
		/// Same as the print preview command but with the NativePrintPreview2 name and id.
		/// </summary>
		public bool RunNativePrintPreview2(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativePrintPreview2", "PRODUCTIVITY", FENDALIO.Interfaces.WordIdMso.NativePrintPreview2);
			action.Execute();
			return result;
		}
		#endregion

		#region Font Size Section
		/// <summary>
		/// Mirror of RunNativeDecreaseFontSize with the increase id. Both share the FORMATTING
		/// category.
		/// </summary>
		public bool RunNativeIncreaseFontSize(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeIncreaseFontSize", "FORMATTING", FENDALIO.Interfaces.WordIdMso.NativeIncreaseFontSize);
			action.Execute();
			return result;
		}
		#endregion

		#region View Window Section
		public bool RunNativeRemoveDocumentWindowSplit2(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			// The window commands in this section all pass NAVIGATION_VIEW as the category string.
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeRemoveDocumentWindowSplit2", "NAVIGATION_VIEW", FENDALIO.Interfaces.WordIdMso.NativeRemoveDocumentWindowSplit2);
			action.Execute();
			return result;

		}

		public bool RunNativeGotoPreviousChanges(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeGotoPreviousChanges", "NAVIGATION_VIEW", FENDALIO.Interfaces.WordIdMso.NativeGotoPreviousChanges);
			action.Execute();
			return result;
		}

		public bool RunNativeSplitDocumentWindow(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeSplitDocumentWindow", "NAVIGATION_VIEW", FENDALIO.Interfaces.WordIdMso.NativeSplitDocumentWindow);
			action.Execute();
			return result;
		}
		#endregion

		#region Import & Export Section[DE17217]
		/// <summary>
		/// Runs the export whatever the flag, so a check call also exports. Returns false only for
		/// ExportActionFailedException.
		/// </summary>
		public bool ExportSettings(bool OnlycheckIfCanExecute = false)
		{
			try
			{
				new ExportSettingsAutomationAction().Execute();
			}
			catch(ExportActionFailedException)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region Superscript and Subscript Section
		/// <summary>
		/// The subscript and superscript commands differ only in name and id. Both execute on every
		/// call and report true.
		/// </summary>
		public bool RunNativeSubscript(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeSubscript", "FORMATTING", FENDALIO.Interfaces.WordIdMso.NativeSubscript);
			action.Execute();
			return result;
		}

		public bool RunNativeSuperscript(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeSuperscript", "FORMATTING", FENDALIO.Interfaces.WordIdMso.NativeSuperscript);
			action.Execute();
			return result;
		}
		#endregion

		#region Import & Export Section[DE17217]
		public bool ImportSettings(bool OnlycheckIfCanExecute = false)
		{
			try
			{
				// The import action is constructed with null as its only argument. This method
				// catches only ImportActionFailedException, named here by its full namespace, and
				// turns it into false.
				new ImportSettingsAutomationAction(null).Execute();
			}
			catch (FENDALIO.Exceptions.ImportActionFailedException)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region Change Case Section
		/// <summary>
		/// Switch case goes through the native action too, so a check call changes the text case.
		/// </summary>
		public bool RunNativeSwitchCase(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			var action = new NativeWordFunctionalityAutomationAction(_context, "NativeSwitchCase", "FORMATTING", FENDALIO.Interfaces.WordIdMso.NativeSwitchCase);
			action.Execute();
			return result;
		}
		#endregion

		#region Linked Item Manager
		public bool RunLaunchLinkedItemManagerAutomationAction(bool OnlycheckIfCanExecute = false)
		{
			// Runs the linked item manager launch on every call, check or not, and always reports
			// true.
			new LaunchLinkedItemManagerAutomationAction(_context).Execute();
			return true;
		}
		#endregion Linked Item Manager

		#region Office Tools Manager
		public bool RunLaunchOfficeToolsManagerAutomationAction(bool OnlycheckIfCanExecute = false)
		{
			// This action is built from the context's Word application object alone rather than
			// the full context.
			new OfficeToolsManagerAutomationAction(_context.WordApplication).Execute();
			return true;
		}
		#endregion Office Tools Manager

		#region Chart Section
		/// <summary>
		/// Both branches build a chart builder action with the Launch operation and this method's
		/// own name string. The check returns CanExecuteAction, and execution returns true.
		/// </summary>
		public bool LaunchChartBuilder(bool onlyCheckIfCanExecute = false)
		{
			if (onlyCheckIfCanExecute)
			{
				return new LaunchChartBuilderAutomationAction(_context, "LaunchChartBuilder",
				ChartOperationType.Launch).CanExecuteAction();
			}
			new LaunchChartBuilderAutomationAction(_context, "LaunchChartBuilder", ChartOperationType.Launch).Execute();
			return true;
		}

		/// <summary>
		/// Edit uses the same chart builder action type as launch, distinguished only by
		/// ChartOperationType.Edit and its name string.
		/// </summary>
		public bool EditMITEZAChart(bool onlyCheckIfCanExecute = false)
		{
			if (onlyCheckIfCanExecute)
			{
				return new LaunchChartBuilderAutomationAction(_context, "EditMITEZAChart",
				ChartOperationType.Edit).CanExecuteAction();
			}
			new LaunchChartBuilderAutomationAction(_context, "EditMITEZAChart", ChartOperationType.Edit).Execute();
			return true;
		}

		/// <summary>
		/// Refresh follows the same shape as edit, with ChartOperationType.Refresh.
		/// </summary>
		public bool RefreshMITEZAChart(bool onlyCheckIfCanExecute = false)
		{
			if (onlyCheckIfCanExecute)
			{
				return new LaunchChartBuilderAutomationAction(_context, "RefreshMITEZAChart",
				ChartOperationType.Refresh).CanExecuteAction();
			}
			new LaunchChartBuilderAutomationAction(_context, "RefreshMITEZAChart", ChartOperationType.Refresh).Execute();
			return true;
		}

		/// <summary>
		/// The Validate operation is only ever asked CanExecuteAction. Without the flag nothing is
		/// built or run and the result is true.
		/// </summary>
		public bool ValidateChartingGroup(bool onlyCheckIfCanExecute = false)
		{
			if (onlyCheckIfCanExecute)
			{
				return new LaunchChartBuilderAutomationAction(_context, "ValidateChartingGroup",
				ChartOperationType.Validate).CanExecuteAction();
			}
			return true;
		}

		#endregion Chart Section

		#region Highlight Links
		/// <summary>
		/// The highlight commands pick scope by action type: active page, active document or active
		/// selection. Each takes only the context.
		/// </summary>
		public bool RunHighlightLinksForPage(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new HighlightLinksActivePageAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new HighlightLinksActivePageAutomationAction(_context).Execute();
			}
			return result;
		}

		public bool RunHighlightLinksForDocument(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new HighlightLinksActiveDocumentAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new HighlightLinksActiveDocumentAutomationAction(_context).Execute();
			}
			return result;
		}

		public bool RunHighlightLinksForSelection(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new HighlightLinksActiveSelectionAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new HighlightLinksActiveSelectionAutomationAction(_context).Execute();
			}
			return result;
		}

		/// <summary>
		/// Removal has only a document-scope action here. The page and selection highlights have no
		/// matching remove command in this class.
		/// </summary>
		public bool RunRemoveHighlightLinksForDocument(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				result = new RemoveHighlightLinksActiveDocumentAutomationAction(_context).CanExecuteAction();
			}
			else
			{
				new RemoveHighlightLinksActiveDocumentAutomationAction(_context).Execute();
			}
			return result;
		}
		#endregion

		#region Navigate Between Linked Items
		public bool RunSelectNextLinkedItem(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				// The NavigateActivity value picks the direction. The two strings, a command name
				// and Navigate, go to the action as given.
				result = new NavigateNextOrPreviousLinkedItemAutomationAction(_context, NavigateActivity.SelectNext,
										  "SelectNextLinkedItem", "Navigate").CanExecuteAction();
			}
			else
			{
				new NavigateNextOrPreviousLinkedItemAutomationAction(_context, NavigateActivity.SelectNext,
										  "SelectNextLinkedItem", "Navigate").Execute();
			}
			return result;
		}

		public bool RunSelectPreviousLinkedItem(bool onlyCheckIfCanExecute = false)
		{
			var result = true;
			if (onlyCheckIfCanExecute)
			{
				// Mirror of RunSelectNextLinkedItem with SelectPrevious and its own name string.
				// The check and execute paths build separate instances.
				result = new NavigateNextOrPreviousLinkedItemAutomationAction(_context, NavigateActivity.SelectPrevious
										 , "SelectPreviousLinkedItem", "Navigate").CanExecuteAction();
			}
			else
			{
				new NavigateNextOrPreviousLinkedItemAutomationAction(_context, NavigateActivity.SelectPrevious,
											"SelectPreviousLinkedItem", "Navigate").Execute();
			}
			return result;
		}
		#endregion

		#region Document Tools

		/// <summary>
		/// Handles launching document tools
		/// </summary>
		/// <param name="onlyCheckIfCanExecute">if true just check if can execute or else execute</param>
		/// <returns></returns>
		public bool LaunchDocumentTools(bool onlyCheckIfCanExecute = false)
		{
			// Returns the action's own check result in check mode. The execute path returns true
			// with no prior check.
			if (onlyCheckIfCanExecute)
			{
				return new LaunchDocumentToolsAutomationAction(_context).CanExecuteAction();
			}
			new LaunchDocumentToolsAutomationAction(_context).Execute();
			return true;
		}

		#endregion

		#region Launch Chart Builder in task pane
		/// <summary>
		/// Handles launching chart Builder
		/// </summary>
		/// <param name="onlyCheckIfCanExecute">if true just check if can execute or else execute</param>
		/// <returns></returns>
		public bool LaunchTaskPaneChartBuilder(bool onlyCheckIfCanExecute = false)
		{
			// Builds the same action type and Launch operation as LaunchChartBuilder; only the
			// name string passed differs.
			if (onlyCheckIfCanExecute)
			{
				return new LaunchChartBuilderAutomationAction(_context, "LaunchTaskPaneChartBuilder",
				ChartOperationType.Launch).CanExecuteAction();
			}
			new LaunchChartBuilderAutomationAction(_context, "LaunchTaskPaneChartBuilder", ChartOperationType.Launch).Execute();
			return true;
		}


		#endregion Launch Chart Builder in task pane

		#region Import From Server
		public bool ImportAutobackupSettingsFromServer(bool onlyCheckIfCanExecute = false)
		{
			// Check mode builds no action and returns true, so the command always reports as
			// available. Exceptions from the execute path are not caught here.
			if (!onlyCheckIfCanExecute)
			{
				new ImportLatestAutobackupFromServerAutomationAction().Execute();
			}

			return true;
		}

		#endregion Import From Server

		#endregion
	}
}
