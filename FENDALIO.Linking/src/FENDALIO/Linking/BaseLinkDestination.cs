/*
 * Defines a shared base for a link from a source (an Excel range, an Excel chart or another source
 * type) to a destination, leaving insertion, update and navigation to subclasses. It also owns the
 * source validator. The validator is built lazily from LinkInfo.SourceType and cached in
 * _sourceValidator. Invalidate and Dispose release it, and the next access to SourceValidator
 * builds a new one. Validate is the main path: it checks the destination validator first, then
 * refreshes LinkInfo.Address and Sheet from the open or newly opened workbook, and then runs the
 * source validator. The outcome is stored in ValidationResult, and ValidationErrorMessage reads
 * the matching message.
 */
using System;
using System.Collections.Generic;
using MITEZA.Automators;
using MITEZA.Linking;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.UsageTracking;

namespace FENDALIO.Linking
{
	public abstract class BaseLinkDestination : ILinkDestination, IDisposable
	{
		/// <summary>
		/// Cached validator; it stays null until SourceValidator is first read, and it is disposed
		/// and reset to null by Invalidate and Dispose.
		/// </summary>
		protected SourceValidator _sourceValidator;
		/// <summary>
		/// Makes Dispose run only once; a second call returns at once.
		/// </summary>
		private bool _disposed = false;

		#region ILinkDestination Members

		public abstract DestinationType DestinationType { get; }

		public abstract string DisplayName { get; }

		public abstract string DisplayLocation { get; }

		public abstract string ThumbnailImage {get;}
		public abstract int ThumbnailIndex { get; }

		public abstract DocumentType DocumentType { get; }

		public abstract void Insert(bool withlink, float offset);

		public abstract void Update();
		public abstract void UpdateLinkInfo();

		public abstract void UpgradeLinkInfo();

		public abstract void Unlink();

		public abstract void GoToSource(UsageTrackingToken usageTrackingToken = null);
		public abstract void GoToDestination();

		public abstract ILinkDestination Clone();
		public virtual bool IsSendToAction { get; set; }

		public virtual LinkInfo LinkInfo { get; set; }

		public bool IsSourceValid
		{
			get
			{
				// Reading this may create a new validator through the SourceValidator getter, so
				// it reports that validator's current Result without running Validate.
				return (this.SourceValidator.Result == ValidationResult.Success);
			}
		}

		public virtual FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState PictureVisibility { get; set; }
		#endregion

		public virtual void DisposeImpl()
		{
		}

		public void Dispose()
		{
			// Guard set at the end of the method, so DisposeImpl and the validator cleanup run
			// once per instance.
			if (_disposed)
				return;

			// Subclass cleanup runs before the shared validator is released.
			DisposeImpl();

			if (_sourceValidator != null)
			{
				this._sourceValidator.Dispose();
				_sourceValidator = null;
			}

			_disposed = true;
		}
		public virtual SourceValidator SourceValidator
		{            
			get
			{
				// Lazy creation; after Invalidate or Dispose the next read builds a fresh
				// validator from the current LinkInfo.
				if(this._sourceValidator == null)
				{
					this._sourceValidator = this.GetSourceValidator();
				}

				return this._sourceValidator;
			}
		}

		private SourceValidator GetSourceValidator()
		{
			SourceValidator sourceValidator = null;

			// Excel maps to a range validator and ExcelChart to a chart validator; every other
			// source type gets the plain SourceValidator. LinkInfo must be set before the first
			// read, since it is dereferenced here.
			switch (this.LinkInfo.SourceType)
			{
				case SourceType.Excel:
					sourceValidator = new RangeSourceValidator(this.LinkInfo);
					break;
				case SourceType.ExcelChart:					
					sourceValidator = new ChartSourceValidator(this.LinkInfo);
					break;
				default:
					sourceValidator = new SourceValidator(this.LinkInfo);
					break;
			}

			return sourceValidator;
		}

		/// <summary>
		/// No destination check by default; subclasses override this to return a validator that
		/// Validate runs before the source check.
		/// </summary>
		public virtual Validator DestinationValidator
		{
			get
			{
				return null;
			}
		}

		public ValidationResult ValidationResult { get; set; }

		private string _validationErrorMessage;
		/// <summary>
		/// Priority order: a value set explicitly wins, then the message of a failing destination
		/// validator, and otherwise the source validator's message, even when that validator
		/// succeeded.
		/// </summary>
		public string ValidationErrorMessage
		{
			get
			{
				if (_validationErrorMessage != null)
					return _validationErrorMessage;

				if (this.DestinationValidator != null && this.DestinationValidator.Result != ValidationResult.Success)
				{
					return this.DestinationValidator.ErrorMessage;
				}

				return this.SourceValidator.ErrorMessage;
			}
			set
			{
				_validationErrorMessage = value;
			}
		}

		/// <summary>
		/// True only when the file is both from an external machine and from a cloud provider; the
		/// second check is skipped when the first fails.
		/// </summary>
		public bool IsLinkCloudEnabled()
		{
			if (CloudLinking.LinkIsFromExternalMachine(LinkInfo.FullFileName))
				if (CloudLinking.LinkIsFromCloudProvider(LinkInfo.FullFileName))
					return true;

			return false;
		}

		/// <summary>
		/// Both short Insert overloads end in the abstract Insert(withlink: true, offset), so
		/// Insert() equals Insert(true, 0.0f).
		/// </summary>
		public virtual void Insert()
		{
			this.Insert(0.0f);
		}

		public virtual void Insert(float offset)
		{
			this.Insert(true, offset);
		}

		public virtual void Invalidate()
		{
			// Disposes and drops the cached validator so the next Validate or SourceValidator read
			// starts from the current LinkInfo.
			if (this._sourceValidator != null)
			{
				this._sourceValidator.Dispose();
				this._sourceValidator = null;
			}
		}

		public virtual ValidationResult Validate()
		{
			// Dropping the old validator first makes the source check below use a new one built
			// after the address refresh.
			this.Invalidate();
			this.ValidationResult = ValidationResult.Success;

			// A failing destination check returns before the workbook is touched, so the source
			// address is left unchanged in that case.
			if (this.DestinationValidator != null)
			{
				this.DestinationValidator.Validate();
				this.ValidationResult = this.DestinationValidator.Result;
				if (this.ValidationResult != ValidationResult.Success)
				{
					return this.ValidationResult;
				}
			}

			// Refreshes LinkInfo.Address and Sheet from the workbook so the source validator
			// checks where the source is now; failures here are ignored and validation goes on
			// with the stored values.
			this.UpdateSourceAddress();
			this.SourceValidator.Validate();
			this.ValidationResult = this.SourceValidator.Result;

			return this.ValidationResult;
		}

		private void UpdateSourceAddress()
		{            
			// Any exception from opening the workbook or reading the range is swallowed, so
			// Validate never fails at this step.
			try
			{
				this.UpdateAddress();
			}
			catch (Exception)
			{                
			}
		}

		private void UpdateAddress()
		{
			// Gets the workbook already open in Excel, or opens it.
			var wb = ExcelComApiAutomator.GetFromContext().GetOrOpenFile(this.LinkInfo.FullFileName, false);

			if (this.LinkInfo.SourceType == SourceType.ExcelChart)
			{
				UpdateLinkInfoForChart(wb);
			}
			else
			{
				// Non-chart sources are found by the defined name in LinkInfo.Name; if no range is
				// returned, LinkInfo keeps its old Address and Sheet.
				using (var range = ExcelUtils.GetRangeFromName(wb, this.LinkInfo.Name))
				{
					if (range != null)
					{
						// Forces A1 notation so the stored Address is written as A1-style
						// references.
						range.Address.Format = FENDALIO.ExcelWrappers.Address.CellFormat.A1;
						this.LinkInfo.Address = range.Address.ToString(range.Address);
						this.LinkInfo.Sheet = range.Address.SheetPart;
					}
				}
			}
		}

		private void UpdateLinkInfoForChart(Workbook wb)
		{
			using (var sheets = wb.Worksheets)
			{
				// The chart is looked up on the sheet stored in LinkInfo.Sheet; if that sheet no
				// longer exists, nothing is updated.
				if (sheets.TryGetSheetByName(this.LinkInfo.Sheet, out Worksheet sh))
				{
					using (sh)
					{
						using (var app = wb.Application)
						{
							// DisplayAlerts is turned off while the chart's series ranges are
							// read, and the finally block puts the previous value back even if
							// that read throws.
							var previousDisplayAlert = app.DisplayAlerts;
							try
							{
								app.DisplayAlerts = false;
								using (var chart = GetSourceChart(sh))
								{
									// For charts, Address becomes the source ranges of the chart's
									// series rather than a single range.
									this.LinkInfo.Address = chart.GetSeriesSourceRanges();
									this.LinkInfo.Sheet = sh.Name;
								}
							}
							finally
							{
								app.DisplayAlerts = previousDisplayAlert;
							}
						}
					}
				}
			}
		}

		#region some common functionality

		protected virtual void UpdateSource()
		{
		}

		/// <summary>
		/// Disposes every non-null element and then empties the list; a null list is ignored.
		/// </summary>
		public static void Dispose(List<ILinkDestination> target)
		{
			if (target == null)
				return;

			foreach (var element in target)
			{
				if (element != null)
					element.Dispose();
			}

			target.Clear();
		}
		#endregion		

		public virtual void HighlightLinkDestination()
		{
			
		}

		public virtual bool UnHighlightLinkDestination()
		{
			return false;
		}

		public virtual bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction)
		{
			return false;
		}

		public virtual void ReadShapeCoordinates()
		{
			
		}

        private Chart GetSourceChart(Worksheet sh)
        {
            Chart result;
            // A name with an underscore is treated as a combined name; its parts and the stored
            // Address pick the chart. For example, "Chart 1_B2_H15_xlLine" is passed as four
            // parts. A name without an underscore is passed whole, with the source object GUID in
            // both cases.
            if (LinkInfo.Name.Split('_').Length > 1)
            {
                result = sh.GetEmbeddedChart(LinkInfo.Name.Split('_'), LinkInfo.Address, LinkInfo.SourceObjectGuid);
            }
            else
            {
                result = sh.GetEmbeddedChart(LinkInfo.Name, LinkInfo.SourceObjectGuid);
            }
            return result;
        }

    }

}
