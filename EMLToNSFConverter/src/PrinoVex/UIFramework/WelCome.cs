/*
 * The welcome screen: a heading (FirstLink) over two links. The first link raises
 * SendProductLinkEvent, the second SendHelpLinkEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrinoVex.UIFramework
{
    public class LinkEventArgs : EventArgs
    {
    }

    public class WelCome : UserControl
    {
        public delegate void SendEventHandler(object sender, LinkEventArgs e);

        public event SendEventHandler SendProductLinkEvent;
        public event SendEventHandler SendHelpLinkEvent;

        private Label lblHeading;
        internal LinkLabel lnkFirst;
        internal LinkLabel lnkSecond;

        public WelCome()
        {
            // Creates the heading and both links and hooks up their LinkClicked handlers; the
            // three text properties below read and write these fields, so they need this call to
            // have run first.
            InitializeComponent();
        }

        public string FirstLink
        {
            get { return lblHeading.Text; }
            set { lblHeading.Text = value; }
        }

        public string FirstLinkText
        {
            get { return lnkFirst.Text; }
            set { lnkFirst.Text = value; }
        }

        public string SecondLinkText
        {
            get { return lnkSecond.Text; }
            set { lnkSecond.Text = value; }
        }

        private void lnkFirst_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An event with no subscribers is null, so raising it without this check would throw;
            // with no listener, a click does nothing. A new LinkEventArgs, which carries no data,
            // is sent on each click.
            if (SendProductLinkEvent != null)
                SendProductLinkEvent(this, new LinkEventArgs());
        }

        private void lnkSecond_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (SendHelpLinkEvent != null)
                SendHelpLinkEvent(this, new LinkEventArgs());
        }

        /// <summary>
        /// Places the heading at (40,40) in 12-point bold and the links at (60,90) and (60,125)
        /// with tab order 0 and 1; layout stays suspended until all three are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeading = new Label();
            this.lnkFirst = new LinkLabel();
            this.lnkSecond = new LinkLabel();
            this.SuspendLayout();
            this.lblHeading.AutoSize = true;
            this.lblHeading.BackColor = Color.Transparent;
            this.lblHeading.Font = new Font("Verdana", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblHeading.ForeColor = Color.MidnightBlue;
            this.lblHeading.Location = new Point(40, 40);
            this.lblHeading.Name = "lblHeading";
            this.lnkFirst.AutoSize = true;
            this.lnkFirst.BackColor = Color.Transparent;
            this.lnkFirst.Location = new Point(60, 90);
            this.lnkFirst.Name = "lnkFirst";
            this.lnkFirst.TabIndex = 0;
            this.lnkFirst.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkFirst_LinkClicked);
            this.lnkSecond.AutoSize = true;
            this.lnkSecond.BackColor = Color.Transparent;
            this.lnkSecond.Location = new Point(60, 125);
            this.lnkSecond.Name = "lnkSecond";
            this.lnkSecond.TabIndex = 1;
            this.lnkSecond.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSecond_LinkClicked);
            this.BackgroundImage = EMLToNSF_Converter.Properties.Resources.BodyBackground();
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.lnkFirst);
            this.Controls.Add(this.lnkSecond);
            this.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Name = "WelCome";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
