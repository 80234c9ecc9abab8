/*
 * A DataGridView with helpers to read, select and test cells by row and column index.
 */
using System.Windows.Forms;

namespace LanguageEditor.View
{
	class TranslationGridView : DataGridView
	{
		public DataGridViewCell GetCell(int rowIndex, int columnIndex)
		{
			// There is no bounds check here, so call IsValidCell first to avoid an out-of-range
			// exception.
			return Rows[rowIndex].Cells[columnIndex];
		}

		public void SelectCell(int rowIndex, int columnIndex)
		{
			this.CurrentCell = Rows[rowIndex].Cells[columnIndex];
		}

		public bool IsValidCell(int rowIndex, int columnIndex)
		{
			// Both indexes must lie in the range from zero to one less than the current count.
			if (rowIndex < 0 || rowIndex >= Rows.Count)
			{
				return false;
			}
			if (columnIndex < 0 || columnIndex >= Columns.Count)
			{
				return false;
			}
			return true;
		}

		public bool IsCellSelected(int rowIndex, int columnIndex)
		{
			// Scans every selected cell, so the cost grows with the size of the selection.
			foreach (DataGridViewCell cell in SelectedCells)
			{
				if (cell.RowIndex == rowIndex && cell.ColumnIndex == columnIndex)
				{
					return true;
				}
			}
			return false;
		}
	}
}
