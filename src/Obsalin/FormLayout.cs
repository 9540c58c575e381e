using System.Windows.Forms;

namespace Obsalin;

internal static class FormLayout
{
    /// <summary>A grid with one row for each item: a control, or an array of controls (null leaves a cell empty).</summary>
    public static TableLayoutPanel Grid(params object[] rows)
    {
        var grid = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 5, Padding = new Padding(8) };
        for (int row = 0; row < rows.Length; row++)
        {
            var cells = rows[row] as Control[] ?? new[] { (Control)rows[row] };
            for (int column = 0; column < cells.Length; column++)
            {
                if (cells[column] == null) continue;
                cells[column].Anchor = AnchorStyles.Left | AnchorStyles.Right;
                if (cells[column] is Label or CheckBox) cells[column].AutoSize = true;
                grid.Controls.Add(cells[column], column, row);
            }
        }
        return grid;
    }
}
