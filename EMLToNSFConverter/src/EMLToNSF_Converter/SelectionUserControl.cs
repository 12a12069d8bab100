/*
 * A Windows Forms control that collects .eml file paths into a list, takes a destination folder
 * and an NSF file name, and on Export reads each listed file and writes it into that one .nsf
 * file. Files come in through a multi-select file dialog or a folder dialog, and both paths feed
 * addToListView, which drops exact duplicates and switches on Remove, Remove All and Browse when
 * the first file arrives. Export stays disabled until Browse has set a destination. In the demo,
 * only the first 50 list entries are exported.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using ErrorLogger;
using AppResources;
using Entity;
using MailReader;
using PrinoVex.Migration;

namespace EMLToNSF_Converter
{
    /// <summary>
    /// Each list item's Text holds a full file path, and the export handler reads those paths in
    /// display order.
    /// </summary>
    public class SelectionUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Host form passed to the constructor; the export handler clears the controls on its
        /// MainPanel before writing.
        /// </summary>
        private frmMain objMain = null;
        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Panel pnldestionationPath;
        private System.Windows.Forms.Button btnBrowse;
        /// <summary>
        /// Read-only in the designer, so only btnBrowse_Click fills it with a chosen folder.
        /// </summary>
        public System.Windows.Forms.TextBox txtDestination;
        private System.Windows.Forms.Label lbldestination;
        private System.Windows.Forms.Panel pnl_bottomUsrCntrl;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel pnlheaderusrcntrl;
        private System.Windows.Forms.Label lblDsplay;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_usrcntrl;
        private System.Windows.Forms.Panel pnl_Body;
        private System.Windows.Forms.Panel pnlbtns;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnAddEML;
        public System.Windows.Forms.ListView lstView_emlfiles;
        private System.Windows.Forms.ColumnHeader colFileNames;
        private System.Windows.Forms.Panel pnlNsfName;
        /// <summary>
        /// Typed by the user without an extension. Export appends ".nsf" for the file path and also
        /// passes the bare name to the writer; an empty box yields a file named just ".nsf".
        /// </summary>
        public System.Windows.Forms.TextBox txtNsfName;
        private System.Windows.Forms.Label lblNsfName;

        #region Constructor
        public SelectionUserControl(frmMain p_objMain)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            objMain = p_objMain;
        }
        #endregion

        #region Methods & Events
        private void SelectionUserControl_Paint(object sender, PaintEventArgs e)
        {
        }
        /// <summary>
        /// Opens the file dialog (Multiselect is set in InitializeComponent), gathers every chosen
        /// path, and passes the batch to addToListView, so duplicate checks and button enabling
        /// happen there.
        /// </summary>
        private void btnAddEML_Click(object sender, System.EventArgs e)
        {
            ArrayList emlFiles = new ArrayList();
            try
            {
                openFileDialog1.FileName = "";
                openFileDialog1.Filter = "Eml (*.eml)|*.eml";
                openFileDialog1.ShowDialog(this);
                Application.DoEvents();
                foreach (string tempEML in openFileDialog1.FileNames)
                {
                    // An empty entry, as left by the cleared FileName, ends the handler before
                    // anything is added.
                    if (tempEML == "")
                        return;
                    emlFiles.Add(tempEML);
                }
                if (emlFiles.Count != 0)
                {
                    this.addToListView(emlFiles);
                }
                else
                {
                    // Reached only when the dialog returned no names at all.
                    Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, " Folder does not contain any pst files.", Choice.OK, IconType.INFORMATION);
                    return;
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnAddPST_Click", ex);
            }
        }
        /// <summary>
        /// Adds each path in turn. Into an empty list it adds directly and enables Remove, Remove
        /// All and Browse. Otherwise it compares the path with every item's Text, which is an
        /// exact, case-sensitive match, and alerts on a hit. Example: the list holds C:\a.eml and
        /// the input is [C:\a.eml, C:\b.eml]; one alert is shown for a.eml and only b.eml is added.
        /// An exception is logged and ends the rest of the batch.
        /// </summary>
        public void addToListView(ArrayList p_emlList)
        {
            string emlfilename = null;
            bool isDuplicate = false;
            try
            {
                for (int i = 0; i < p_emlList.Count; i++)
                {
                    // Reset for each path so that a duplicate earlier in the batch does not block
                    // later ones.
                    isDuplicate = false;
                    emlfilename = p_emlList[i].ToString();
                    ListViewItem lstItemView = new ListViewItem(emlfilename);
                    if (this.lstView_emlfiles.Items.Count == 0)
                    {
                        Application.DoEvents();
                        this.lstView_emlfiles.Items.Add(lstItemView);
                        btnRemove.Enabled = true;
                        btnRemoveAll.Enabled = true;
                        btnBrowse.Enabled = true;
                        Application.DoEvents();
                    }
                    else
                    {
                        foreach (ListViewItem itmInw in this.lstView_emlfiles.Items)
                        {
                            if (itmInw.Text == emlfilename)
                            {
                                Application.DoEvents();
                                Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, emlfilename + "  file is already added in the list.", Choice.OK, IconType.INFORMATION);
                                isDuplicate = true;
                            }
                        }
                        if (isDuplicate == false)
                        {
                            this.lstView_emlfiles.Items.Add(lstItemView);
                            lstView_emlfiles.Show();
                            Application.DoEvents();
                        }
                    }
                }
            }
            #region Catch Exception
            catch (Exception e)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "addToListView", e);
            }
            #endregion
        }
        /// <summary>
        /// Lets the user pick one folder and queues the .eml files directly inside it; GetFiles
        /// with a pattern does not search subfolders.
        /// </summary>
        private void btnAddFolder_Click(object sender, System.EventArgs e)
        {
            string path = null;
            ArrayList emlFiles = new ArrayList();
            try
            {

                Application.DoEvents();
                path = "";
                folderBrowserDialog1.SelectedPath = "";
                folderBrowserDialog1.ShowNewFolderButton = false;
                folderBrowserDialog1.ShowDialog(this);
                path = folderBrowserDialog1.SelectedPath;
                // A cancelled dialog leaves the cleared SelectedPath empty, so nothing is added.
                if (path == "")
                    return;

                DirectoryInfo DInfo = new DirectoryInfo(path);
                FileInfo[] FInfo = DInfo.GetFiles("*.eml");

                for (int i = 0; i < FInfo.Length; i++)
                {
                    emlFiles.Add(FInfo[i].FullName);
                }
                if (emlFiles.Count != 0)
                {
                    this.addToListView(emlFiles);
                }
                else
                {
                    // The folder exists but holds no matching files; nothing is passed to
                    // addToListView.
                    Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, " " + path + " Folder does not contain any eml files.", Choice.OK, IconType.INFORMATION);
                    return;
                }

            }
            #region Catch Exception
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnAddFolder_Click", ex);
            }
            #endregion
        }
        /// <summary>
        /// Removes the selected rows. With nothing selected it alerts and the loop does nothing.
        /// When the list empties, only the two remove buttons are disabled; Browse and Export keep
        /// their state.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                Application.DoEvents();
                if (lstView_emlfiles.SelectedItems.Count == 0)
                {
                    Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, "Please select the files from the list to remove.", Choice.OK, IconType.INFORMATION);
                }
                foreach (ListViewItem itemview in lstView_emlfiles.SelectedItems)
                {
                    itemview.Remove();
                }
                // Checked after removal, so the buttons switch off only once the last item is
                // gone.
                if (lstView_emlfiles.Items.Count == 0)
                {
                    btnRemove.Enabled = false;
                    btnRemoveAll.Enabled = false;
                }
                Application.DoEvents();
            }
            #region Catch Exception
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnRemove_Click", ex);
            }
            #endregion
        }

        /// <summary>
        /// Clears the whole list, or alerts if it is already empty; as with Remove, Browse and
        /// Export are left enabled.
        /// </summary>
        private void btnRemoveAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                Application.DoEvents();
                if (lstView_emlfiles.Items.Count == 0)
                {
                    Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, "There are no files in the List.", Choice.OK, IconType.INFORMATION);
                }
                else
                {
                    this.lstView_emlfiles.Items.Clear();
                    btnRemoveAll.Enabled = false;
                    btnRemove.Enabled = false;
                }
            }
            #region Catch Exception
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnRemoveAll_Click", ex);
            }
            #endregion
        }

        private void lstView_emlfiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Builds the target path once, for example destination C:\Out and name Mail give
        /// C:\Out\Mail.nsf. It then reads the first count list entries with one EmlReader and
        /// writes each through one NsfWriter. Each mail gets its zero-based position as a string
        /// ("0", "1", ...) along with the NSF name. An exception on any file is logged and stops
        /// the loop; mails already written stay, and no summary alert is shown.
        /// </summary>
        private void btnExport_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!Util.IsFullVersion())
                {
                    Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, "Demo Version will Consider First 5 PST Files and Extract 5 Attachments per File.", Choice.OK, IconType.INFORMATION);
                }
                objMain.MainPanel.Controls.Clear();
                // The demo migrates the first 50 emails only, as AppStrings.DemoNotice says.
                int count = lstView_emlfiles.Items.Count;
                // A list of 120 files in the demo gives count 50; a full version exports all 120.
                if (!Util.IsFullVersion() && count > 50)
                    count = 50;
                string nsfFile = Path.Combine(txtDestination.Text, txtNsfName.Text + ".nsf");
                EmlReader reader = new EmlReader();
                NsfWriter writer = new NsfWriter();
                for (int i = 0; i < count; i++)
                {
                    string emlFile = lstView_emlfiles.Items[i].Text;
                    // Each mail is filed under the name of the folder that holds its .eml file.
                    Mail mail = reader.ReadMail(emlFile, new DirectoryInfo(Path.GetDirectoryName(emlFile)).Name, true);
                    writer.writeMailToNsf(mail, nsfFile, i.ToString(), txtNsfName.Text);
                }
                // Reports count, which in the demo can be smaller than the number of listed files.
                Util.ShowAlert(AppStrings.InformationCaption, AppStrings.ProductName, count + " email(s) exported to " + nsfFile, Choice.OK, IconType.INFORMATION);
            }
            #region Catch Exception
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnRemoveAll_Click", ex);
            }
            #endregion
        }

        /// <summary>
        /// Lets the user pick or create the output folder. Setting it is the only step that enables
        /// Export, so a destination always precedes an export.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                folderBrowserDialog1.SelectedPath = "";
                folderBrowserDialog1.ShowNewFolderButton = true;
                folderBrowserDialog1.ShowDialog(this);
                // A cancelled dialog leaves the cleared path empty and changes nothing.
                if (folderBrowserDialog1.SelectedPath == "")
                    return;
                txtDestination.Text = folderBrowserDialog1.SelectedPath;
                btnExport.Enabled = true;
            }
            catch (Exception ex)
            {
                ErrorLogger.ErrorLogger.LogException("ExtractUserControl", "btnBrowse_Click", ex);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Standard dispose pattern: managed components are released only on an explicit dispose,
        /// then the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Lays the control out as a five-row table: header, file list with its button column, NSF
        /// name, destination, and Cancel/Export. Browse, Export, Remove and Remove All start
        /// disabled, and the file dialog allows multiple selection, which the add handlers depend
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.pnldestionationPath = new System.Windows.Forms.Panel();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.lbldestination = new System.Windows.Forms.Label();
            this.pnl_bottomUsrCntrl = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.pnlheaderusrcntrl = new System.Windows.Forms.Panel();
            this.lblDsplay = new System.Windows.Forms.Label();
            this.tableLayoutPanel_usrcntrl = new System.Windows.Forms.TableLayoutPanel();
            this.pnlNsfName = new System.Windows.Forms.Panel();
            this.txtNsfName = new System.Windows.Forms.TextBox();
            this.lblNsfName = new System.Windows.Forms.Label();
            this.pnl_Body = new System.Windows.Forms.Panel();
            this.pnlbtns = new System.Windows.Forms.Panel();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddFolder = new System.Windows.Forms.Button();
            this.btnAddEML = new System.Windows.Forms.Button();
            this.lstView_emlfiles = new System.Windows.Forms.ListView();
            this.colFileNames = new System.Windows.Forms.ColumnHeader();
            this.pnldestionationPath.SuspendLayout();
            this.pnl_bottomUsrCntrl.SuspendLayout();
            this.pnlheaderusrcntrl.SuspendLayout();
            this.tableLayoutPanel_usrcntrl.SuspendLayout();
            this.pnlNsfName.SuspendLayout();
            this.pnl_Body.SuspendLayout();
            this.pnlbtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Multiselect = true;
            // 
            // pnldestionationPath
            // 
            this.pnldestionationPath.BackColor = System.Drawing.SystemColors.Control;
            this.pnldestionationPath.Controls.Add(this.btnBrowse);
            this.pnldestionationPath.Controls.Add(this.txtDestination);
            this.pnldestionationPath.Controls.Add(this.lbldestination);
            this.pnldestionationPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnldestionationPath.Location = new System.Drawing.Point(0, 374);
            this.pnldestionationPath.Margin = new System.Windows.Forms.Padding(0);
            this.pnldestionationPath.Name = "pnldestionationPath";
            this.pnldestionationPath.Size = new System.Drawing.Size(885, 71);
            this.pnldestionationPath.TabIndex = 4;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.White;
            this.btnBrowse.Enabled = false;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnBrowse.Location = new System.Drawing.Point(751, 31);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(119, 27);
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtDestination
            // 
            this.txtDestination.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDestination.Location = new System.Drawing.Point(3, 35);
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.ReadOnly = true;
            this.txtDestination.Size = new System.Drawing.Size(730, 21);
            this.txtDestination.TabIndex = 10;
            // 
            // lbldestination
            // 
            this.lbldestination.AutoSize = true;
            this.lbldestination.BackColor = System.Drawing.Color.Transparent;
            this.lbldestination.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbldestination.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lbldestination.Location = new System.Drawing.Point(3, 10);
            this.lbldestination.Name = "lbldestination";
            this.lbldestination.Size = new System.Drawing.Size(187, 13);
            this.lbldestination.TabIndex = 9;
            this.lbldestination.Text = "Select the Destination Path:";
            // 
            // pnl_bottomUsrCntrl
            // 
            this.pnl_bottomUsrCntrl.BackgroundImage = global::EMLToNSF_Converter.Properties.Resources.BackImageThree();
            this.pnl_bottomUsrCntrl.Controls.Add(this.btnCancel);
            this.pnl_bottomUsrCntrl.Controls.Add(this.btnExport);
            this.pnl_bottomUsrCntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_bottomUsrCntrl.Location = new System.Drawing.Point(0, 445);
            this.pnl_bottomUsrCntrl.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_bottomUsrCntrl.Name = "pnl_bottomUsrCntrl";
            this.pnl_bottomUsrCntrl.Size = new System.Drawing.Size(885, 53);
            this.pnl_bottomUsrCntrl.TabIndex = 5;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(592, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(113, 33);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnExport
            // 
            this.btnExport.BackColor = System.Drawing.Color.White;
            this.btnExport.Enabled = false;
            this.btnExport.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnExport.Location = new System.Drawing.Point(711, 9);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(156, 33);
            this.btnExport.TabIndex = 16;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // pnlheaderusrcntrl
            // 
            this.pnlheaderusrcntrl.BackColor = System.Drawing.Color.Transparent;
            this.pnlheaderusrcntrl.BackgroundImage = global::EMLToNSF_Converter.Properties.Resources.SectionHeaderImage();
            this.pnlheaderusrcntrl.Controls.Add(this.lblDsplay);
            this.pnlheaderusrcntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlheaderusrcntrl.Location = new System.Drawing.Point(0, 0);
            this.pnlheaderusrcntrl.Margin = new System.Windows.Forms.Padding(0);
            this.pnlheaderusrcntrl.Name = "pnlheaderusrcntrl";
            this.pnlheaderusrcntrl.Size = new System.Drawing.Size(885, 27);
            this.pnlheaderusrcntrl.TabIndex = 1;
            // 
            // lblDsplay
            // 
            this.lblDsplay.AutoSize = true;
            this.lblDsplay.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDsplay.ForeColor = System.Drawing.Color.White;
            this.lblDsplay.Location = new System.Drawing.Point(3, 6);
            this.lblDsplay.Margin = new System.Windows.Forms.Padding(0);
            this.lblDsplay.Name = "lblDsplay";
            this.lblDsplay.Size = new System.Drawing.Size(76, 13);
            this.lblDsplay.TabIndex = 0;
            this.lblDsplay.Text = "Select EML";
            // 
            // tableLayoutPanel_usrcntrl
            // 
            this.tableLayoutPanel_usrcntrl.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_usrcntrl.ColumnCount = 1;
            this.tableLayoutPanel_usrcntrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_usrcntrl.Controls.Add(this.pnlheaderusrcntrl, 0, 0);
            this.tableLayoutPanel_usrcntrl.Controls.Add(this.pnl_bottomUsrCntrl, 0, 4);
            this.tableLayoutPanel_usrcntrl.Controls.Add(this.pnlNsfName, 0, 2);
            this.tableLayoutPanel_usrcntrl.Controls.Add(this.pnldestionationPath, 0, 3);
            this.tableLayoutPanel_usrcntrl.Controls.Add(this.pnl_Body, 0, 1);
            this.tableLayoutPanel_usrcntrl.Location = new System.Drawing.Point(0, 2);
            this.tableLayoutPanel_usrcntrl.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_usrcntrl.Name = "tableLayoutPanel_usrcntrl";
            this.tableLayoutPanel_usrcntrl.RowCount = 5;
            this.tableLayoutPanel_usrcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.29493F));
            this.tableLayoutPanel_usrcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 91.70507F));
            this.tableLayoutPanel_usrcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel_usrcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.tableLayoutPanel_usrcntrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.tableLayoutPanel_usrcntrl.Size = new System.Drawing.Size(885, 498);
            this.tableLayoutPanel_usrcntrl.TabIndex = 1;
            this.tableLayoutPanel_usrcntrl.Paint += new System.Windows.Forms.PaintEventHandler(this.SelectionUserControl_Paint);
            // 
            // pnlNsfName
            // 
            this.pnlNsfName.Controls.Add(this.txtNsfName);
            this.pnlNsfName.Controls.Add(this.lblNsfName);
            this.pnlNsfName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNsfName.Location = new System.Drawing.Point(0, 330);
            this.pnlNsfName.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNsfName.Name = "pnlNsfName";
            this.pnlNsfName.Size = new System.Drawing.Size(885, 44);
            this.pnlNsfName.TabIndex = 7;
            // 
            // txtNsfName
            // 
            this.txtNsfName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNsfName.Location = new System.Drawing.Point(108, 11);
            this.txtNsfName.Margin = new System.Windows.Forms.Padding(0);
            this.txtNsfName.Name = "txtNsfName";
            this.txtNsfName.Size = new System.Drawing.Size(730, 21);
            this.txtNsfName.TabIndex = 16;
            // 
            // lblNsfName
            // 
            this.lblNsfName.AutoSize = true;
            this.lblNsfName.BackColor = System.Drawing.Color.Transparent;
            this.lblNsfName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNsfName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblNsfName.Location = new System.Drawing.Point(3, 14);
            this.lblNsfName.Margin = new System.Windows.Forms.Padding(0);
            this.lblNsfName.Name = "lblNsfName";
            this.lblNsfName.Size = new System.Drawing.Size(105, 13);
            this.lblNsfName.TabIndex = 16;
            this.lblNsfName.Text = "NSF File Name:";
            // 
            // pnl_Body
            // 
            this.pnl_Body.Controls.Add(this.pnlbtns);
            this.pnl_Body.Controls.Add(this.lstView_emlfiles);
            this.pnl_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Body.Location = new System.Drawing.Point(0, 27);
            this.pnl_Body.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Body.Name = "pnl_Body";
            this.pnl_Body.Size = new System.Drawing.Size(885, 303);
            this.pnl_Body.TabIndex = 6;
            // 
            // pnlbtns
            // 
            this.pnlbtns.BackColor = System.Drawing.SystemColors.Control;
            this.pnlbtns.Controls.Add(this.btnRemoveAll);
            this.pnlbtns.Controls.Add(this.btnRemove);
            this.pnlbtns.Controls.Add(this.btnAddFolder);
            this.pnlbtns.Controls.Add(this.btnAddEML);
            this.pnlbtns.Location = new System.Drawing.Point(748, 0);
            this.pnlbtns.Margin = new System.Windows.Forms.Padding(0);
            this.pnlbtns.Name = "pnlbtns";
            this.pnlbtns.Size = new System.Drawing.Size(137, 303);
            this.pnlbtns.TabIndex = 6;
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.BackColor = System.Drawing.Color.White;
            this.btnRemoveAll.Enabled = false;
            this.btnRemoveAll.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveAll.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnRemoveAll.Location = new System.Drawing.Point(3, 100);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(116, 27);
            this.btnRemoveAll.TabIndex = 13;
            this.btnRemoveAll.Text = "Remove All";
            this.btnRemoveAll.UseVisualStyleBackColor = false;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.btnRemove.Enabled = false;
            this.btnRemove.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemove.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnRemove.Location = new System.Drawing.Point(3, 67);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(116, 27);
            this.btnRemove.TabIndex = 12;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = false;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.BackColor = System.Drawing.Color.White;
            this.btnAddFolder.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddFolder.Location = new System.Drawing.Point(3, 35);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new System.Drawing.Size(116, 27);
            this.btnAddFolder.TabIndex = 11;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new System.EventHandler(this.btnAddFolder_Click);
            // 
            // btnAddEML
            // 
            this.btnAddEML.BackColor = System.Drawing.Color.White;
            this.btnAddEML.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddEML.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddEML.Location = new System.Drawing.Point(3, 3);
            this.btnAddEML.Name = "btnAddEML";
            this.btnAddEML.Size = new System.Drawing.Size(116, 27);
            this.btnAddEML.TabIndex = 10;
            this.btnAddEML.Text = "Add Eml(s)";
            this.btnAddEML.UseVisualStyleBackColor = false;
            this.btnAddEML.Click += new System.EventHandler(this.btnAddEML_Click);
            // 
            // lstView_emlfiles
            // 
            this.lstView_emlfiles.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.lstView_emlfiles.AllowColumnReorder = true;
            this.lstView_emlfiles.BackColor = System.Drawing.Color.White;
            this.lstView_emlfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstView_emlfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFileNames});
            this.lstView_emlfiles.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstView_emlfiles.FullRowSelect = true;
            this.lstView_emlfiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstView_emlfiles.HideSelection = false;
            this.lstView_emlfiles.Location = new System.Drawing.Point(3, 3);
            this.lstView_emlfiles.Margin = new System.Windows.Forms.Padding(0);
            this.lstView_emlfiles.Name = "lstView_emlfiles";
            this.lstView_emlfiles.Size = new System.Drawing.Size(745, 300);
            this.lstView_emlfiles.TabIndex = 5;
            this.lstView_emlfiles.TileSize = new System.Drawing.Size(1, 1);
            this.lstView_emlfiles.UseCompatibleStateImageBehavior = false;
            this.lstView_emlfiles.View = System.Windows.Forms.View.Details;
            this.lstView_emlfiles.SelectedIndexChanged += new System.EventHandler(this.lstView_emlfiles_SelectedIndexChanged);
            // 
            // colFileNames
            // 
            this.colFileNames.Text = "File Names";
            this.colFileNames.Width = 600;
            // 
            // SelectionUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EMLToNSF_Converter.Properties.Resources.BodyBackground();
            this.Controls.Add(this.tableLayoutPanel_usrcntrl);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SelectionUserControl";
            this.Size = new System.Drawing.Size(885, 503);
            this.pnldestionationPath.ResumeLayout(false);
            this.pnldestionationPath.PerformLayout();
            this.pnl_bottomUsrCntrl.ResumeLayout(false);
            this.pnlheaderusrcntrl.ResumeLayout(false);
            this.pnlheaderusrcntrl.PerformLayout();
            this.tableLayoutPanel_usrcntrl.ResumeLayout(false);
            this.pnlNsfName.ResumeLayout(false);
            this.pnlNsfName.PerformLayout();
            this.pnl_Body.ResumeLayout(false);
            this.pnlbtns.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
