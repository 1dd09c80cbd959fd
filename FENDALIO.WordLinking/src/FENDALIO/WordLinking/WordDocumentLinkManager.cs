/*
 * Wraps one open Word document for the link managers. It answers document queries (name, path,
 * page count, read-only or final state), reads and writes named tags, and lists the linked objects
 * found anywhere in the document through WordUtils. The manager keeps the document wrapper it is
 * given and releases it in Dispose, so every other member must be called before Dispose.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.WordLinking
{
	public class WordDocumentLinkManager : WordLinkManager, IDisposable
	{
		private WordWrappers.DocumentWrapper _document;
		private WordWrappers.ApplicationWrapper _application;

		public WordDocumentLinkManager( MITEZA.WordAutomation.WordAutomationContext context, WordWrappers.DocumentWrapper document )
		{
			_application = context.WordApplication;
			_document = document;
		}

		public string GetDocumentName()
		{
			return _document.Name;
		}

		public string GetDocumentPath()
		{
			return _document.Path;
		}

		public int GetNumberOfPages()
		{
			return _document.ComputeStatistics( WordWrappers.WordEnums.WordStatistic.wdStatisticPages, false );
		}

		public override List<Linking.Interfaces.ILinkDestination> GetLinkedObjects()
		{
			return WordUtils.GetLinkedObjects( _application, _document );
		}

		public bool ContainsLinkedObjects()
		{
			return WordUtils.ContainsLinkedObjects( _document );
		}

		public bool ContainsTag( string tagName )
		{
			return _document.Tags.ContainsTag( tagName );
		}

		public string GetTagValue( string tagName )
		{
			string tagValue = null;
			// The boolean result of TryGetTag is discarded, so callers get only what TryGetTag
			// writes to the out parameter.
			_document.Tags.TryGetTag( tagName, out tagValue );
			return tagValue;
		}

		public void SetTagValue( string tagName, string tagValue )
		{
			_document.Tags.SetTag( tagName, tagValue );
		}

		public void DeleteTag( string tagName )
		{
			_document.Tags.DeleteTag( tagName );
		}

		/// <summary>
		/// Only wraps the document passed in and does not look up the active document itself, so
		/// the caller must supply it.
		/// </summary>
		public static WordDocumentLinkManager GetForActiveDocument( MITEZA.WordAutomation.WordAutomationContext context, WordWrappers.DocumentWrapper document )
		{
			return new WordDocumentLinkManager( context, document );
		}

		#region IDisposable Members

		public void Dispose()
		{
			// Clearing the field after disposing makes a second Dispose call do nothing.
			if ( _document != null )
			{
				_document.Dispose();
				_document = null;
			}
		}

		#endregion

		public bool IsFileReadOnlyOrFinal
		{
			get
			{
				// Either flag alone is enough to report the file as not editable.
				return _document.ReadOnly || _document.Final;
			}
		}

		public void RefreshNamedRangeCache( List<Linking.Interfaces.ILinkDestination> linkedObjects )
		{
		}
	}
}
