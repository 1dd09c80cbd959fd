/*
 * Wraps PowerPoint's current Selection and adds checks that decide, from the selection type and
 * the active pane's view, whether a shape range or slide range can be read. Each range or
 * application property builds a new wrapper on every read, which the caller disposes.
 * HasShapeRange returns false when reading ShapeRange throws a COMException.
 * IsSmartArtShapeButMicrosoftLied returns true when reading TextRange throws.
 */
#region using

using System;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using System.Runtime.InteropServices;
using PPT = Microsoft.Office.Interop.PowerPoint;
using Office = Microsoft.Office.Core;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	public class SelectionWrapper : ComWrapper<PPT.Selection>
	{
		#region Constructors
		public static SelectionWrapper CreateWrapper(PPT.Selection wrappedObject)
		{
			SelectionWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(SelectionWrapper)) as SelectionWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new SelectionWrapper(wrappedObject);

			return wrapper;
		}

		private SelectionWrapper (PPT.Selection wrappedObject) : base (wrappedObject) { }
		#endregion // Constructors

		public ShapeRangeWrapper ShapeRange { get => ShapeRangeWrapper.CreateWrapper(WrappedObject.ShapeRange); }
		public SlideRangeWrapper SlideRange { get => SlideRangeWrapper.CreateWrapper(WrappedObject.SlideRange); }
		public TextRangeWrapper TextRange { get => TextRangeWrapper.CreateWrapper(WrappedObject.TextRange); }
		public ApplicationWrapper Application { get => ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
		public ShapeRangeWrapper ChildShapeRange { get => ShapeRangeWrapper.CreateWrapper(WrappedObject.ChildShapeRange); }
		public EnumsWrapper.PPTSelectionType Type { get => (EnumsWrapper.PPTSelectionType)WrappedObject.Type; }

		/// <summary>
		/// Some cases are ruled out without touching ShapeRange: no selection, a text selection in
		/// outline view, and the thumbnails or slide sorter views. Otherwise the result is whether
		/// ShapeRange holds at least one shape, and a COMException while reading it counts as
		/// false.
		/// </summary>
		public bool HasShapeRange()
		{
			if (Type == EnumsWrapper.PPTSelectionType.ppSelectionNone)
				return false;
			using (ApplicationWrapper application = this.Application)
			using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
			using (PaneWrapper pane = activeWindow.ActivePane)
			{
				if (Type == EnumsWrapper.PPTSelectionType.ppSelectionText && pane.ViewType == EnumsWrapper.PPTViewType.ppViewOutline)
					return false;
				else if (pane.ViewType == EnumsWrapper.PPTViewType.ppViewThumbnails ||
					pane.ViewType == EnumsWrapper.PPTViewType.ppViewSlideSorter)
					return false;
			}

			try
			{
				using (ShapeRangeWrapper shapes = this.ShapeRange)
				{
					return shapes.Count > 0;
				}
			}
			catch(COMException)
			{
				return false;
			}
		}

		/// <summary>
		/// Uses the application's active presentation and window rather than anything tied to this
		/// selection. Checks run in order: a Final presentation, no slides, a master view, or
		/// thumbnails with nothing selected give false; any selection, or a plain slide view, then
		/// gives true.
		/// </summary>
		public bool HasSlideRange()
		{
			using (ApplicationWrapper application = this.Application)
			using (PresentationWrapper activePresentation = application.ActivePresentation)
			using (SlidesWrapper activeSlides = activePresentation.Slides)
			using (DocumentWindowWrapper activeWindow = application.ActiveWindow)
			using (PaneWrapper pane = activeWindow.ActivePane)
			{
				if (activePresentation.Final)
					return false;

				if (activeSlides.Count == 0)
					return false;

				if (pane.ViewType == EnumsWrapper.PPTViewType.ppViewSlideMaster ||
					pane.ViewType == EnumsWrapper.PPTViewType.ppViewMasterThumbnails ||
					pane.ViewType == EnumsWrapper.PPTViewType.ppViewHandoutMaster ||
					pane.ViewType == EnumsWrapper.PPTViewType.ppViewNotesMaster ||
					(pane.ViewType == EnumsWrapper.PPTViewType.ppViewThumbnails && Type == EnumsWrapper.PPTSelectionType.ppSelectionNone))
					return false;

				if (Type != EnumsWrapper.PPTSelectionType.ppSelectionNone)
					return true;

				if (pane.ViewType == EnumsWrapper.PPTViewType.ppViewSlide)
					return true;

				try
				{
					if (Type != EnumsWrapper.PPTSelectionType.ppSelectionNone)
					{
						using (SlideRangeWrapper slides = this.SlideRange)
						{
							return true;
						}
					}
					return false;
				}
				catch
				{
					return false;
				}
			}
		}
		
		/// <summary>
		/// This is a semi-contrived 'If it's the last shape and has shape range then it's probably
		/// it's a SmartArt Shape but PowerPoint lied and told me it's a normal shape'
		/// 
		/// If you are in edit mode/focused in the SmartArt graphic and it told you it had a 
		///   shape range and a ppSelectionText and a ppShapePlaceholder but cannot tell the 
		///   shaperange count you have to assume it's false ( at the time PowerPoint got the 
		///   selection ).
		/// 
		/// </summary>
		public bool IsSmartArtShapeButMicrosoftLied
		{
			get
			{
				// Only a text selection that has a shape range but no child shape range is tested
				// further.
				if (this.Type == EnumsWrapper.PPTSelectionType.ppSelectionText && HasShapeRange() && !this.HasChildShapeRange)
				{
					using (ShapeRangeWrapper shapes = this.ShapeRange)
					using (ShapeWrapper lastShape = shapes[shapes.Count - 1])
					using (PlaceholderFormatWrapper placeholder = shapes.PlaceholderFormat)
					{
						// The range is a suspect when its type is SmartArt, or when it is an
						// object placeholder whose last shape has neither a chart nor a table.
						if (shapes.Type == OfficeWrapperEnums.ShapeType.msoSmartArt ||
							(shapes.Type == OfficeWrapperEnums.ShapeType.msoPlaceholder && placeholder.Type == EnumsWrapper.PPTPlaceholderType.ppPlaceholderObject && !lastShape.HasChart && !lastShape.HasTable))
						{
							try
							{
								// Reading TextRange is only a probe: the wrapper is disposed at
								// once, and if the read throws, the selection is reported as the
								// hidden SmartArt case.
								using (this.TextRange)
								{ }
							}
							catch (Exception)
							{
								return true;
							}
						}
					}
				}

				return false;
			}
		}

		public bool HasChildShapeRange { get { return WrappedObject.HasChildShapeRange; } }

		public void Unselect ()
		{
			WrappedObject.Unselect();
		}
		public void Copy()
		{
			WrappedObject.Copy();
		}

		public SelectionWrapper Clone()
		{
			// The Selection passes through IncrementRuntimeCallableWrapperReferenceCount before it
			// is wrapped, so the clone holds a count of its own on the same COM object.
			return CreateWrapper((Microsoft.Office.Interop.PowerPoint.Selection)WrappedObject.IncrementRuntimeCallableWrapperReferenceCount());
		}

	}
}
