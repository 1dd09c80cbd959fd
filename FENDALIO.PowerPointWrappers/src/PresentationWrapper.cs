/*
 * Wraps a PowerPoint Presentation COM object for reading its properties, saving, closing, showing
 * it in a window, adding slides and handling tags. CreateWrapper reuses a wrapper from the pool
 * when one is free. Properties that return other wrappers build a new one on every read, and the
 * caller disposes it. The tags wrapper is made once, on first use, and kept until Dispose, which
 * closes the presentation only if CloseOnDispose is true.
 */
#region using

using System;
using System.IO;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities;
using PPT = Microsoft.Office.Interop.PowerPoint;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

#endregion

namespace FENDALIO.PowerPointWrappers
{
	/// <summary>
	/// Wrapper over the Presentation class.
	/// </summary>
	public class PresentationWrapper : ComWrapper<PPT.Presentation>, ITags, FENDALIO.IO.IFile
	{
		#region Constructors
		/// <summary>
		/// Asks WrapperPoolsManager for a spare wrapper and points it at wrappedObject with
		/// Initialize; when none comes back, the private constructor builds a new one.
		/// </summary>
		public static PresentationWrapper CreateWrapper(PPT.Presentation wrappedObject)
		{
			PresentationWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(PresentationWrapper)) as PresentationWrapper;
			if (wrapper != null)
				wrapper.Initialize(wrappedObject);
			else
				wrapper = new PresentationWrapper(wrappedObject);

			return wrapper;
		}

		/// <summary>
		/// After the base initialization, CloseOnDispose is forced to false, so every wrapper
		/// passing through here starts out not closing its presentation.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			this.CloseOnDispose = false;
		}

		private PresentationWrapper(PPT.Presentation wrappedObject) : base(wrappedObject)
		{ }
		#endregion // Constructors

		/// <summary>
		/// Gets or sets whether or not this PresentationWrapper should close its WrappedObject on Dispose.
		/// Default is false.
		/// </summary>
		public bool CloseOnDispose { get; set; }
				
		/// <summary>
		/// Gets the ApplicationWrapper for the ActivePresentation.
		/// </summary>
		public ApplicationWrapper Application
		{
			get { return ApplicationWrapper.CreateWrapper(WrappedObject.Application); }
		}

		public DocumentWindowsWrapper Windows
		{
			get { return DocumentWindowsWrapper.CreateWrapper(WrappedObject.Windows); }
		}

		// lazily created
		TagsWrapper _tags;
		/// <summary>
		/// Creates the TagsWrapper on the first tag call and returns that same instance afterwards,
		/// until Dispose disposes and clears it.
		/// </summary>
		private TagsWrapper GetTagsWrapper()
		{
			if(_tags == null)
			{
				_tags = TagsWrapper.CreateWrapper(WrappedObject.Tags);
			}
			return _tags;
		}

		public SlidesWrapper Slides
		{
			get { return SlidesWrapper.CreateWrapper(WrappedObject.Slides); }
		}

		public PageSetupWrapper PageSetup
		{
			get { return PageSetupWrapper.CreateWrapper(WrappedObject.PageSetup); }
		}

		public PrintOptionsWrapper PrintOptions
		{
			get { return PrintOptionsWrapper.CreateWrapper(WrappedObject.PrintOptions); }
		}

		public SlideShowWindowWrapper SlideShowWindow
		{
			get { return SlideShowWindowWrapper.CreateWrapper(WrappedObject.SlideShowWindow); }
		}

		public MasterWrapper SlideMaster
		{
			get { return MasterWrapper.CreateWrapper(WrappedObject.SlideMaster); }
		}

		public OfficeWrapperEnums.TriState ReadOnly { get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.ReadOnly; } }
		public bool Final { get { return WrappedObject.Final; } }

		public bool CanCheckIn()
		{
			return WrappedObject.CanCheckIn();
		}

		public void Save()
		{
			WrappedObject.Save();
		}

		public void SaveAs(string filename)
		{
			// Saves in the default file format and passes msoTriStateMixed as the font-embedding
			// argument.
			WrappedObject.SaveAs(filename, PPT.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
		}

		public void ApplyTemplate(string filePath)
		{
			WrappedObject.ApplyTemplate(filePath);
		}

		public string TemplateName
		{
			get { return WrappedObject.TemplateName;  }
		}

		public string Path
		{
			get { return WrappedObject.Path; }
		}

		
		private static System.Collections.Generic.List<string> s_powerPointFileExtensions = new System.Collections.Generic.List<string>
		{
			".PPTX",
			".PPT",
			".POTX",
			".POT"
		};

		/// <summary>
		/// Example: "Deck.pptx" gives ".pptx", which is upper-cased to ".PPTX" and found in the
		/// list, so the result is true; "Deck.pptm" or a name without an extension gives false, and
		/// a null filename makes ToUpper throw.
		/// </summary>
		public static bool IsPowerPointFile(String filename)
		{
			string extension = System.IO.Path.GetExtension(filename);
			return s_powerPointFileExtensions.Contains(extension.ToUpper());
		}

		public string Name
		{
			get { return WrappedObject.Name; }
		}

		public string FullName
		{
			get { return WrappedObject.FullName; }
		}

		public void Close()
		{
			WrappedObject.Close();
		}

		/// <summary>
		/// Activates the first existing document window (index 1, since COM collections start at
		/// 1), or opens a new window when there are none. The raw COM objects are released in
		/// finally, so the references are dropped even if Activate throws.
		/// </summary>
		public void EnsureVisible()
		{
			PPT.DocumentWindows documentWindows = null;
			PPT.DocumentWindow window = null;
			try
			{
				documentWindows = WrappedObject.Windows;
				if (documentWindows.Count <= 0)
				{
					window = WrappedObject.NewWindow();
					window.Activate();
				}
				else
				{
					window = documentWindows[1];
					window.Activate();
				}
			}
			finally
			{
				window.SafeComRelease();
				documentWindows.SafeComRelease();
			}
		}

		/// <summary>
		/// Adds a new slide to the presentation using a blank layout.
		/// </summary>
		/// <returns>The added slide</returns>
		public SlideWrapper AddBlankSlide()
		{
			// Finds the layout named "Blank" among the slide master's custom layouts and adds the
			// slide at Count + 1, after the last slide: with 3 slides it goes in at position 4.
			// Master, layouts, layout and slides wrappers are disposed before returning; the
			// caller owns the returned slide.
			using (MasterWrapper master = this.SlideMaster)
			using (CustomLayoutsWrapper layouts = master.CustomLayouts)
			if (layouts.TryGetItemByName("Blank", out CustomLayoutWrapper layout))
			{
				using (layout)
				using (SlidesWrapper slides = this.Slides)
					return slides.AddSlide(slides.Count + 1, layout);
			}
			// just return null if this presentation doesn't have a blank layout... 
			return null;
		}

		const string TITLE_AND_CONTENT_SLIDE = "Title and Content";

		/// <summary>
		/// Adds a new slide to the end of the presentation using a 'title and content' layout, if present.
		/// </summary>
		/// <returns>The added slide</returns>
		public SlideWrapper AddTitleAndContentSlide()
		{
			// Same steps as AddBlankSlide, using the layout named by TITLE_AND_CONTENT_SLIDE;
			// returns null when the master has no layout of that name.
			using (MasterWrapper master = this.SlideMaster)
			using (CustomLayoutsWrapper layouts = master.CustomLayouts)
			if (layouts.TryGetItemByName(TITLE_AND_CONTENT_SLIDE, out CustomLayoutWrapper layout))
			{
				using (layout)
				using (SlidesWrapper slides = this.Slides)
					return slides.AddSlide(slides.Count + 1, layout);
			}
			// just return null if this presentation doesn't have a title and content layout...
			return null;
		}

		/// <summary>
		/// The cached tags wrapper is disposed and its field cleared first, so a second Dispose
		/// does not dispose it again; the optional Close runs before base.Dispose.
		/// </summary>
		public override void Dispose()
		{
			if (_tags != null)
			{
				_tags.Dispose();
				_tags = null;
			}

			if (this.CloseOnDispose == true && WrappedObject != null)
				Algorithm.Try(this.Close);

			base.Dispose();
		}

		public bool TryGetTag(string tagName, out string tagValue)
		{
			return GetTagsWrapper().TryGetTag(tagName, out tagValue);
		}
		
		public string GetTag(string tagName)
		{
			return GetTagsWrapper().GetTag(tagName);
		}
		
		public void SetTag(string tagName, string tagValue)
		{
			GetTagsWrapper().SetTag(tagName, tagValue);
		}
		
		public bool ContainsTag(string tagName)
		{
			return GetTagsWrapper().ContainsTag(tagName);
		}
		
		public void DeleteTag(string tagName)
		{
			GetTagsWrapper().DeleteTag(tagName);
		}
	}
}
