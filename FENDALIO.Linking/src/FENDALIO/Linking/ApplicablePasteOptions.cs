using System;
using System.Diagnostics;
using System.Linq;
using System.Collections.Generic;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Interfaces;
using FENDALIO.Logging;

namespace FENDALIO.Linking
{
    ///<summary>
    ///This code implements a static singleton pattern for ApplicablePasteOptions using Double-Checked Locking
    ///One of the members implements lazy initialization 
    ///</summary>
    public class ApplicablePasteOptions
    {
        /// <summary>
        /// The last clipboard state seen, used to decide whether paste options changed.
        /// </summary>
        private List<SourceType> _previousSourceTypes = new List<SourceType>();
        private static ApplicablePasteOptions _default;
        private bool _anyPreviousSupportsPasteAsText;
        private bool _previousMultipleLinkInfos;

        //EnsureDefault() function ensures that we create the object (singleton) only on first use and is thread-safe (lazy initialization)
        private static void EnsureDefault()
        {
            if (_default == null)
            {
                lock (_sync)
                {
                    if (_default == null)
                    {
                        var newDefault = new ApplicablePasteOptions();
                        // The barrier keeps the fully built instance from being published before
                        // its constructor finishes.
                        System.Threading.Thread.MemoryBarrier();
                        _default = newDefault;
                    }
                }
            }
        }

        //Creates the singleton, which raises the initial clipboard event
        public static void Initialize()
        {
            EnsureDefault();
        }
        //each time we access this singleton property (e.g. ApplicablePasteOptions.Default), we must check whether the instance exists and if not then create a new instance (the constructor)
        //on subsequent accesses, since the EnsureDefault() function has already created the object instance, we can simply return the reference to the created instance.
        public static ApplicablePasteOptions Default
        {
            get
            {
                EnsureDefault();
                return _default;
            }
        }

        private ApplicablePasteOptions()
        {
            TraceLogger.Instance.Get(TraceCategory.Presentation).TraceEvent(TraceEventType.Warning, 139, "LanbeLio.Client.Presentation.ApplicablePasteOptions.ApplicablePasteOptions() - Enter");

            // On creation we want to fire the ApplicablePasteOptionsChanged event with the current data
            OnApplicablePasteOptionsChanged();

            // From here on every clipboard change raises the event.
            LinkClipboard.Instance.Subscribe(OnApplicablePasteOptionsChanged);

            TraceLogger.Instance.Get(TraceCategory.Presentation).TraceEvent(TraceEventType.Warning, 139, "LanbeLio.Client.Presentation.ApplicablePasteOptions.ApplicablePasteOptions() - Exit");
        }

        //ApplicablePasteOptionsChanged is raised when the link clipboard subscription reports a change in clipboard content
        public event EventHandler ApplicablePasteOptionsChanged;

        public void OnApplicablePasteOptionsChanged()
        {
                if (ApplicablePasteOptionsChanged != null)
                {
                    ApplicablePasteOptionsChanged(this, EventArgs.Empty);
                }
        }

        /// <summary>
        /// Compares the clipboard with the stored state and updates it; true means the paste
        /// options differ.
        /// </summary>
        public bool SourceTypesUpdated()
        {
            try
            {
                LinkInfo[] clipboardData = null;
                if (LinkClipboard.Instance.DataAvailable)
                    clipboardData = LinkClipboard.Instance.GetClipboardData<LinkInfo[]>();
                // If we cannot retrieve a valid link, return default with no paste options.
                if (clipboardData == null)
                {
                    var hadData = _previousSourceTypes.Any();
                    _previousSourceTypes = new List<SourceType>();
                    _anyPreviousSupportsPasteAsText = false;
                    _previousMultipleLinkInfos = false;
                    // An empty clipboard reports a change only if source types had been recorded
                    // before.
                    return hadData;
                }

                var newSourceTypes = clipboardData.Select(t => t.SourceType).Distinct();
                // Keep the stored value, so the hasMultipleLinks check below compares against
                // the previous clipboard state.
                var previousMultipleLinkInfos = _previousMultipleLinkInfos;
                // Inline text paste is allowed only when there is exactly one link that supports
                // it.
                var supportsPasteAsText = clipboardData.Any(t => t.CanPasteAsInlineText()) && clipboardData.Count() == 1;

                var hasMultipleLinks = clipboardData.Count() > 1;

                // Types are compared as sets; the same types in another order count as unchanged.
                if (newSourceTypes.Count() != _previousSourceTypes.Count ||
                    newSourceTypes.Intersect(_previousSourceTypes).Count() != newSourceTypes.Count() ||
                    supportsPasteAsText != _anyPreviousSupportsPasteAsText ||
                    hasMultipleLinks != previousMultipleLinkInfos)
                {
                    _previousSourceTypes = newSourceTypes.ToList();
                    _anyPreviousSupportsPasteAsText = supportsPasteAsText;
                    _previousMultipleLinkInfos = hasMultipleLinks;
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                TraceLogger.Instance.TraceEvent(
                    TraceEventType.Error,
                    TraceCategory.Paste,
                    TraceEventId.PasteCheck,
                    string.Format("ApplicablePasteOptions::SourceTypesUpdated() - Error checking if the source types on the clipboard have changed. Error: {0}", e.ToString()));
                // On error the change is not reported and the stored state is kept.
                return false;
            }
        }

        /// <summary>
        /// Lock object for creating the singleton.
        /// </summary>
        private static object _sync = new object();
    }
}
