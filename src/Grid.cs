/*
 * Extends the FlexCell grid with flat wrapper methods that take plain row, column or range
 * indices, reach the matching base-grid object (cell, chart, column, combo box, range, row,
 * selection) and read or set one property or call one method on it. No state is kept in this
 * class. Every call looks the target object up again, so all settings live in the base grid.
 * ComboItem holds display/value pairs, which ComboBox_AddItem collects into each column's combo
 * box list.
 */
using System;
using System.Collections;
using System.Drawing;
using FlexCell;

namespace AlviRa
{

	public class Grid : FlexCell.Grid
	{

		/// <summary>
		/// Only runs the base constructor. Grid setup such as row and column counts is left to
		/// callers.
		/// </summary>
		public Grid() : base() 
		{
		}

		//*** returns true when the mouse is over one of the fixed (header) rows,
		//*** e.g. to check if a header is clicked for sorting
		public bool IsHeaderClicked(){return MouseRow < FixedRows;}

		//*** ActiveCell
		public int ActiveCell_GetCol(){return ActiveCell.Col;}
		public int ActiveCell_GetRow(){return ActiveCell.Row;}

		//*** get ActiveCell.Text and return no longer than given MaxLength
		public string ActiveCell_GetText(int MaxLength){string s = ActiveCell.Text.TrimEnd(); return (s.Length > MaxLength ? s.Substring(0, MaxLength) : s);}

		//*** Cell
		public void Cell_EnsureVisible(int Row, int Col){Cell(Row, Col).EnsureVisible();}
		/// <summary>
		/// Gives keyboard focus to the cell at Row, Col, as the base cell's SetFocus does.
		/// </summary>
		public void Cell_SetFocus(int Row, int Col){Cell(Row, Col).SetFocus();}
		/// <summary>
		/// Key names an image in the grid's Images collection, which Images_Add fills, so the image
		/// should be added before this call refers to it.
		/// </summary>
		public void Cell_SetImage(int Row, int Col, String Key){Cell(Row, Col).SetImage(Key);}

		//cell set alignment
		public void Cell_SetAlignment(int Row, int Col, AlignmentEnum Alignment){Cell(Row, Col).Alignment = Alignment;}

		public System.Drawing.Color Cell_GetBackColor(int Row, int Col){return Cell(Row, Col).BackColor;}
		public void Cell_SetBackColor(int Row, int Col, System.Drawing.Color BackColor){Cell(Row, Col).BackColor = BackColor;}
		public void Cell_SetComment(int Row, int Col, String Comment){Cell(Row, Col).Comment = Comment;}
		public void Cell_SetFontBold(int Row, int Col, Boolean FontBold){Cell(Row, Col).FontBold = FontBold;}
		public void Cell_SetFontItalic(int Row, int Col, Boolean FontItalic){Cell(Row, Col).FontItalic = FontItalic;}
		public void Cell_SetForeColor(int Row, int Col, System.Drawing.Color ForeColor){Cell(Row, Col).ForeColor = ForeColor;}
		/// <summary>
		/// Reads back the key stored on the cell, such as one set by Cell_SetImage.
		/// </summary>
		public String Cell_GetImageKey(int Row, int Col){return Cell(Row, Col).ImageKey;}
		public void Cell_SetLocked(int Row, int Col, Boolean Locked){Cell(Row, Col).Locked = Locked;}

		//*** same as above with extra Row and Col parameters
		public String Cell_GetText(int Row, int Col, int MaxLength){String s = Cell(Row, Col).Text.TrimEnd(); return (s.Length > MaxLength ? s.Substring(0, MaxLength) : s);}			

		/// <summary>
		/// Cell_GetText trims trailing blanks before cutting to MaxLength. So text written with
		/// Cell_SetTextPadRight("AB", 5) is stored as "AB   " but reads back as "AB", or as "A"
		/// when MaxLength is 1.
		/// </summary>
		public void Cell_SetText(int Row, int Col, String Text){Cell(Row, Col).Text = Text;}

		//set cell text and pad it with blanks to be totalWidth long
		public void Cell_SetTextPadRight(int Row, int Col, String Text, int totalWidth){Cell(Row, Col).Text = Text.PadRight(totalWidth);}

		//cell set CellType
		public void Cell_SetCellType(int Row, int Col, CellTypeEnum CellType){Cell(Row, Col).CellType = CellType;}

		//*** Chart
		public void Chart_SetDataSource(int Row, int Col, int FirstRow, int FirstCol, int LastRow, int LastCol){Chart(Row, Col).SetDataSource(FirstRow, FirstCol, LastRow, LastCol);}
		/// <summary>
		/// Charts are addressed by the Row and Col of the cell that holds them. The same pair must
		/// be used for every Chart_ call that targets one chart.
		/// </summary>
		public void Chart_SetSeriesColor(int Row, int Col, int Series, System.Drawing.Color Color){Chart(Row, Col).SetSeriesColor(Series, Color);}
		public void Chart_SetChartType(int Row, int Col, Chart.ChartTypeEnum ChartType){Chart(Row, Col).ChartType = ChartType;}
		public void Chart_SetDisplayDataLabels(int Row, int Col, Boolean DisplayDataLabels){Chart(Row, Col).DisplayDataLabels = DisplayDataLabels;}
		public void Chart_SetDisplayGridLines(int Row, int Col, Boolean DisplayGridLines){Chart(Row, Col).DisplayGridLines = DisplayGridLines;}
		public void Chart_SetDisplayLegend(int Row, int Col, Boolean DisplayLegend){Chart(Row, Col).DisplayLegend = DisplayLegend;}
		public void Chart_SetGridLinesColor(int Row, int Col, System.Drawing.Color GridLinesColor){Chart(Row, Col).GridLinesColor = GridLinesColor;}
		public void Chart_SetLineWidth(int Row, int Col, int LineWidth){Chart(Row, Col).LineWidth = LineWidth;}
		public void Chart_SetPlotBy(int Row, int Col, Chart.PlotTypeEnum PlotBy){Chart(Row, Col).PlotBy = PlotBy;}
		public void Chart_SetXAxisLabelAngle(int Row, int Col, int XAxisLabelAngle){Chart(Row, Col).XAxisLabelAngle = XAxisLabelAngle;}

		//*** Column
		public void Column_AutoFit(int Col){Column(Col).AutoFit();}
		/// <summary>
		/// Can be paired with IsHeaderClicked to sort when a fixed row is clicked. The indicator
		/// getter and setter below read and set the column's UserSortIndicator.
		/// </summary>
		public void Column_Sort(int Col, SortEnum Order){Column(Col).Sort(Order);}
		public void Column_SetAlignment(int Col, AlignmentEnum Alignment){Column(Col).Alignment = Alignment;}
		public void Column_SetCellType(int Col, CellTypeEnum CellType){Column(Col).CellType = CellType;}
		public void Column_SetDecimalLength(int Col, int DecimalLength){Column(Col).DecimalLength = DecimalLength;}
		public void Column_SetFormatString(int Col, String FormatString ){Column(Col).FormatString = FormatString;}
		public void Column_SetLocked(int Col, Boolean Locked){Column(Col).Locked = Locked;}
		public void Column_SetMask(int Col, MaskEnum Mask){Column(Col).Mask = Mask;}
		public SortIndicatorEnum Column_GetUserSortIndicator(int Col){return Column(Col).UserSortIndicator;}
		public void Column_SetUserSortIndicator(int Col, SortIndicatorEnum UserSortIndicator){Column(Col).UserSortIndicator = UserSortIndicator;}

		/// <summary>
		/// The width is a short, matching the base Column.Width type.
		/// </summary>
		public short Column_GetWidth(int Col){return Column(Col).Width;}
		public void Column_SetWidth(int Col, short Width){Column(Col).Width = Width;}

		//add an item to a ComboBox in a cell
		public void ComboBox_AddItem(int Col, String DisplayText, String Value)
		{
			// The combo box is chosen by column alone, so all rows of a column share one item list
			// that grows with each call.
			ArrayList al;
			ComboItem i = new ComboItem();
			i.DisplayText = DisplayText;
			i.Value = Value;
			// The first call creates the list. Later calls reuse the existing DataSource, and the
			// cast throws InvalidCastException if something other than an ArrayList was bound
			// there.
			if(ComboBox(Col).DataSource == null)
				al = new ArrayList();
			else
			{
				al = (ArrayList) ComboBox(Col).DataSource;
				// The list is detached here and bound again below once the new item has been
				// added.
				ComboBox(Col).DataSource = null;
			}
			al.Add(i);
			ComboBox(Col).DataSource = al;
			// These strings must match ComboItem's property names, or binding cannot find the text
			// and value to show.
			ComboBox(Col).DisplayMember = "DisplayText";
			ComboBox(Col).ValueMember = "Value";			
		}

		//set cell's ComboBox's Locked property
		public void ComboBox_SetLocked(int Col, bool Locked){ComboBox(Col).Locked = Locked;}

		//*** Images
		public void Images_Add(String FileName, String Key){Images.Add(FileName, Key);}

		//*** Range
		public void Range_ClearText(int FirstRow, int FirstCol, int LastRow, int LastCol){Range(FirstRow,FirstCol,LastRow,LastCol).ClearText();}
		/// <summary>
		/// Each Range_ method builds the block from its two corners, FirstRow/FirstCol and
		/// LastRow/LastCol, and acts on that whole block.
		/// </summary>
		public void Range_Merge(int FirstRow, int FirstCol, int LastRow, int LastCol){Range(FirstRow, FirstCol, LastRow, LastCol).Merge();}
		public void Range_SelectCells(int FirstRow, int FirstCol, int LastRow, int LastCol){Range(FirstRow, FirstCol, LastRow, LastCol).SelectCells();}
		public void Range_SetBorders(int FirstRow, int FirstCol, int LastRow, int LastCol, EdgeEnum Edge,	LineStyleEnum Value){Range(FirstRow, FirstCol, LastRow, LastCol).set_Borders(Edge, Value);}
		public void Range_SetFontBold(int FirstRow, int FirstCol, int LastRow, int LastCol, Boolean FontBold){Range(FirstRow, FirstCol, LastRow, LastCol).FontBold = FontBold;}
		public void Range_SetFontSize(int FirstRow, int FirstCol, int LastRow, int LastCol, float FontSize){Range(FirstRow, FirstCol, LastRow, LastCol).FontSize = FontSize;}
		public void Range_SetWrapText(int FirstRow, int FirstCol, int LastRow, int LastCol, Boolean WrapText){Range(FirstRow, FirstCol, LastRow, LastCol).WrapText = WrapText;}

		//*** Row
		public void Row_SetHeight(int Row, short Height){base.Row(Row).Height = Height;}

		//*** Selection
		public void Selection_CopyData(){Selection.CopyData();}
		public void Selection_DeleteByRow(){Selection.DeleteByRow();}
		public int Selection_GetFirstCol(){return Selection.FirstCol;}
		/// <summary>
		/// The Selection_ getters give the current selection's bounds. They can be passed straight
		/// to the Range_ methods to act on the selected block.
		/// </summary>
		public int Selection_GetFirstRow(){return Selection.FirstRow;}
		public int Selection_GetLastCol(){return Selection.LastCol;}
		public int Selection_GetLastRow(){return Selection.LastRow;}

	} //*** end public class Grid

	/// <summary>
	/// Plain holder for one combo box entry. Its property names are bound by the strings set in
	/// ComboBox_AddItem.
	/// </summary>
	public class ComboItem
	{
		private String displayText;
		private String value;

		public String DisplayText { get { return displayText; } set { displayText = value; } } 
		/// <summary>
		/// this.value is needed because the setter's implicit parameter is also called value, and
		/// without the prefix the field would never be written.
		/// </summary>
		public String Value { get { return this.value; } set { this.value = value; } } 
	}

} //*** end namespace
