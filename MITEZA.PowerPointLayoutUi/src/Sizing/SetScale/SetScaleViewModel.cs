using System;
using System.Windows;
using System.Windows.Input;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;

namespace MITEZA.PowerPointLayoutUi.Sizing.SetScale
{
	/// <summary>
	/// View model for the set-scale panel: the adapter does the proportional math and this class
	/// only copies back the dimension it did not edit.
	/// </summary>
	public class SetScaleViewModel : NotifyPropertyChanged, IDisposable
	{
		#region Members

		private IPresentationToolsAdapter _adapter;
		private static readonly double _invalidHeightWidthDimension = 0;
		private SetScaleShapeViewModel _currentlySelectedShape;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor for SetScaleViewModel
		/// </summary>
		/// <param name="adapterFactory"></param>
		public SetScaleViewModel(IAdapterFactory<IPresentationToolsAdapter> adapterFactory)
		{
			this._adapter = adapterFactory.CreateAdapter();
			// Loaded before the commands exist, so the shape and its validator are in place before
			// any binding can fire a command.
			this.CurrentlySelectedShape = this.GetPreselectedShape();
			this.SetHeightCommand = new RelayCommand<object>(this.SetHeight);
			this.SetWidthCommand = new RelayCommand<object>(this.SetWidth);
			this.SetLockAspectRatioCommand = new RelayCommand<object>(this.SetLockAspectRatio);
		}

		#endregion

		#region Properties

		public SetScaleShapeViewModel CurrentlySelectedShape
		{
			get { return this._currentlySelectedShape; }
			set
			{
				if (this._currentlySelectedShape != value)
				{
					this._currentlySelectedShape = value;

					if (this._currentlySelectedShape != null)
					{
						// Each newly assigned shape gets a fresh validator, because one parsed
						// from JSON arrives without one.
						this._currentlySelectedShape.Validator = new SetScaleValidator();
					}

					this.OnPropertyChanged("CurrentlySelectedShape");
				}
			}
		}

		/// <summary>
		/// Command property indicating user wants to set scaled height
		/// </summary>
		public ICommand SetHeightCommand { get; set; }

		/// <summary>
		/// Command property indicating user wants to set scaled width
		/// </summary>
		public ICommand SetWidthCommand { get; set; }

		/// <summary>
		/// Command property indicating user wants to turn on/off lock aspect ratio
		/// </summary>
		public ICommand SetLockAspectRatioCommand { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Set the scaled height of the selected shape and the width scaled proportionately to the set height
		/// </summary>
		/// <param name="obj"></param>
		private void SetHeight(object obj)
		{
			// A height of zero or less is not sent to the adapter, so the other dimension is never
			// scaled from an empty value.
			if (this.IsValidShape(this.CurrentlySelectedShape.ScaleHeight))
			{
				var widthHeightJson = JsonUtilities.ToJson(this.CurrentlySelectedShape);
				SetScaleShapeViewModel result = JsonUtilities.ParseJson<SetScaleShapeViewModel>(this._adapter.SetScaleHeight(widthHeightJson));

				// Only the width is taken from the result, so the height the user typed stays as
				// entered.
				this.CurrentlySelectedShape.ScaleWidth = result.ScaleWidth;
			}
		}

		/// <summary>
		/// Set the scaled width of the selected shape and the height scaled proportionately to the set width
		/// </summary>
		/// <param name="obj"></param>
		private void SetWidth(object obj)
		{
			if (this.IsValidShape(this.CurrentlySelectedShape.ScaleWidth))
			{
				var widthHeightJson = JsonUtilities.ToJson(this.CurrentlySelectedShape);
				SetScaleShapeViewModel result = JsonUtilities.ParseJson<SetScaleShapeViewModel>(this._adapter.SetScaleWidth(widthHeightJson));

				// Only the height is taken from the result, so the width the user typed stays as
				// entered.
				this.CurrentlySelectedShape.ScaleHeight = result.ScaleHeight;
			}
		}

		/// <summary>
		/// Check if height or width is more than 0
		/// </summary>
		/// <param name="heightWidthDimension"></param>
		private bool IsValidShape(float heightWidthDimension)
		{
			// The limit is exclusive: 0 is rejected and 0.1 is accepted.
			return heightWidthDimension > _invalidHeightWidthDimension;
		}

		/// <summary>
		/// Pass the lock aspect ratio submitted by the user to the adapter
		/// </summary>
		/// <param name="obj"></param>
		private void SetLockAspectRatio(object obj)
		{
			// Nothing is sent while no shape is loaded or the lock state is unset.
			if (this.CurrentlySelectedShape != null && this.CurrentlySelectedShape.LockAspectRatio != null)
			{
				var lockAspectRatioJson = JsonUtilities.ToJson(this.CurrentlySelectedShape.LockAspectRatio);
				this._adapter.SetLockAspectRatio(lockAspectRatioJson);
			}
		}

		/// <summary>
		/// Gets the previous preselected shape after the window opens
		/// </summary>
		private SetScaleShapeViewModel GetPreselectedShape()
		{
			var preselectedShape = this._adapter.GetDefaultScaleInfoWpf();
			return JsonUtilities.ParseJson<SetScaleShapeViewModel>(preselectedShape);
		}

		#endregion

		#region IDisposable Implementation

		/// <summary>
		/// IDisposable implementation
		/// </summary>
		public void Dispose()
		{
			this.DisposeAdapter();
		}

		/// <summary>
		/// Dispose of the adapter, if necessary
		/// </summary>
		private void DisposeAdapter()
		{
			var disposable = this._adapter as IDisposable;

			if (disposable != null)
			{
				disposable.Dispose();
				// Cleared only when the adapter was disposable; otherwise the reference is kept.
				this._adapter = null;
			}
		}
		#endregion
	}
}
