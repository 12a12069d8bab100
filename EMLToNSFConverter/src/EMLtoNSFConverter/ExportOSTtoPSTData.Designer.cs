namespace EMLtoNSFConverter
{
    public partial class ExportOSTtoPSTData : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox textBoxpath;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button btnbrws;
        private System.Windows.Forms.Button button2Export;
        private System.Windows.Forms.Button buttoncancel;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.LinkLabel label2;

        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOSTtoPSTData));
            this.textBoxpath = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnbrws = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.button2Export = new System.Windows.Forms.Button();
            this.buttoncancel = new System.Windows.Forms.Button();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label2 = new System.Windows.Forms.LinkLabel();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.textBoxpath.Enabled = false;
            this.textBoxpath.Location = new System.Drawing.Point(11, 16);
            this.textBoxpath.Multiline = true;
            this.textBoxpath.Name = "textBoxpath";
            this.textBoxpath.Size = new System.Drawing.Size(501, 32);
            this.textBoxpath.TabIndex = 5;
            this.groupBox2.Controls.Add(this.btnbrws);
            this.groupBox2.Controls.Add(this.textBoxpath);
            this.groupBox2.Location = new System.Drawing.Point(9, 44);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(605, 56);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.btnbrws.Location = new System.Drawing.Point(520, 16);
            this.btnbrws.Name = "btnbrws";
            this.btnbrws.Size = new System.Drawing.Size(75, 32);
            this.btnbrws.TabIndex = 6;
            this.btnbrws.Text = "Browse";
            this.btnbrws.UseVisualStyleBackColor = true;
            this.btnbrws.Click += new System.EventHandler(this.btnbrws_Click);
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(13, 28);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(91, 13);
            this.linkLabel1.TabIndex = 13;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Select Save Path";
            this.button2Export.Location = new System.Drawing.Point(222, 257);
            this.button2Export.Name = "button2Export";
            this.button2Export.Size = new System.Drawing.Size(120, 40);
            this.button2Export.TabIndex = 14;
            this.button2Export.Text = "EXPORT";
            this.button2Export.UseVisualStyleBackColor = true;
            this.button2Export.Click += new System.EventHandler(this.button2Export_Click);
            this.buttoncancel.Location = new System.Drawing.Point(348, 257);
            this.buttoncancel.Name = "buttoncancel";
            this.buttoncancel.Size = new System.Drawing.Size(85, 40);
            this.buttoncancel.TabIndex = 15;
            this.buttoncancel.Text = "Cancel";
            this.buttoncancel.UseVisualStyleBackColor = true;
            this.buttoncancel.Click += new System.EventHandler(this.btncncl_Click);
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkLabel3.Location = new System.Drawing.Point(13, 105);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(40, 13);
            this.linkLabel3.TabIndex = 16;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Status";
            this.progressBar1.Location = new System.Drawing.Point(14, 225);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(600, 18);
            this.progressBar1.TabIndex = 17;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(13, 173);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(601, 49);
            this.label3.TabIndex = 18;
            this.label2.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.label2.Location = new System.Drawing.Point(14, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(600, 23);
            this.label2.TabIndex = 19;
            this.label2.TabStop = true;
            this.label2.Text = "label2";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(626, 324);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.linkLabel3);
            this.Controls.Add(this.buttoncancel);
            this.Controls.Add(this.button2Export);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportOSTtoPSTData";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "OST to NSF Converter Software Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportOSTtoPSTData_FormClosing);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
