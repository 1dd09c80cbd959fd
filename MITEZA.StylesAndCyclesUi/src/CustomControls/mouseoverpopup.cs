/*
 * A WPF control whose template supplies a Popup part and an anchor part. Setting IsOpen, either in
 * code or through a binding, runs the change callback, which looks up the template's popup and
 * opens or closes it. When the template is applied, the popup gets a placement callback that
 * centres it above its target. This class stores Anchor, Popup and PopupOffset without reading
 * them itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MITEZA.StylesAndCyclesUi.CustomControls
{
	[TemplatePart(Name = "PART_Popup", Type = typeof(System.Windows.Controls.Primitives.Popup))]
	[TemplatePart(Name = "PART_Anchor", Type = typeof(ContentPresenter))]
	public class MouseoverPopup : Control
	{
		#region Constructor
		public MouseoverPopup()
		{
			DefaultStyleKey = typeof(MouseoverPopup);
		}
		#endregion

		#region Properties
		public static readonly DependencyProperty AnchorProperty = DependencyProperty.Register("Anchor", typeof(System.Windows.FrameworkElement), typeof(MouseoverPopup), null);
		public System.Windows.FrameworkElement Anchor
		{
			get => (System.Windows.FrameworkElement)GetValue(AnchorProperty);
			set => SetValue(AnchorProperty, value);
		}

		public static readonly DependencyProperty PopupProperty = DependencyProperty.Register("Popup", typeof(System.Windows.FrameworkElement), typeof(MouseoverPopup), null);
		public System.Windows.FrameworkElement Popup
		{
			get => (System.Windows.FrameworkElement)GetValue(PopupProperty);
			set => SetValue(PopupProperty, value);
		}

		public static readonly DependencyProperty PopupOffsetProperty = DependencyProperty.Register("PopupOffset", typeof(double), typeof(MouseoverPopup), null);
		public double PopupOffset
		{
			get => (double)GetValue(PopupOffsetProperty);
			set => SetValue(PopupOffsetProperty, value);
		}

		public void SetIsOpen(bool isOpen)
		{
			// Before the template is applied, Template or PART_Popup can be missing, and then
			// nothing happens. OnApplyTemplate does not copy IsOpen over, so a value set that
			// early reaches the popup only after IsOpen changes again.
			if (Template?.FindName("PART_Popup", this) is System.Windows.Controls.Primitives.Popup popup)
			{
				popup.IsOpen = isOpen;
			}
		}

		/// <summary>
		/// The default is false. BindsTwoWayByDefault lets a bound source receive values written
		/// back, without setting Mode=TwoWay.
		/// </summary>
		public static readonly DependencyProperty IsOpenProperty =
			DependencyProperty.Register(nameof(IsOpen), typeof(bool),
			typeof(MouseoverPopup), new FrameworkPropertyMetadata(false,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
		public bool IsOpen
		{
			get => (bool)GetValue(IsOpenProperty);
			set => SetValue(IsOpenProperty, value);
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((MouseoverPopup)d).OnValueChanged(e);
		}

		protected virtual void OnValueChanged(DependencyPropertyChangedEventArgs e)
		{
			bool newValue = (bool)e.NewValue;
			SetIsOpen(newValue);
		}

		/// <summary>
		/// Anything that has to happen whenever the template of this control gets applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			if (Template.FindName("PART_Popup", this) is System.Windows.Controls.Primitives.Popup popup)
			{
				// WPF calls this only when the template's Popup uses Placement="Custom".
				popup.CustomPopupPlacementCallback = TopCenter;
			}
		}

		/// <summary>
		/// Places the popup horizontally centered directly above its target.
		/// </summary>
		private static CustomPopupPlacement[] TopCenter(Size popupSize, Size targetSize, Point offset)
		{
			// Example: a target 100 wide and a popup 60 by 40 give x = 20 and y = -39, so the
			// popup's bottom edge overlaps the target by one pixel.
			double x = (targetSize.Width - popupSize.Width) / 2;
			double y = -popupSize.Height + 1D;
			// The vertical primary axis tells WPF to shift the popup up or down when a screen edge
			// would hide it.
			CustomPopupPlacement placement = new CustomPopupPlacement(new Point(x, y), PopupPrimaryAxis.Vertical);

			return new[] { placement };
		}
		#endregion
	}
}
