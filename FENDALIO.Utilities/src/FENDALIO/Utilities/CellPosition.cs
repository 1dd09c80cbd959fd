/*
 * Holds a mutable row and column pair; the parameterless constructor starts at row 1, column 1,
 * and Clone returns a separate copy that can change independently.
 */
namespace FENDALIO.Utilities
{
	public class CellPosition
	{
		private int col;
		private int row;

		public CellPosition()
		{
			row = 1;
			col = 1;
		}

		public CellPosition(int row, int col)
		{
			this.row = row;
			this.col = col;
		}

		public int Col
		{
			get { return col; }
			set { col = value; }
		}

		public int Row
		{
			get { return row; }
			set { row = value; }
		}

		public CellPosition Clone()
		{
			return new CellPosition(row, col);
		}

	}
}
