using System.Drawing;
using System.Windows.Forms;

namespace UiBot.Widget
{
    public class WizardAnimationForm : Form
    {
        public WizardAnimationForm(string animation)
        {
            // a PictureBox plays the frames of an animated GIF
            var picture = new PictureBox { Dock = DockStyle.Fill, Image = Image.FromFile(animation) };
            ClientSize = picture.Image.Size;
            Controls.Add(picture);
        }
    }
}
