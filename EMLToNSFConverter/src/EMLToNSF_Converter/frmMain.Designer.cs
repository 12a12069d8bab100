using System.Drawing;
using System.Windows.Forms;
using EMLToNSF_Converter.Properties;

namespace EMLToNSF_Converter
{
    public partial class frmMain
    {
        private void InitializeComponent()
        {
            this.mainMenu = new MenuStrip();
            this.fileMenuItem = new ToolStripMenuItem();
            this.openMenuItem = new ToolStripMenuItem();
            this.exitMenuItem = new ToolStripMenuItem();
            this.helpMenuItem = new ToolStripMenuItem();
            this.helpContentsMenuItem = new ToolStripMenuItem();
            this.supportMenuItem = new ToolStripMenuItem();
            this.buyOnlineMenuItem = new ToolStripMenuItem();
            this.productPageMenuItem = new ToolStripMenuItem();
            this.prerequisitesMenuItem = new ToolStripMenuItem();
            this.registerMenuItem = new ToolStripMenuItem();
            this.aboutMenuItem = new ToolStripMenuItem();
            this.mainTableLayoutPanel = new TableLayoutPanel();
            this.toolBarPanel = new Panel();
            this.toolBar = new ToolStrip();
            this.homeButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.openButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.supportButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.buyButton = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.helpButton = new ToolStripButton();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.exitButton = new ToolStripButton();
            this.MainPanel = new Panel();
            this.mainMenu.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.toolBarPanel.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.helpMenuItem });
            this.mainMenu.Location = new Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new Size(885, 24);
            this.mainMenu.TabIndex = 0;
            this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.openMenuItem, this.exitMenuItem });
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            this.openMenuItem.Image = Resources.IndexImage();
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Text = "&Open";
            this.openMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            this.exitMenuItem.Image = Resources.ExitCopyImage();
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.ExitMenuItem_Click);
            this.helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.helpContentsMenuItem, this.supportMenuItem, this.buyOnlineMenuItem, this.productPageMenuItem, this.prerequisitesMenuItem, this.registerMenuItem, this.aboutMenuItem });
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "&Help";
            this.helpContentsMenuItem.Image = Resources.HelpImage();
            this.helpContentsMenuItem.Name = "helpContentsMenuItem";
            this.helpContentsMenuItem.Text = "&Contents";
            this.helpContentsMenuItem.Click += new System.EventHandler(this.HelpContentsMenuItem_Click);
            this.supportMenuItem.Image = Resources.SupportCopyImage();
            this.supportMenuItem.Name = "supportMenuItem";
            this.supportMenuItem.Text = "&Support";
            this.supportMenuItem.Click += new System.EventHandler(this.SupportMenuItem_Click);
            this.buyOnlineMenuItem.Enabled = false;
            this.buyOnlineMenuItem.Image = Resources.BuyImage();
            this.buyOnlineMenuItem.Name = "buyOnlineMenuItem";
            this.buyOnlineMenuItem.Text = "&Buy Online";
            this.buyOnlineMenuItem.Click += new System.EventHandler(this.BuyOnlineMenuItem_Click);
            this.productPageMenuItem.Image = Resources.HomeImageTwo();
            this.productPageMenuItem.Name = "productPageMenuItem";
            this.productPageMenuItem.Text = "&Product Page";
            this.productPageMenuItem.Click += new System.EventHandler(this.ProductPageMenuItem_Click);
            this.prerequisitesMenuItem.Image = Resources.PrerequisiteImage();
            this.prerequisitesMenuItem.Name = "prerequisitesMenuItem";
            this.prerequisitesMenuItem.Text = "P&rerequisites";
            this.prerequisitesMenuItem.Click += new System.EventHandler(this.PrerequisitesMenuItem_Click);
            this.registerMenuItem.Image = Resources.RegisteredComponentImage();
            this.registerMenuItem.Name = "registerMenuItem";
            this.registerMenuItem.Text = "&Register";
            this.registerMenuItem.Click += new System.EventHandler(this.RegisterMenuItem_Click);
            this.aboutMenuItem.Image = Resources.HomeImageThree();
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Text = "&About";
            this.aboutMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.toolBarPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.MainPanel, 0, 1);
            this.mainTableLayoutPanel.Dock = DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new Point(0, 24);
            this.mainTableLayoutPanel.Margin = new Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 2;
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 62F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Size = new Size(885, 565);
            this.mainTableLayoutPanel.TabIndex = 1;
            // 
            // toolBarPanel
            // 
            this.toolBarPanel.BackgroundImage = Resources.HeaderImage();
            this.toolBarPanel.Controls.Add(this.toolBar);
            this.toolBarPanel.Dock = DockStyle.Fill;
            this.toolBarPanel.Margin = new Padding(0);
            this.toolBarPanel.Name = "toolBarPanel";
            this.toolBarPanel.Size = new Size(885, 62);
            this.toolBarPanel.TabIndex = 0;
            // 
            // toolBar
            // 
            this.toolBar.BackColor = Color.Transparent;
            this.toolBar.Dock = DockStyle.Fill;
            this.toolBar.GripStyle = ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new ToolStripItem[] { this.homeButton, this.toolStripSeparator1, this.openButton, this.toolStripSeparator2, this.supportButton, this.toolStripSeparator3, this.buyButton, this.toolStripSeparator4, this.helpButton, this.toolStripSeparator5, this.exitButton });
            this.toolBar.Name = "toolBar";
            this.toolBar.TabIndex = 0;
            this.homeButton.Image = Resources.HomeImageOne();
            this.homeButton.ImageScaling = ToolStripItemImageScaling.None;
            this.homeButton.Name = "homeButton";
            this.homeButton.Text = "Home";
            this.homeButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.homeButton.Click += new System.EventHandler(this.HomeButton_Click);
            this.openButton.Image = Resources.ExportOutlookImage();
            this.openButton.ImageScaling = ToolStripItemImageScaling.None;
            this.openButton.Name = "openButton";
            this.openButton.Text = "Open";
            this.openButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.openButton.Click += new System.EventHandler(this.OpenButton_Click);
            this.supportButton.Image = Resources.SupportCopyImage();
            this.supportButton.ImageScaling = ToolStripItemImageScaling.None;
            this.supportButton.Name = "supportButton";
            this.supportButton.Text = "Support";
            this.supportButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.supportButton.Click += new System.EventHandler(this.SupportButton_Click);
            this.buyButton.Enabled = false;
            this.buyButton.Image = Resources.BuyImage();
            this.buyButton.ImageScaling = ToolStripItemImageScaling.None;
            this.buyButton.Name = "buyButton";
            this.buyButton.Text = "Buy";
            this.buyButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.buyButton.Click += new System.EventHandler(this.BuyButton_Click);
            this.helpButton.Image = Resources.HelpImage();
            this.helpButton.ImageScaling = ToolStripItemImageScaling.None;
            this.helpButton.Name = "helpButton";
            this.helpButton.Text = "Help";
            this.helpButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            this.exitButton.Image = Resources.ExitCopyImage();
            this.exitButton.ImageScaling = ToolStripItemImageScaling.None;
            this.exitButton.Name = "exitButton";
            this.exitButton.Text = "Exit";
            this.exitButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.exitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // MainPanel
            // 
            this.MainPanel.BackgroundImage = Resources.NewHomeCopyImage();
            this.MainPanel.Dock = DockStyle.Fill;
            this.MainPanel.Margin = new Padding(0);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new Size(885, 503);
            this.MainPanel.TabIndex = 1;
            this.MainPanel.Paint += new PaintEventHandler(this.MainPanel_Paint);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(7F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(885, 589);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.mainMenu);
            this.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.MainMenuStrip = this.mainMenu;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.FrmMain_FormClosed);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.toolBarPanel.ResumeLayout(false);
            this.toolBarPanel.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
