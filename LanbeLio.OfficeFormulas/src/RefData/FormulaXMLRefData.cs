using FENDALIO.IO;
using System;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.XPath; //For IXPathNavigable
using System.IO;

// For getting setting from osettings
using FENDALIO.Settings;

// For working with File Paths
using FENDALIO.Utilities.Helper;

//user defined
using LanbeLio.Client;


namespace LanbeLio.OfficeFormulas.RefData
{
	/// <summary>
	/// Reference Data for FormulaXML.  
	/// Ideally this class would inherit from IStaticRefData, but because it has 
	/// custom logic to determine when the RefData is expired it needs to inherit from
	/// BaseRefData.  IStaticRefData inherits from IRefData, so if IRefData needs to change, 
	/// then this class can'be just IStaticRefData, it needs to inherit from IRefData instead.
	/// 
	/// <para>Note that the data is cached every time LoadXml is called from DownloadRefData()
	/// and this Cached copy is returned when GetModifiedDate is called which avoid an extra download for
	/// getting the same data i.e. once for GetModifiedDate and once for Data.</para>
	/// 
	/// <para>Throws any Exceptions if it fails at any stage</para>
	/// </summary>
	public class FormulaXMLRefData : Client.RefDataManager.BaseRefData<XmlDocument>, IRefData
	{
		#region PRIVATE MEMBERS

		#region PRIVATE PROPERTY _readerWriter

		private GlobalReaderWriterLock _mergedReaderWriter;

		private GlobalReaderWriterLock _propReaderWriter;

		private GlobalReaderWriterLock _publicReaderWriter;


		#endregion

		#endregion PRIVATE MEMBERS

		#region PROTECTED MEMBERS OVERRIDEN

		/// <summary>
		/// Merged File Download Location
		/// </summary>
		private static string MergedFormulaXmlPath
		{
			// The doubled semicolon is an empty statement and has no effect.
			get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "mergedformulas.xml");; }
		}

		private static string PropFormulaXmlPath
		{
			get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "propformulas.xml");; }
		}

		private static string PublicFormulaXmlPath
		{
			get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderMetadata, "formulas.xml");; }
		}

		/// <summary>
		/// Gets the ReaderWriterLock for RefDataManagement
		/// </summary>
		protected override GlobalReaderWriterLock ReaderWriterLock
		{
			get
			{
				if (this._mergedReaderWriter == null)
				{
					//inside of the function, the user's profile information is appended to make it a user-specific lock
					this._mergedReaderWriter = new GlobalReaderWriterLock("mergedformulas.xml", GlobalReaderWriterLock.LockType.UserLocal);
				}
				return this._mergedReaderWriter;
			}
		}

		private GlobalReaderWriterLock PropReaderWriter
		{
			get
			{
				if (this._propReaderWriter == null)
				{
					//inside of the function, the user's profile information is appended to make it a user-specific lock
					this._propReaderWriter = new GlobalReaderWriterLock("propformulas.xml", GlobalReaderWriterLock.LockType.UserLocal);
				}
				return this._propReaderWriter;
			}
		}
		private GlobalReaderWriterLock PublicReaderWriter
		{
			get
			{
				if (this._publicReaderWriter == null)
				{
					//inside of the function, the user's profile information is appended to make it a user-specific lock
					this._publicReaderWriter = new GlobalReaderWriterLock("formulas.xml", GlobalReaderWriterLock.LockType.UserLocal);
				}
				return this._publicReaderWriter;
			}
		}

		#endregion

		/// <summary>
		/// If there's no existing data for 205 and prop formulas, or the data is expired and we haven't been able to refresh with new data;
		/// In cases of the service being down at startup, we need to assure that this method continues to try.
		/// </summary>
		/// gets all refresh tasks except prop formulas since they're conditional based on their existence, and sets up the merge tasks if merging is necessary
		/// <param name="formulaExpired">whether or not formulas were expired</param>
		/// <param name="force"></param>
		/// <param name="tasks"></param>
		/// <param name="filePath"></param>
		/// <param name="refreshFunc"></param>
		/// <param name="mergeNeeded">whether a merge is needed</param>
		/// <returns></returns>
		private System.Threading.Tasks.Task<System.Xml.XmlDocument> GetFormulaXmlTask(bool formulaExpired, Boolean force, string filePath, Func<XmlDocument> refreshFunc, ref bool mergeNeeded, GlobalReaderWriterLock rwLock)
		{
			// Any of these three conditions forces a download, and mergeNeeded is set so that the
			// merged file is rebuilt. The flag is only ever set to true here, never cleared.
			if (force || formulaExpired || !File.Exists(filePath))
			{
				mergeNeeded = true;
				// The task is created unstarted; the caller starts it only when a merge will run.
				return new System.Threading.Tasks.Task<XmlDocument>(refreshFunc);
			}
			else
			{
				return new System.Threading.Tasks.Task<XmlDocument>(() =>
				{
					try
					{
						var doc = new System.Xml.XmlDocument();
						// The lock is acquired inside the try, so if AcquireReaderLock itself
						// throws, the finally block still calls ReleaseReaderLock.
						rwLock.AcquireReaderLock();
						doc.Load(filePath);
						return doc;
					}
					finally
					{
						rwLock.ReleaseReaderLock();
					}
				});
			}
		}

		/// <summary>
		/// Gets references data asynchronously
		/// </summary>
		/// <param name="force">Whether or not to force a refresh</param>
		/// <returns></returns>
		protected override System.Threading.Tasks.Task<XmlDocument> GetRefDataImpl(bool force)
		{

			bool mergeNeeded = false;

			Task<System.Xml.XmlDocument> publicFormulaTask = null;
			Task<System.Xml.XmlDocument> propFormulaTask = null;
			// Both tasks must be built before mergeNeeded is tested, because each call may set it.
			// Changed capabilities expire both catalogs.
			publicFormulaTask = GetFormulaXmlTask(FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired || Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged, force, PublicFormulaXmlPath, DownloadPublicFormulas, ref mergeNeeded, PublicReaderWriter);
			propFormulaTask = GetFormulaXmlTask(FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired || Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged, force, PropFormulaXmlPath, DownloadPropFormulas, ref mergeNeeded, PropReaderWriter);

			//if we need to merge, then this Task merges after the two tasks complete
			if (mergeNeeded || !File.Exists(MergedFormulaXmlPath))
			{
				publicFormulaTask.Start();
				propFormulaTask.Start();
				// tasks[0] is the public catalog and tasks[1] the proprietary one, matching the
				// argument order of MergePropFormulaXML. A download failure surfaces through
				// .Result as an AggregateException.
				return Task<System.Xml.XmlDocument>.Factory.ContinueWhenAll(new Task<System.Xml.XmlDocument>[] {publicFormulaTask, propFormulaTask}, tasks => this.MergePropFormulaXML(tasks[0].Result, tasks[1].Result));
			}
			// When no merge is needed, the two unstarted source tasks are simply abandoned and the
			// merged file is read from disk.
			return Task<System.Xml.XmlDocument>.Factory.StartNew(GetFormulaXmlFromFile);

		}



		/// <summary>
		/// Validate if All the conditions are there to using the Cached Data Manager
		/// </summary>
		protected override bool CachedDataInvalid
		{
			get 
			{
				// Uses the same conditions as GetRefDataImpl, plus the merged file having to
				// exist.
				if (File.Exists(MergedFormulaXmlPath) == false) 
					return true;
				if (FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioFormulasExpired)
					return true;
				if (FENDALIO.Settings.CoreSettings.Instance.LegacyLanbeLioPropFormulasExpired)
					return true;
				if (Client.Permissions.OfficeItemPermissionManager.Default.CapabilitiesChanged)
					return true;
				return false; 
			}
		}

		/// <summary>
		/// Returns the type of RefData - FormulaBuilderAll
		/// </summary>
		protected override LanbeLio.Client.RefDataType RefDataType
		{
			get { return LanbeLio.Client.RefDataType.FormulaBuilderAll; }
		}


		#region PRIVATE FUNCTIONS
		/// <summary>
		/// Clears all formula information in cache and re-download the data from IQ
		/// </summary>
		/// <returns></returns>
		private XmlDocument DownloadPublicFormulas()
		{
			try
			{
				// The old file is deleted under the writer lock, so a failed download leaves no
				// stale public catalog behind.
				this.PublicReaderWriter.AcquireWriterLock();
				//if file just exists, delete it
				if (File.Exists(PublicFormulaXmlPath))
					File.Delete(PublicFormulaXmlPath);
				const ExcelLinkId quickId = ExcelLinkId.XLGetFormulasWww;
				System.Xml.XmlDocument xmlDoc = DownloadRefData(quickId);
				xmlDoc.Save(PublicFormulaXmlPath);
				return xmlDoc;
			}
			finally
			{
				this.PublicReaderWriter.ReleaseWriterLock();
			}
		}

		private XmlDocument DownloadPropFormulas()
		{
			try
			{
				this.PropReaderWriter.AcquireWriterLock();
				//if file just exists, delete it
				if (File.Exists(PropFormulaXmlPath))
					File.Delete(PropFormulaXmlPath);

				const ExcelLinkId quickId = ExcelLinkId.XLGetPropFormulasWww;
				XmlDocument doc = DownloadRefData(quickId);
				// The proprietary catalog may be null; in that case no file is written, and the
				// merge then keeps only the public catalog.
				if (doc != null)
					doc.Save(PropFormulaXmlPath);

				return doc;
			}
			finally
			{
				this.PropReaderWriter.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Load File XML data from local cached file and return it
		/// </summary>
		/// <returns></returns>
		private XmlDocument GetFormulaXmlFromFile()
		{
			try
			{
				var doc = new System.Xml.XmlDocument();
				ReaderWriterLock.AcquireReaderLock();
				doc.Load(MergedFormulaXmlPath);
				return doc;
			}

			finally
			{
				ReaderWriterLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Proprietary children are appended into the public document itself, which is then saved
		/// as the merged file and returned.
		/// </summary>
		private XmlDocument MergePropFormulaXML(XmlDocument formulaXML, XmlDocument propFormulaXML)
		{
			if (propFormulaXML != null)
			{
				// Create Navigators for each XmlDocument we need to validate against.
				IXPathNavigable formulaDoc = formulaXML;
				XPathNavigator formulaNav = formulaDoc.CreateNavigator();

				IXPathNavigable propFormulaDoc = propFormulaXML;
				XPathNavigator propFormulaNav = propFormulaDoc.CreateNavigator();

				bool navGo = false;
				bool propNavGo = false;

				// Two steps move from the document to the root element and then to its first
				// child. If either step fails, no merge happens but the public catalog is still
				// saved.
				if (formulaNav.MoveToFirstChild())
				{
					if (formulaNav.MoveToFirstChild())
					{
						navGo = true;
					}
				}

				if (propFormulaNav.MoveToFirstChild())
				{
					if (propFormulaNav.MoveToFirstChild())
						propNavGo = true;
				}

				//if we are able to move into the transform document then move into the namespace.
				if (navGo)
				{
					//if we are able to move into the input document then move into the namespace.
					if (propNavGo)
					{
						// Nested loop. For each section of the public catalog, every proprietary
						// section is scanned; when the names match, the proprietary children are
						// appended. The Tabs section is merged one level deeper, matched by name
						// attribute.
						while (true)
						{
							if (formulaNav.Name != "Tabs")
							{
								if (propFormulaNav.Name == formulaNav.Name)
								{
									CopyElements(formulaNav, propFormulaNav);
								}
							}
							else
							{
								// check if the XmlDocument has nested elements to be parsed
								if (formulaNav.Name == "Tabs")
								{
									if (propFormulaNav.Name == formulaNav.Name)
									{
										CopyDeeperElements(formulaNav, propFormulaNav);
									}
								}

							}
							// Move to the next element in both the input and transformation document
							// Hold on to the current element of the propFormula document
							if (!propFormulaNav.MoveToNext())
							{
								// when the propFormula document hits its last element, we release the 
								// transformation document back to its first element
								propFormulaNav.MoveToParent();
								// Rewinds the proprietary navigator to its first section before
								// the public navigator advances.
								propFormulaNav.MoveToFirstChild();

								// Move to the next element / attribute of the formulaDoc
								// If formula doc returns false we are at the end of our source document
								// so break the loop
								if (!formulaNav.MoveToNext())
								{
									break;
								}
							}

						} // end while
					} //end if propNavGo
				} // end if navGo
			} //end if propFormulaXml

				SaveMergedXML(formulaXML);
				return formulaXML;
		}

		private void CopyElements(XPathNavigator formulaNav, XPathNavigator propFormulaNav)
		{
			if (propFormulaNav.MoveToFirstChild())
			{
				do
				{
					// AppendChild copies the current proprietary node under the current public
					// node; the proprietary document is not modified.
					formulaNav.AppendChild(propFormulaNav);
				} while (propFormulaNav.MoveToNext());

				// move back to the parent of the current element we are comparing to
				propFormulaNav.MoveToParent();
			}
		}

		private void CopyDeeperElements(XPathNavigator formulaNav, XPathNavigator propFormulaNav)
		{
			bool fGo = false;
			bool pfGo = false;

			if (formulaNav.MoveToFirstChild())
			{
				fGo = true;
			}

			if (propFormulaNav.MoveToFirstChild())
			{
				pfGo = true;
			}
			else		// move back up one if propFormula element is empty
			{
				// With no proprietary children, the public navigator is returned to its Tabs
				// element so the outer loop continues from it.
				formulaNav.MoveToParent();
			};

			if (fGo)
			{
				if (pfGo)
				{
					// There will be attributes in the formula doc that don't have a corresponding 
					// attribute in the propformula doc, this check will ignore those and append valid elements
					// and move through the appropriate iterations
					while (true)
					{
						// Tabs are paired by their name attribute. Two elements that both lack the
						// attribute compare equal, since each returns an empty string.
						if (propFormulaNav.GetAttribute("name", "") == formulaNav.GetAttribute("name", ""))
						{
							CopyElements(formulaNav, propFormulaNav);
						}
						// getting  the next node of the propFormula doc
						if (!propFormulaNav.MoveToNext())
						{
							//if no more elements, then we want to reset the propFormula nav and get to
							// the next node before starting the next loop
							propFormulaNav.MoveToParent();
							propFormulaNav.MoveToFirstChild();
							// some logic here, if no more nodes of the propFormula doc and there aren't any of 
							// the formula doc then break this loop
							if (!formulaNav.MoveToNext())
							{
								break; 
							}
						}


					}
					// move back up a level for each nav before exiting the loop
					formulaNav.MoveToParent();
					// Both navigators end back on their Tabs elements, as the caller's loop
					// expects.
					propFormulaNav.MoveToParent();
				} //end if pfGo
			} // end if fGo
		}

		private void SaveMergedXML(System.Xml.XmlDocument mergedFile)
		{
			try
			{
				// The merged file is replaced under the merged-file lock, which is the same lock
				// GetFormulaXmlFromFile reads under.
				ReaderWriterLock.AcquireWriterLock();
				//if file just exists, delete it
				if (File.Exists(MergedFormulaXmlPath))
					File.Delete(MergedFormulaXmlPath);

				//save the file
				mergedFile.Save(MergedFormulaXmlPath);
			}
			finally
			{
				ReaderWriterLock.ReleaseWriterLock();
			}
		}
		#endregion
		/// <summary>
		/// This function will return the DateTime coresponding to the Last Write time of the file
		/// from the local cache.
		/// 
		/// <para>It doesn't actually need to Download or 
		/// do the normal default actions, because the static RefData is already cached by the consumer)</para>
		/// </summary>
		/// <returns>Date Time of the last download</returns>
		public override DateTime GetRefDataModifiedDate()
		{
			//Return the Min Date if there's no cached File
			if (File.Exists(MergedFormulaXmlPath) == false) return DateTime.MinValue;
			// UTC write time of the merged file stands in for the download time; a missing file
			// gives MinValue so the data counts as oldest.
			return File.GetLastWriteTimeUtc(MergedFormulaXmlPath);
		}
	} // end class FormulaXMLRefData
} // end namespace RefData
