/*
 * Grid cell that draws an integer percentage as a filled bar with a percent label instead of an
 * image. Formatting hands the base image cell a blank 1×1 bitmap. Painting draws the background
 * and borders through the base class without the content, then adds the bar and the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

internal sealed class ProgressImageCell : DataGridViewImageCell
{
    private static Image emptyImage;
    private static Brush fillBrush = new SolidBrush(Color.FromArgb(0xa3, 0xbd, 0xf2));

    static ProgressImageCell()
    {
        emptyImage = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
    }

    public ProgressImageCell()
    {
        // Values are expected as int, and Paint treats anything else, including null, as 0.
        this.ValueType = typeof(int);
    }

    protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
    {
        return emptyImage;
    }

    protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        // Exceptions during painting are swallowed, so a failure leaves the cell partly drawn.
        try
        {
            int paddingX = 4;
            int paddingY = 4;
            int percent = value is int ? (int) value : 0;
            float fraction = percent / 100f;
            using (Brush brush = new SolidBrush(cellStyle.ForeColor))
            {
                // ContentForeground is masked off so the base image cell draws no image over the
                // bar.
                base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
                if (fraction > 0f)
                {
                    // The bar is inset 2 pixels and its width is the fraction of the full cell
                    // width less 4. For example, 50 percent of a 104-pixel cell gives 52-4=48
                    // pixels.
                    g.FillRectangle(fillBrush, cellBounds.X + 2, cellBounds.Y + 2, Convert.ToInt32(fraction * cellBounds.Width - 4f), cellBounds.Height - 4);
                    g.DrawString(percent.ToString() + "%", cellStyle.Font, brush, cellBounds.X + paddingX, cellBounds.Y + paddingY);
                }
                else if (this.DataGridView.CurrentRow != null && this.DataGridView.CurrentRow.Index == rowIndex)
                {
                    using (Brush selection = new SolidBrush(cellStyle.SelectionForeColor))
                    {
                        g.DrawString(percent.ToString() + "%", cellStyle.Font, selection, cellBounds.X + paddingX, cellBounds.Y + paddingY);
                    }
                }
                else
                {
                    g.DrawString(percent.ToString() + "%", cellStyle.Font, brush, cellBounds.X + paddingX, cellBounds.Y + paddingY);
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
