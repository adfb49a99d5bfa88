// Stand-in for the FlexCell grid control, which no package registry serves: only the members that
// AlviRa.Grid calls, working on a plain grid model. The real FlexCell.dll takes its place.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FlexCell
{
	public enum AlignmentEnum { General, Left, Center, Right }
	public enum CellTypeEnum { TextBox, ComboBox }
	public enum SortEnum { Ascending, Descending }
	public enum SortIndicatorEnum { None, Ascending, Descending }
	public enum MaskEnum { None, Numeric }
	public enum EdgeEnum { Left, Top, Right, Bottom }
	public enum LineStyleEnum { None, Thin }

	public class Grid : UserControl
	{
		internal List<Row> rows = new List<Row>();
		internal List<Column> columns = new List<Column>();
		List<ComboBox> combos = new List<ComboBox>();
		int activeRow = 1, activeCol;

		public Grid() { AutoScroll = true; Selection = Range(1, 0, 1, 0); }

		public int FixedRows { get; set; } = 1;
		public ImageCollection Images { get; } = new ImageCollection();
		public Range Selection { get; internal set; }
		public Cell ActiveCell => Cell(activeRow, activeCol);

		//*** the row under the mouse pointer, -1 over no row
		public int MouseRow => Find(PointToClient(MousePosition).Y - AutoScrollPosition.Y, rows.Select(r => r.Height));

		public Cell Cell(int Row, int Col) { Column(Col); Cell c = Raw(Row, Col); return c.Master ?? c; }
		public Chart Chart(int Row, int Col) { Cell c = Cell(Row, Col); return c.Chart ?? (c.Chart = new Chart(this)); }
		public Column Column(int Col) { Invalidate(); return At(columns, Col, () => new Column { g = this, Index = columns.Count }); }
		public Row Row(int Row) { Invalidate(); return At(rows, Row, () => new Row()); }
		public Range Range(int FirstRow, int FirstCol, int LastRow, int LastCol) { Invalidate(); return new Range(this, FirstRow, FirstCol, LastRow, LastCol); }
		public ComboBox ComboBox(int Col) => At(combos, Col, () => { ComboBox b = new ComboBox { Visible = false }; Controls.Add(b); return b; });

		//*** the cell at a place as kept, before merging; drawing reads it without invalidating again
		internal Cell Raw(int r, int c)
		{
			Row row = At(rows, r, () => new Row());
			Cell cell;
			if (!row.Cells.TryGetValue(c, out cell))
				row.Cells[c] = cell = new Cell { g = this, row = row, Col = c, BackColor = r < FixedRows ? SystemColors.Control : SystemColors.Window, ForeColor = ForeColor, FontSize = Font.Size };
			return cell;
		}

		internal void Activate(int r, int c) { activeRow = r; activeCol = c; Selection = Range(r, c, r, c); }

		//*** scrolls so that the cell is in view
		internal void Show(int r, int c)
		{
			Extent();
			AutoScrollPosition = new Point(Fit(-AutoScrollPosition.X, columns.Take(c).Sum(k => k.Width), columns[c].Width, ClientSize.Width), Fit(-AutoScrollPosition.Y, rows.Take(r).Sum(k => k.Height), rows[r].Height, ClientSize.Height));
		}

		void Extent() { AutoScrollMinSize = new Size(columns.Sum(k => k.Width), rows.Sum(k => k.Height)); }
		static int Fit(int view, int start, int length, int size) => start < view ? start : start + length > view + size ? start + length - size : view;
		static int Find(int p, IEnumerable<short> sizes) { int i = 0; foreach (short s in sizes) { if (p >= 0 && p < s) return i; p -= s; i++; } return -1; }
		static T At<T>(List<T> list, int i, Func<T> make) { while (list.Count <= i) list.Add(make()); return list[i]; }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			int r = Find(e.Y - AutoScrollPosition.Y, rows.Select(k => k.Height)), c = Find(e.X - AutoScrollPosition.X, columns.Select(k => k.Width));
			if (e.Button == MouseButtons.Left && r >= 0 && c >= 0) Activate(r, c);
			base.OnMouseDown(e);
		}

		//*** plain drawing: back colour, text and grid lines
		protected override void OnPaint(PaintEventArgs e)
		{
			Extent();
			int y = AutoScrollPosition.Y;
			for (int r = 0; r < rows.Count; y += rows[r++].Height)
				for (int k = 0, x = AutoScrollPosition.X; k < columns.Count; x += columns[k++].Width)
				{
					Cell raw = Raw(r, k), c = raw.Master ?? raw;
					Rectangle box = new Rectangle(x, y, columns[k].Width, rows[r].Height);
					using (Brush b = new SolidBrush(c.BackColor)) e.Graphics.FillRectangle(b, box);
					if (c == raw)
						using (Font f = new Font(Font, (c.FontBold ? FontStyle.Bold : 0) | (c.FontItalic ? FontStyle.Italic : 0)))
							TextRenderer.DrawText(e.Graphics, c.Text, f, box, c.ForeColor, TextFormatFlags.VerticalCenter);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
				}
			base.OnPaint(e);
		}
	}

	public class Row
	{
		internal Dictionary<int, Cell> Cells = new Dictionary<int, Cell>();
		public short Height { get; set; } = 20;
		internal string Text(int Col) { Cell c; return Cells.TryGetValue(Col, out c) ? (c.Master ?? c).Text : ""; }
	}

	public class Cell
	{
		internal Grid g;
		internal Row row;
		internal Cell Master;
		internal Chart Chart;
		public int Row => g.rows.IndexOf(row);
		public int Col { get; internal set; }
		public string Text { get; set; } = "";
		public AlignmentEnum Alignment { get; set; }
		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public bool FontBold { get; set; }
		public bool FontItalic { get; set; }
		public float FontSize { get; set; }
		public bool WrapText { get; set; }
		public string Comment { get; set; }
		public bool Locked { get; set; }
		public CellTypeEnum CellType { get; set; }
		public string ImageKey { get; private set; }
		public LineStyleEnum[] Borders { get; } = new LineStyleEnum[4];

		public void SetImage(string Key) { if (!g.Images.ContainsKey(Key)) throw new ArgumentException("No image with key " + Key); ImageKey = Key; }
		public void SetFocus() { g.Activate(Row, Col); }
		public void EnsureVisible() { g.Show(Row, Col); }
	}

	public class Column
	{
		internal Grid g;
		internal int Index;
		public short Width { get; set; } = 64;
		public AlignmentEnum Alignment { get; set; }
		public CellTypeEnum CellType { get; set; }
		public int DecimalLength { get; set; }
		public string FormatString { get; set; }
		public bool Locked { get; set; }
		public MaskEnum Mask { get; set; }
		public SortIndicatorEnum UserSortIndicator { get; set; }

		public void AutoFit() { Width = (short)(g.rows.Select(r => TextRenderer.MeasureText(r.Text(Index), g.Font).Width).DefaultIfEmpty().Max() + 8); }

		//*** reorders the rows under the fixed rows by this column's text
		public void Sort(SortEnum Order)
		{
			IEnumerable<Row> body = g.rows.Skip(g.FixedRows);
			body = Order == SortEnum.Ascending ? body.OrderBy(r => r.Text(Index)) : body.OrderByDescending(r => r.Text(Index));
			g.rows = g.rows.Take(g.FixedRows).Concat(body).ToList();
		}
	}

	//*** a block of cells; the grid's Selection is one too
	public class Range
	{
		Grid g;
		public readonly int FirstRow, FirstCol, LastRow, LastCol;

		internal Range(Grid g, int FirstRow, int FirstCol, int LastRow, int LastCol) { this.g = g; this.FirstRow = FirstRow; this.FirstCol = FirstCol; this.LastRow = LastRow; this.LastCol = LastCol; }

		void Each(Action<Cell, int, int> action) { for (int r = FirstRow; r <= LastRow; r++) for (int c = FirstCol; c <= LastCol; c++) action(g.Cell(r, c), r, c); }

		public bool FontBold { set { Each((c, r, k) => c.FontBold = value); } }
		public float FontSize { set { Each((c, r, k) => c.FontSize = value); } }
		public bool WrapText { set { Each((c, r, k) => c.WrapText = value); } }
		public void ClearText() { Each((c, r, k) => c.Text = ""); }
		public void SelectCells() { g.Selection = this; }
		public void Merge() { Cell top = g.Cell(FirstRow, FirstCol); Each((c, r, k) => { Cell raw = g.Raw(r, k); raw.Master = raw == top ? null : top; }); }
		public void set_Borders(EdgeEnum Edge, LineStyleEnum Value) { Each((c, r, k) => { if (Edge == EdgeEnum.Left ? k == FirstCol : Edge == EdgeEnum.Top ? r == FirstRow : Edge == EdgeEnum.Right ? k == LastCol : r == LastRow) c.Borders[(int)Edge] = Value; }); }

		//*** text of the block: a tab between cells, a line break between rows
		public void CopyData() { Clipboard.SetText(string.Join("\r\n", Enumerable.Range(FirstRow, LastRow - FirstRow + 1).Select(r => string.Join("\t", Enumerable.Range(FirstCol, LastCol - FirstCol + 1).Select(c => g.Cell(r, c).Text))))); }
		public void DeleteByRow() { g.Row(LastRow); g.rows.RemoveRange(FirstRow, LastRow - FirstRow + 1); }
	}

	//*** the grid's ComboBox for a column; Locked keeps the user to the list
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		public bool Locked { get { return DropDownStyle == ComboBoxStyle.DropDownList; } set { DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; } }
	}

	public class ImageCollection : Dictionary<string, Image>
	{
		public void Add(string FileName, string Key) { this[Key] = Image.FromFile(FileName); }
	}

	public class Chart
	{
		public enum ChartTypeEnum { Column, Line }
		public enum PlotTypeEnum { Rows, Columns }

		Grid g;
		internal Chart(Grid g) { this.g = g; }
		public Range DataSource { get; private set; }
		public Dictionary<int, Color> SeriesColors { get; } = new Dictionary<int, Color>();
		public ChartTypeEnum ChartType { get; set; }
		public bool DisplayDataLabels { get; set; }
		public bool DisplayGridLines { get; set; }
		public bool DisplayLegend { get; set; }
		public Color GridLinesColor { get; set; }
		public int LineWidth { get; set; }
		public PlotTypeEnum PlotBy { get; set; }
		public int XAxisLabelAngle { get; set; }

		public void SetDataSource(int FirstRow, int FirstCol, int LastRow, int LastCol) { DataSource = g.Range(FirstRow, FirstCol, LastRow, LastCol); }
		public void SetSeriesColor(int Series, Color Color) { SeriesColors[Series] = Color; }
	}
}
