/*
 * Wraps a PowerPoint Shapes collection and hands out pooled wrappers for its shapes, ranges,
 * tables, charts and placeholders. Both creation paths, a reused pooled instance or a new one, run
 * EnsureShapesAreValid, which reads each shape's Parent and cuts and re-pastes any shape where
 * that read throws. AddTable creates at most MAX_AS_NEW_TABLE rows and columns at once and then
 * adds the remainder through the row and column wrappers. The indexer is zero-based over
 * PowerPoint's one-based collection.
 */
using Microsoft.Office.Interop.PowerPoint;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MITEZA.Localization;
using System;
using FENDALIO.ComWrappers;
using Table = Microsoft.Office.Interop.PowerPoint.Table;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
	public class ShapesWrapper : ComWrapper<Shapes>, IEnumerable<ShapeWrapper>, IEnumerableComWrapper<ShapeWrapper>
	{
		/// <summary>
		/// Largest row or column count passed directly to the COM AddTable call; bigger requests
		/// are grown afterwards in AddTable.
		/// </summary>
		public const int MAX_AS_NEW_TABLE = 75;

		public static ShapesWrapper CreateWrapper(Shapes wrappedObject)
		{
			ShapesWrapper result = WrapperPoolsManager.GetWrapper(typeof(ShapesWrapper)) as ShapesWrapper;
			if (result != null)
			{
				result.Initialize(wrappedObject);
				// A pooled instance does not go through the constructor, so the validity pass is
				// repeated here to match the constructor path.
				result.EnsureShapesAreValid(wrappedObject);
			}
			else
			{
				result = new ShapesWrapper(wrappedObject);
			}
			return result;
		}
		private ShapesWrapper(Shapes wrappedObject)
			: base(wrappedObject)
		{
			this.EnsureShapesAreValid(wrappedObject);
		}

		private void EnsureShapesAreValid(Shapes shapes)
		{
			// Each Parent read in the loop is registered with this manager, which disposes of them
			// when the using block ends.
			using (ComObjectLifetimeManager lifetime = new ComObjectLifetimeManager())
			{
				foreach (Shape shape in shapes)
				{
					try
					{
						// Reading Parent is the probe: when it throws, the catch removes the shape
						// to the clipboard and pastes it back into this same collection.
						lifetime.Add(shape.Parent); //private wrappers automatically keep track and delay releasing of their parents, no need to keep the references
					}
					catch
					{
						//nonfunctional shape apparently. warm it up.
						shape.Cut();
						// The ShapeRange returned by Paste is not kept.
						shapes.Paste();
					}
				}
			}
		}

		/// <summary>
		/// Gets the number of contained shapes.
		/// </summary>
		public int Count
		{
			get { return WrappedObject.Count; }
		}

		/// <summary>
		/// Retrieves a shape range from this collection's shapes.
		/// </summary>
		/// <param name="index">List of names or indices identifying shapes to include.</param>
		/// <returns></returns>
		public ShapeRangeWrapper Range(object index)
		{
			return ShapeRangeWrapper.CreateWrapper(WrappedObject.Range(index));
		}

		/// <summary>
		/// Add a textbox to the shapes.
		/// </summary>
		/// <returns>The shape added.</returns>
		public ShapeWrapper AddTextbox(OfficeWrapperEnums.MsoTextOrientation Orientation, float Left, float Top, float Width, float Height)
		{
			return ShapeWrapper.CreateWrapper(WrappedObject.AddTextbox((Microsoft.Office.Core.MsoTextOrientation)Orientation, Left, Top, Width, Height));
		}

		/// <summary>
		/// Add a table to the shapes.
		/// </summary>
		/// <returns>The shape added.</returns>
		public TableWrapper AddTable(int row, int col, float left = -1, float top = -1, float width = -1, float height = -1)
		{
			// Each dimension is checked against the cap on its own, giving four cases. Example:
			// 100 rows and 10 columns creates a 75 by 10 table, then AddRows(25) brings it to 100
			// by 10.
			if (row <= MAX_AS_NEW_TABLE && col <= MAX_AS_NEW_TABLE)
				return TableWrapper.CreateWrapper(WrappedObject.AddTable(row, col, left, top, width, height).Table);
			else if ((row > MAX_AS_NEW_TABLE) && (col <= MAX_AS_NEW_TABLE))
			{
				TableWrapper retVal = TableWrapper.CreateWrapper(WrappedObject.AddTable(MAX_AS_NEW_TABLE, col, left, top, width, height).Table);
				using (RowsWrapper rows = retVal.Rows)
				{
					rows.AddRows(row - MAX_AS_NEW_TABLE);
				}
				return retVal;
			}
			else if (row <= MAX_AS_NEW_TABLE && col > MAX_AS_NEW_TABLE)
			{
				// Example: 20 rows and 80 columns creates 20 by 75, then AddColumns(5).
				TableWrapper retVal = TableWrapper.CreateWrapper(WrappedObject.AddTable(row, MAX_AS_NEW_TABLE, left, top, width, height).Table);
				using (ColumnsWrapper columns = retVal.Columns)
				{
					columns.AddColumns(col - MAX_AS_NEW_TABLE);
				}
				return retVal;
			}
			else
			{
				// Both dimensions exceed the cap. Example: 80 rows and 90 columns creates 75 by
				// 75, then adds 5 rows and 15 columns.
				TableWrapper retVal = TableWrapper.CreateWrapper(WrappedObject.AddTable(MAX_AS_NEW_TABLE, MAX_AS_NEW_TABLE, left, top, width, height).Table);
				using (RowsWrapper rows = retVal.Rows)
				using (ColumnsWrapper cols = retVal.Columns)
				{
					rows.AddRows(row- MAX_AS_NEW_TABLE);
					cols.AddColumns(col - MAX_AS_NEW_TABLE);
				}
				return retVal;
			}
		}

		/// <summary>
		/// Add an OLE object to the shapes.
		/// </summary>
		/// <returns>The shape added.</returns>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Microsoft.Office.Interop.PowerPoint.Shapes.AddOLEObject(System.Single,System.Single,System.Single,System.Single,System.Object,System.Object,Microsoft.Office.Core.MsoTriState,System.Object,System.Object,System.Object,Microsoft.Office.Core.MsoTriState)")]
		public ShapeWrapper AddOLEObject(string classType, float left, float top, float width, float height)
		{
			return ShapeWrapper.CreateWrapper(WrappedObject.AddOLEObject(left, top, width, height, classType));
		}

		/// <summary>
		/// Allows reading individual shape wrappers using the indexer ([] operator)
		/// </summary>
		public ShapeWrapper this[int index]
		{
			get
			{
				// Valid indices run from 0 to Count - 1; with Count 3, index 3 or -1 throws before
				// any COM access.
				if (index < 0 || index > this.Count - 1)
				{
					throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, ResourceStrings.Shapes));
				}
				else
				{
					return ShapeWrapper.CreateWrapper(WrappedObject[index + 1]);//PPT indexing starts at 1
				}
			}
		}

		/// <summary>
		/// Retrieves a normal enumerator.
		/// </summary>
		public IEnumerator<ShapeWrapper>  GetEnumerator()
		{
			// The enumerator is built over this wrapper rather than the raw COM collection, so it
			// yields ShapeWrapper instances.
			return new ComWrapperEnumerator<ShapeWrapper>(this);
		}

		/// <summary>
		/// Retrieves a normal enumerator (we do not bother too much with this, since it has to return an object.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public ShapeWrapper AddChart()
		{
			return ShapeWrapper.CreateWrapper(WrappedObject.AddChart());
		}

		public ShapeWrapper AddChart(OfficeWrapperEnums.ExcelChartType chartType, float left, float top, float width, float height)
		{
			// For xlChartTypeMissing no type argument is sent; the named arguments pass only
			// position and size, leaving the type to the interop default.
			if (chartType == OfficeWrapperEnums.ExcelChartType.xlChartTypeMissing)
			{
				return ShapeWrapper.CreateWrapper(WrappedObject.AddChart(Left: left, Top: top, Width: width, Height: height));
			}
			else
			{
				return ShapeWrapper.CreateWrapper(WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, left, top, width, height));
			}
		}

		public ShapeWrapper AddChart(OfficeWrapperEnums.ExcelChartType chartType, float width, float height)
		{
			// Left and top are passed as -1, the same values AddTable uses for its defaults.
			return ShapeWrapper.CreateWrapper(WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, -1, -1, width, height));
		}

		public ShapeWrapper AddShape(OfficeWrapperEnums.AutoShapeType shapeType, float left, float top, float width, float height)
		{
			return ShapeWrapper.CreateWrapper(
				WrappedObject.AddShape((Microsoft.Office.Core.MsoAutoShapeType)shapeType, left, top, width, height));
		}

		public ShapeRangeWrapper Paste()
		{
			// Pastes the clipboard into this collection and wraps the resulting range.
			return ShapeRangeWrapper.CreateWrapper(WrappedObject.Paste());
		}

		public void SelectAll()
		{
			WrappedObject.SelectAll();
		}

		public PlaceholdersWrapper Placeholders
		{
			get { return PlaceholdersWrapper.CreateWrapper(WrappedObject.Placeholders); }
		}

		public ShapeWrapper AddPlaceholder(EnumsWrapper.PPTPlaceholderType placeholderType, float left, float top, float width, float height)
		{
			// The enum value is converted numerically, so PPTPlaceholderType members must share
			// PowerPoint's PpPlaceholderType values.
			return ShapeWrapper.CreateWrapper(WrappedObject.AddPlaceholder((Microsoft.Office.Interop.PowerPoint.PpPlaceholderType)placeholderType, left, top, width, height));
		}
	}
}
