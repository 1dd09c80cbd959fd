using LanbeLio.OfficeFormula.UI.Windows.Forms.Integration;
using System.Windows;
using System.Windows.Controls;

namespace LanbeLio.OfficeFormula.UI.Windows.Controls
{
	/// <summary>
	/// Expander that will forcefully resize the parent window upon expansion and retraction
	/// </summary>
	public class ForcefulExpander : Expander
	{
		/// <summary>
		/// Size before expanding or collapsing, used to work out how much the parent form should
		/// grow or shrink.
		/// </summary>
		Size _previousSize;
		bool _isExpanding;
		bool _isCollapsing;

		/// <summary>
		/// Expand the window and size the parent window
		/// </summary>
		protected override void OnExpanded()
		{
			// Only a loaded, visible expander records a resize; changes while hidden or while
			// loading leave the form size alone.
			if (IsLoaded && IsVisible)
			{
				_isExpanding = true;
				_previousSize = RenderSize;
			}

			base.OnExpanded();
		}

		/// <summary>
		/// Collapsethe window and size the parent window
		/// </summary>
		protected override void OnCollapsed()
		{
			if (IsLoaded && IsVisible)
			{
				_isCollapsing = true;
				_previousSize = RenderSize;
			}

			base.OnCollapsed();
		}

		/// <summary>
		/// On Render Size Changed
		/// </summary>
		/// <param name="sizeInfo">new Size Info</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);

			// The first render-size change after a toggle counts as the new size; the flags are
			// cleared first, so later changes are ignored.
			if (_isExpanding || _isCollapsing)
			{
				// Mark that we are STOPPING resizing				
				_isExpanding = false;
				_isCollapsing = false;

				if (IsLoaded)
				{
					UpdateLayout();
					UpdateParentFormSize();
				}
			}
		}

		private void UpdateParentFormSize()
		{
			// Expects a BaseOfficeWPFForm ancestor; without one parentForm is null and this
			// throws.
			var parentForm = HostUtils.GetVisualParent<BaseOfficeWPFForm>(this);

			double changeInWidth = 0;
			double changeInHeight = 0;

			// Hang on to the new size
			changeInWidth = RenderSize.Width - _previousSize.Width;
			changeInHeight = RenderSize.Height - _previousSize.Height;
			// The form grows by the change, for example 120 to 300 high adds 180 to its height.
			Size newSize = new Size(parentForm.FormSize.Width + changeInWidth, parentForm.FormSize.Height + changeInHeight);
			parentForm.FormSize = newSize;
		}
	}
}
