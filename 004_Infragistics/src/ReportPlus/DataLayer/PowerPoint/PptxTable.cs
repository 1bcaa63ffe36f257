/*
 * Edits a table inside a PowerPoint graphic frame by cloning existing columns and cells as
 * templates. Columns are appended to the table grid. Rows are built in three steps, StartRow, then
 * AddRowCell for each cell, then EndRow, with the row being built and its cell template kept in
 * fields between calls. Table is looked up in the frame again on every access.
 */
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Presentation;
using GraphicFrame = DocumentFormat.OpenXml.Presentation.GraphicFrame;
using Text = DocumentFormat.OpenXml.Drawing.Text;

namespace Infragistics.ReportPlus.DataLayer.PowerPoint
{
    using TableCell = DocumentFormat.OpenXml.Drawing.TableCell;

    public class PptxTable
    {
        private GraphicFrame _graphicFrame;
        private TableRow _currentRow;
        private TableCell _currentCellTemplate;

        public PptxTable(GraphicFrame graphicFrame)
        {
            _graphicFrame = graphicFrame;
        }

        public Table Table => _graphicFrame.Graphic.GraphicData.GetFirstChild<Table>();

        /// <summary>
        /// Adds up the width of every grid column, in the file's own units.
        /// </summary>
        public long GetWidth()
        {
            long width = 0;
            foreach (var gridColumn in Table.TableGrid.Descendants<GridColumn>())
            {
                width += (long)gridColumn.Width;
            }
            return width;
        }

        public void RemoveAllColumns()
        {
            // Clears every child of the grid, not only the GridColumn elements.
            Table.TableGrid.RemoveAllChildren();
        }

        public void RemoveAllRows()
        {
            Table.RemoveAllChildren<TableRow>();
        }

        public GridColumn GetFirstColumn()
        {
            return Table.TableGrid.GetFirstChild<GridColumn>();
        }

        public TableRow GetRowAtIndex(int index)
        {
            // Zero-based; ElementAt throws when the index is beyond the last row.
            return Table.Descendants<TableRow>().ElementAt(index);
        }

        public void AddColumn(long width, GridColumn template)
        {
            // The clone keeps the template's other attributes and children; only the width is
            // replaced.
            var newColumn = (GridColumn) template.Clone();
            newColumn.Width = width;
            Table.TableGrid.AppendChild(newColumn);
        }

        /// <summary>
        /// Copies only the height from the template. Its first cell becomes the model for every
        /// cell that AddRowCell adds to this row.
        /// </summary>
        public void StartRow(TableRow template)
        {
            _currentRow = new TableRow();
            _currentRow.Height = template.Height;
            _currentCellTemplate = template.GetFirstChild<TableCell>();
        }

        public void AddRowCell(string data, TextAlignmentTypeValues alignment)
        {
            // Requires an earlier StartRow. The template cell must contain a Text and a Paragraph,
            // because First throws otherwise, and only the first Text is replaced.
            var cell = (TableCell) _currentCellTemplate.Clone();
            cell.Descendants<Text>().First().Text = data;
            var paragraph = cell.Descendants<Paragraph>().First();
            if (paragraph.ParagraphProperties == null)
            {
                // Creates the properties when missing so that the alignment can be set.
                paragraph.ParagraphProperties = new ParagraphProperties();
            }
            paragraph.ParagraphProperties.Alignment = alignment;
            _currentRow.Append(cell);
        }

        /// <summary>
        /// Clearing the fields means the next AddRowCell needs a new StartRow.
        /// </summary>
        public void EndRow()
        {
            Table.Append(_currentRow);
            _currentRow = null;
            _currentCellTemplate = null;
        }
    }
}
