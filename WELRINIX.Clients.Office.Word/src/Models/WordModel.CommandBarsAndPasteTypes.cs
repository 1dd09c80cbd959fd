/*
 * Declares part of the Word model shared by Word views. It holds the Word application object, the
 * default paste format choices, and lookup tables for command bar popups, buttons and the action
 * name tied to each button. It also imports a native call for the active window.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Modeling;
using WELRINIX.Services.Common.Client.Json;
using MessageBox = System.Windows.Forms.MessageBox;

namespace WELRINIX.Clients.Office.Word.Models {
   /// <summary>
   /// The model that is shared among all views regarding Word.
   /// </summary>
   public partial class WordModel : OfficeModel, IWordModel {
      /// <summary>
      /// The setter is private, so only WordModel code can replace the Word application reference.
      /// </summary>
      public Microsoft.Office.Interop.Word.Application Word { get; private set; }

      public enum DefaultPasteType {
         Text,
         Picture,
         Table
      }

      /// <summary>
      /// This is an explicit interface implementation that only forwards to the OfficeModel
      /// version, so it is reachable only through an IWordModel reference.
      /// </summary>
      void IWordModel.SecuritySynchronizationComplete() {
         base.SecuritySynchronizationComplete();
      }

      private readonly Dictionary<string, CommandBarPopup> commandBars;
      private readonly Dictionary<string, CommandBarButton> commandBarButtons;
      private readonly Dictionary<string, string> commandBarButtonActionMap;

      /// <summary>
      /// Win32 GetActiveWindow returns the handle of the active window attached to the calling
      /// thread's message queue, or zero if there is none.
      /// </summary>
      [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
      private static extern IntPtr GetActiveWindow();
   }
}
