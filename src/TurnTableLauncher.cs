/*
 * Shows an image spinning about its centre in its own window and blocks the calling thread until
 * that window closes. A timer advances the shared angle and invalidates the picture box, and the
 * box's paint handler redraws the image at that angle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UiBot.Widget
{
    public class TurnTableLauncher
    {
        // shows the picture turning about its centre until its window is closed
        public TurnTableLauncher(string picture)
        {
            var image = Image.FromFile(picture);
            var table = new PictureBox { Dock = DockStyle.Fill };
            var timer = new Timer { Interval = 40, Enabled = true };
            float angle = 0;
            table.Paint += (s, e) =>
            {
                // The origin moves to the box centre, so the rotation turns about it, and drawing
                // at minus half the image size centres the image there.
                e.Graphics.TranslateTransform(table.Width / 2f, table.Height / 2f);
                e.Graphics.RotateTransform(angle);
                e.Graphics.DrawImage(image, -image.Width / 2f, -image.Height / 2f, image.Width, image.Height);
            };
            timer.Tick += (s, e) =>
            {
                // The angle steps 5 degrees every 40 ms, so one turn takes 72 ticks, about 2.9
                // seconds.
                angle = (angle + 5) % 360;
                table.Invalidate();
            };
            // The side is the image diagonal, so the image fits at every angle: a 30x40 image
            // gives sqrt(2500) + 1, a 51x51 client area.
            int side = (int)Math.Sqrt(image.Width * image.Width + image.Height * image.Height) + 1;
            var form = new Form { ClientSize = new Size(side, side) };
            form.Controls.Add(table);
            Application.Run(form);
        }
    }
}
