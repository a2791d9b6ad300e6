// Replacement for the BPMN model library's selection frame: only what PJMTool uses.
using System.Drawing;
using System.Windows.Forms;

namespace BPMN.View
{
    /// <summary>
    /// A panel that frames the selected shape.
    /// </summary>
    public class SelectionBox : Panel
    {
        /// <summary>
        /// Draws the picture below it first, as Mono shows no see-through panels, then the frame.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (Control sibling in Parent.Controls)
            {
                PictureBox picture = sibling as PictureBox;
                if (picture != null && picture.Image != null)
                {
                    e.Graphics.DrawImageUnscaled(picture.Image, PointToClient(picture.PointToScreen(Point.Empty)));
                }
            }
            using (Pen pen = new Pen(Color.Blue, 3))
            {
                e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
        }
    }
}
