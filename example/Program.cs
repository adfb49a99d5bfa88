/*
 * Fills a grid with a header row and three fruit rows, makes the colour column a drop-down list of
 * three colours, and sizes every column to its text. It then runs the form until it closes.
 */
using System;
using System.Windows.Forms;
using FlexCell;

//*** a form with an AlviRa.Grid that sorts by a column when its header is clicked
static class Program
{
	[STAThread]
	static void Main()
	{
		AlviRa.Grid grid = new AlviRa.Grid { Dock = DockStyle.Fill };
		string[] rows = { "Fruit,Colour,Price", "Pear,Green,3.20", "Apple,Red,1.50", "Plum,Blue,2.75" };
		for (int r = 0; r < rows.Length; r++)
			for (int c = 0; c < 3; c++)
				grid.Cell_SetText(r, c, rows[r].Split(',')[c]);
		grid.Range_SetFontBold(0, 0, 0, 2, true);
		grid.Column_SetCellType(1, CellTypeEnum.ComboBox);
		foreach (string colour in new[] { "Red", "Green", "Blue" })
			grid.ComboBox_AddItem(1, colour, colour);
		for (int c = 0; c < 3; c++)
			grid.Column_AutoFit(c);
		grid.Click += (sender, e) =>
		{
			if (!grid.IsHeaderClicked())
				return;
			int col = grid.ActiveCell_GetCol();
			// A column whose indicator is None or Descending is sorted ascending, so the first
			// click on a header sorts ascending and later clicks alternate.
			bool up = grid.Column_GetUserSortIndicator(col) != SortIndicatorEnum.Ascending;
			grid.Column_Sort(col, up ? SortEnum.Ascending : SortEnum.Descending);
			grid.Column_SetUserSortIndicator(col, up ? SortIndicatorEnum.Ascending : SortIndicatorEnum.Descending);
		};
		Form form = new Form { Text = "AlviRa.Grid" };
		form.Controls.Add(grid);
		Application.Run(form);
	}
}
