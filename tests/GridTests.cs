/*
 * Runs xUnit checks of AlviRa.Grid's methods against a grid docked in a 300 by 200 form at the
 * screen's top-left corner. xUnit builds a fresh instance for each test, so every test gets its
 * own form and grid, and Dispose closes the form afterwards. Several tests move the real mouse
 * pointer or use the clipboard, which is why the assembly turns off parallel test runs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using FlexCell;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GridTests : IDisposable
{
	Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), Size = new Size(300, 200) };
	AlviRa.Grid g = new AlviRa.Grid { Dock = DockStyle.Fill };

	/// <summary>
	/// The form is shown and its messages are pumped before any test runs, so the grid has a handle
	/// and its docked size when PointToScreen and ClientSize are read.
	/// </summary>
	public GridTests() { form.Controls.Add(g); form.Show(); Application.DoEvents(); }
	public void Dispose() { form.Dispose(); }

	/// <summary>
	/// Puts the texts into one row, starting at column 0.
	/// </summary>
	void Fill(int Row, params string[] texts) { for (int c = 0; c < texts.Length; c++) g.Cell_SetText(Row, c, texts[c]); }

	[Fact]
	public void HeaderClick()
	{
		Fill(3, "x");
		// The points are in the grid's client coordinates. Y 5 lies in the top, header row and y
		// 45 lies below it.
		Cursor.Position = g.PointToScreen(new Point(5, 5));
		Assert.True(g.IsHeaderClicked());
		Cursor.Position = g.PointToScreen(new Point(5, 45));
		Assert.False(g.IsHeaderClicked());
	}

	[Fact]
	public void ActiveCell()
	{
		g.Cell_SetText(2, 1, "abcdef  ");
		g.Cell_SetFocus(2, 1);
		Assert.Equal(2, g.ActiveCell_GetRow());
		Assert.Equal(1, g.ActiveCell_GetCol());
		// The number caps the length. With 5 the text is cut, and with 6 only the letters come
		// back, without the two trailing spaces.
		Assert.Equal("abcde", g.ActiveCell_GetText(5));
		Assert.Equal("abcdef", g.ActiveCell_GetText(6));
	}

	[Fact]
	public void CellText()
	{
		g.Cell_SetText(1, 0, "hello");
		// Pads "ab" with spaces to five characters.
		g.Cell_SetTextPadRight(1, 1, "ab", 5);
		Assert.Equal("ab   ", g.Cell(1, 1).Text);
		Assert.Equal("hell", g.Cell_GetText(1, 0, 4));
		Assert.Equal("ab", g.Cell_GetText(1, 1, 2));
		g.Cell_SetText(40, 3, "far");
		g.Cell_EnsureVisible(40, 3);
		// The bounds assume rows 20 pixels high and columns 64 wide. Row 40 then spans 800 to 820
		// and column 3 spans 192 to 256, and the scroll offset must bring that span inside the
		// client area.
		Assert.InRange(-g.AutoScrollPosition.Y, 820 - g.ClientSize.Height, 800);
		Assert.InRange(-g.AutoScrollPosition.X, 256 - g.ClientSize.Width, 192);
	}

	[Fact]
	public void CellFormat()
	{
		g.Cell_SetBackColor(1, 1, Color.Red);
		g.Cell_SetForeColor(1, 1, Color.Blue);
		g.Cell_SetFontBold(1, 1, true);
		g.Cell_SetComment(1, 1, "note");
		g.Cell_SetAlignment(1, 1, AlignmentEnum.Right);
		Cell c = g.Cell(1, 1);
		Assert.Equal(Color.Red, g.Cell_GetBackColor(1, 1));
		Assert.Equal(new object[] { Color.Blue, true, "note", AlignmentEnum.Right }, new object[] { c.ForeColor, c.FontBold, c.Comment, c.Alignment });
		// The neighbouring cell must keep its own back colour.
		Assert.NotEqual(Color.Red, g.Cell_GetBackColor(1, 2));
	}

	[Fact]
	public void Images()
	{
		string file = Path.Combine(Path.GetTempPath(), "grid-image.png");
		using (Bitmap b = new Bitmap(3, 2)) b.Save(file, ImageFormat.Png);
		g.Images_Add(file, "k");
		g.Cell_SetImage(1, 0, "k");
		Assert.Equal("k", g.Cell_GetImageKey(1, 0));
		Assert.Equal(new Size(3, 2), g.Images["k"].Size);
		// A key that was never added to Images is refused with ArgumentException.
		Assert.Throws<ArgumentException>(() => g.Cell_SetImage(1, 0, "none"));
	}

	[Fact]
	public void Chart()
	{
		// The first two arguments pick the cell that holds the chart and the last four give the
		// data range, which the assertion below reads back.
		g.Chart_SetDataSource(1, 1, 3, 2, 4, 5);
		g.Chart_SetSeriesColor(1, 1, 2, Color.Green);
		g.Chart_SetChartType(1, 1, FlexCell.Chart.ChartTypeEnum.Line);
		g.Chart_SetDisplayLegend(1, 1, true);
		g.Chart_SetLineWidth(1, 1, 3);
		Chart c = g.Chart(1, 1);
		Assert.Equal(new[] { 3, 2, 4, 5 }, new[] { c.DataSource.FirstRow, c.DataSource.FirstCol, c.DataSource.LastRow, c.DataSource.LastCol });
		Assert.Equal(Color.Green, c.SeriesColors[2]);
		Assert.Equal(new object[] { FlexCell.Chart.ChartTypeEnum.Line, true, 3 }, new object[] { c.ChartType, c.DisplayLegend, c.LineWidth });
		// Another cell has a chart of its own, with no data source set.
		Assert.Null(g.Chart(2, 1).DataSource);
	}

	[Fact]
	public void ColumnAndRowLayout()
	{
		g.Column_SetWidth(0, 100);
		Assert.Equal(100, g.Column_GetWidth(0));
		string text = "a rather long text for one column";
		Fill(1, "x", "ab");
		Fill(2, "x", text);
		g.Column_AutoFit(1);
		// The fitted width must hold the longest text in the column, with at most 20 pixels to
		// spare.
		Assert.InRange(g.Column_GetWidth(1), TextRenderer.MeasureText(text, g.Font).Width, TextRenderer.MeasureText(text, g.Font).Width + 20);
		g.Row_SetHeight(0, 40);
		// With row 0 made 40 high and later rows 20 high, row 0 covers y 0 to 40, row 1 covers 40
		// to 60 and row 2 covers 60 to 80. So y 30 gives row 0 and y 65 gives row 2.
		Cursor.Position = g.PointToScreen(new Point(5, 30));
		Assert.Equal(0, g.MouseRow);
		Cursor.Position = g.PointToScreen(new Point(5, 65));
		Assert.Equal(2, g.MouseRow);
		g.Column_SetFormatString(2, "0.00");
		g.Column_SetMask(2, MaskEnum.Numeric);
		Assert.Equal(new object[] { "0.00", MaskEnum.Numeric }, new object[] { g.Column(2).FormatString, g.Column(2).Mask });
	}

	[Fact]
	public void Sorting()
	{
		Fill(0, "Name", "No");
		Fill(1, "b", "2");
		Fill(2, "c", "3");
		Fill(3, "a", "1");
		// Row 0 is a header and must stay on top while the rows below it are reordered.
		g.Column_Sort(0, SortEnum.Ascending);
		Assert.Equal("Name No|a 1|b 2|c 3", Rows(4));
		g.Column_Sort(1, SortEnum.Descending);
		Assert.Equal("Name No|c 3|b 2|a 1", Rows(4));
		g.Column_SetUserSortIndicator(1, SortIndicatorEnum.Descending);
		Assert.Equal(SortIndicatorEnum.Descending, g.Column_GetUserSortIndicator(1));
	}

	/// <summary>
	/// Joins columns 0 and 1 of each row with a space and the rows with "|", so whole row orders
	/// compare as one string.
	/// </summary>
	string Rows(int count)
	{
		string s = "";
		for (int r = 0; r < count; r++) s += (r > 0 ? "|" : "") + g.Cell(r, 0).Text + " " + g.Cell(r, 1).Text;
		return s;
	}

	[Fact]
	public void ComboBox()
	{
		// The second argument is the text shown in the list and the third is the value that
		// SelectedValue reads back.
		g.ComboBox_AddItem(1, "One", "1");
		g.ComboBox_AddItem(1, "Two", "2");
		System.Windows.Forms.ComboBox b = g.ComboBox(1);
		Assert.Equal(2, b.Items.Count);
		b.SelectedIndex = 1;
		Assert.Equal("Two", b.Text);
		Assert.Equal("2", b.SelectedValue);
		Assert.Equal("One", b.GetItemText(b.Items[0]));
		g.ComboBox_SetLocked(1, true);
		Assert.Equal(ComboBoxStyle.DropDownList, b.DropDownStyle);
	}

	[Fact]
	public void Range()
	{
		Fill(1, "a", "b");
		Fill(2, "c", "d");
		g.Range_ClearText(1, 0, 1, 1);
		// Clearing leaves row 1 with two empty texts, which appear as a lone space between the
		// separators.
		Assert.Equal(" | |c d", Rows(3));
		g.Range_SetFontBold(1, 0, 2, 1, true);
		g.Range_SetFontSize(1, 0, 2, 1, 14);
		g.Range_SetWrapText(1, 0, 2, 1, true);
		// Only the range's bottom edge is set, so the lower row gets the line and the upper row
		// keeps none.
		g.Range_SetBorders(1, 0, 2, 1, EdgeEnum.Bottom, LineStyleEnum.Thin);
		Cell c = g.Cell(2, 1);
		Assert.Equal(new object[] { true, 14f, true, LineStyleEnum.Thin }, new object[] { c.FontBold, c.FontSize, c.WrapText, c.Borders[(int)EdgeEnum.Bottom] });
		Assert.Equal(LineStyleEnum.None, g.Cell(1, 1).Borders[(int)EdgeEnum.Bottom]);
		g.Range_SelectCells(1, 0, 2, 1);
		Assert.Equal(new[] { 1, 0, 2, 1 }, new[] { g.Selection_GetFirstRow(), g.Selection_GetFirstCol(), g.Selection_GetLastRow(), g.Selection_GetLastCol() });
		g.Range_Merge(1, 0, 2, 1);
		// After merging, each cell of the block gives the same object as its top-left cell.
		Assert.Same(g.Cell(1, 0), g.Cell(2, 1));
	}

	[Fact]
	public void Selection()
	{
		Fill(1, "a", "b");
		Fill(2, "c", "d");
		Fill(3, "e", "f");
		g.Range_SelectCells(1, 0, 2, 1);
		g.Selection_CopyData();
		// Cells are joined with tabs and rows with CRLF.
		Assert.Equal("a\tb\r\nc\td", Clipboard.GetText());
		// Deleting the selected rows 1 and 2 moves row 3 up to row 1, leaving the blank header row
		// above it.
		g.Selection_DeleteByRow();
		Assert.Equal(" |e f", Rows(2));
	}
}
