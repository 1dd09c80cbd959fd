/*
 * Serves as the COM-visible base for Office add-ins, answering the ribbon and custom task pane
 * callbacks that Office makes. It extends ConnectBase, which creates the protected officeModel at
 * connection and clears it at disconnection. Most callbacks cast the IDispatch argument to
 * IRibbonControl and pass its Id to officeModel. The model holds control metadata and resource
 * lookup, plus the IRibbonUI and task pane factory that Office hands over. Text and image getters
 * first read a resource key name from the control's metadata, then resolve that key to the
 * displayed value. Dropdown members are virtual and return fixed defaults that subclasses can
 * override.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Windows.Forms;
using Extensibility;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Office.Core;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Formatting;

namespace WELRINIX.Clients.Office.Common
{
	#region BaseAddIn Class

    public abstract class AddInBase : ConnectBase, IAddInBase, Microsoft.Office.Core.ICustomTaskPaneConsumer, Microsoft.Office.Core.IRibbonExtensibility
	{
		/// <summary>
		/// Tells Microsoft IDE that the add-in is ready to be disconnected. 
		/// </summary>
		/// <param name="RemoveMode"></param>
		/// <param name="custom"></param>
		public override void OnDisconnection(ext_DisconnectMode RemoveMode, ref System.Array custom)
		{
			// Only this callback delegates to ConnectBase, which clears officeModel. Ribbon
			// callbacks that arrive afterwards find the field null and fail inside their own try
			// blocks.
			try
			{
				base.OnDisconnection(RemoveMode, ref custom);
			}
            catch (Exception ex)
            {
                // HandleException receives false, then the bare throw rethrows the same exception
                // object with its original stack trace. The caller, Office through COM, still sees
                // the failure. Every catch block below follows this pattern.
                ex.HandleException(false);
                throw;
            }
		}

		/// <summary>
		/// This method returns an RibbonX xml main string
		/// </summary>
		/// <param name="ribbonId"></param>
		/// <returns></returns>
		public string GetCustomUI(string ribbonId)
		{
			try
			{
				// Office asks for the RibbonX XML per ribbon identifier, and the text comes
				// entirely from the model. Callback names in that XML must match the public method
				// names of this class.
				return officeModel.GetRibbon(ribbonId);
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}
		/// <summary>
		/// This method gets called when the ribbon element gets loaded by Excel. It stores a reference to the ribbon proxy
		/// </summary>
		/// <param name="ribbonControl"></param>
		public void OnRibbonLoad([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				// The as-cast yields null rather than throwing when the object is not an
				// IRibbonUI, and that null is stored as is.
				IRibbonUI ribbon = ribbonControl as IRibbonUI;
				officeModel.RibbonUI = ribbon;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }

		}

		/// <summary>
		/// Entry for the OnAction call back
		/// </summary>
		/// <param name="ribbonControl"></param>
		public void OnRibbonAction([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				// The control is not checked here; a failed cast hands null to the model.
				var control = ribbonControl as IRibbonControl;
				officeModel.OnRibbonAction(control);
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        /// <summary>
        /// Entry for the OnAction call back
        /// </summary>
        /// <param name="ribbonControl"></param>
        public virtual void OnDropdownAction([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, string selectedId, int selectedIndex)
        {
            try
            {
				var control = ribbonControl as IRibbonControl;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

		/// <summary>
		/// Entry for the OnAction2 call back
		/// </summary>
		/// <param name="ribbonControl"></param>
        public virtual void OnRibbonAction2([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, bool pressed)
		{
			try
			{
				// Toggle callbacks share OnRibbonAction's model entry point, which receives only
				// the control.
				var control = ribbonControl as IRibbonControl;
				officeModel.OnRibbonAction(control);
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

		/// <summary>
		/// This method returns the enabled property of the button
		/// </summary>
		/// <param name="ribbonControl"></param>
		/// <returns></returns>
		public Boolean GetRibbonControlEnabled([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
				// If the argument is not an IRibbonControl, control is null and reading control.Id
				// throws NullReferenceException, which then goes through the catch below. The same
				// holds in every getter here that reads control.Id.
				return officeModel.GetControlEnabled(control.Id);
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        /// <summary>
        /// This method returns the visible property of the menu item
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <returns></returns>
        public virtual Boolean GetRibbonControlVisible([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                // Only a Tag exactly equal to "contextMenu" (ordinal, case-sensitive) uses the
                // context-menu visibility rule; any other tag, including null, uses the ribbon
                // rule. For example, a context-menu button's Id goes to GetContextControlVisible.
                return control.Tag == "contextMenu" ? officeModel.GetContextControlVisible(control.Id) : officeModel.GetControlVisible(control.Id);

			}
			catch (Exception ex)
			{
				ex.HandleException(false);
				throw;
			}
		}

		/// <summary>
		/// The label is found in two steps: the control's LabelName is a key, and
		/// GetUserInterfaceElement turns that key into the value Office shows. The image,
		/// screentip, supertip and description getters follow the same key-then-lookup pattern,
		/// each with its own name property.
		/// </summary>
		public Object GetRibbonControlLabel([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
				var resourceKey = officeModel.GetControl(control.Id).LabelName;
				var value = officeModel.GetUserInterfaceElement(resourceKey);
				return value;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        /// <summary>
        /// The looked-up object is returned to Office unchanged, so it must be a type the ribbon
        /// accepts from an image callback.
        /// </summary>
        public virtual Object GetRibbonControlImage([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                var imageName = officeModel.GetControl(control.Id).ImageName;
                var value = officeModel.GetUserInterfaceElement(imageName);
                return value;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        public virtual Object GetRibbonControlScreentip([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                var screentipName = officeModel.GetControl(control.Id).ScreentipName;
                var value = officeModel.GetUserInterfaceElement(screentipName);
                return value;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        /// <summary>
        /// The base dropdown reports zero items, so Office requests no item labels or images until
        /// a subclass returns a larger count.
        /// </summary>
        public virtual Object GetDropdownItemCount([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
        {
            try
            {
                var count = 0;
                return count;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

        /// <summary>
        /// Builds a label from the index, e.g. index 2 gives "DynamicDropDownLabel2".
        /// </summary>
        public virtual Object GetDropdownItemLabel([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, int index)
        {
            try
            {
				var control = ribbonControl as IRibbonControl;
				var value = "DynamicDropDownLabel" + index.ToString();
				return value;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

        /// <summary>
        /// Child classes should override this method for evaluating and assigning image to
        /// the supplied index.
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual Object GetDropdownItemImage([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, int index)
        {
            return null;
        }

        /// <summary>
        /// Child classes should override this method for evaluating and assigning image width to
        /// the supplied index.
        /// </summary>
        /// <param name="ribbonControl"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual Object GetDropdownItemImageWidth([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, int index)
        {
            return null;
        }

        /// <summary>
        /// GetDropdownItemLabel is called virtually, so a subclass that overrides only the label
        /// also changes the screentip to match.
        /// </summary>
        public virtual Object GetDropdownItemScreentip([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl, int index)
        {
            var value = GetDropdownItemLabel(ribbonControl, index);
            return value;
        }

		public Object GetRibbonControlSupertip([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                var supertipName = officeModel.GetControl(control.Id).SupertipName;
                var value = officeModel.GetUserInterfaceElement(supertipName);
                return value;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        /// <summary>
        /// Unlike the text getters, Pressed is read straight from the control metadata with no
        /// resource lookup.
        /// </summary>
        public virtual Boolean GetRibbonControlPressed([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                var pressed = officeModel.GetControl(control.Id).Pressed;
                return pressed;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

		public Object GetRibbonControlDescription([MarshalAs(UnmanagedType.IDispatch)] Object ribbonControl)
		{
			try
			{
				var control = ribbonControl as IRibbonControl;
                var descriptionName = officeModel.GetControl(control.Id).DescriptionName;
                var value = officeModel.GetUserInterfaceElement(descriptionName);
                return value;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

        public virtual Boolean GetEmpowerDropdownVisibility([MarshalAs(UnmanagedType.IDispatch)]Object ribbonControl)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

        /// <summary>
        /// -1 lies outside any valid zero-based item index; with the base count of zero there is
        /// nothing to select.
        /// </summary>
        public virtual int GetDropdownSelectedIndex([MarshalAs(UnmanagedType.IDispatch)]Object ribbonControl)
        {
            try
            {
				return -1;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

        public virtual Boolean GetDropdownEnabled([MarshalAs(UnmanagedType.IDispatch)]Object ribbonControl)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when colors is null or empty or index is outside
        /// 0..Count-1. With three colors, index 2 gives colors[2].GetImage(), while 3 or -1 gives
        /// null.
        /// </summary>
        protected stdole.IPictureDisp GetColorImage(List<FormattingColor> colors, int index)
        {
            stdole.IPictureDisp image = null;
            if (colors != null
                && colors.Count > 0
                && index >= 0
                && index < colors.Count)
            {
                image = colors[index].GetImage();
            }
            return image;
        }

		#region ICustomTaskPaneConsumer Members
        /// <summary>
        /// Office supplies the task pane factory through this callback; storing it on the model
        /// lets custom task panes be created from it later.
        /// </summary>
        public void CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory taskPaneFactory)
		{
			try
			{
                officeModel.TaskPaneFactory = taskPaneFactory;
			}
            catch (Exception ex)
            {
                ex.HandleException(false);
                throw;
            }
		}

		#endregion
	}

	#endregion
}
