/*
 * Grid column whose new cells are all copies of a ProgressImageCell template.
 */
using System.Windows.Forms;

public sealed class ProgressImageColumn : DataGridViewImageColumn
{
    public ProgressImageColumn()
    {
        this.CellTemplate = new ProgressImageCell();
    }
}
