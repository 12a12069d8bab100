/*
 * Borderless splash form, 347 by 181 client pixels and centred on screen, whose only content is
 * the SplashImage resource drawn as its background.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EMLToNSF_Converter
{
    public class Spash : Form
    {
        private IContainer components = null;

        public Spash()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container is released only when disposing is true, meaning an explicit Dispose call
        /// rather than the finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Settings are applied between SuspendLayout and ResumeLayout(false), so no layout pass
        /// runs per property. The 6 by 13 AutoScaleDimensions is the font size the form scales
        /// against.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = EMLToNSF_Converter.Properties.Resources.SplashImage();
            this.ClientSize = new Size(347, 181);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Spash";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Spash";
            this.ResumeLayout(false);
        }
    }
}
