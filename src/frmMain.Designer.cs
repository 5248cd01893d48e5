using System.Windows.Forms;

namespace GalvoLin
{
	public partial class frmMain : Form
	{
		internal TextBox txtSrcServer = new TextBox();
		internal TextBox txtSrcData = new TextBox();
		internal CheckBox chkSql2000 = new CheckBox();
		internal TextBox txtDestSql = new TextBox();
		internal TextBox txtDestDatabase = new TextBox();
		internal RadioButton radSrc = new RadioButton();
		internal RadioButton radDest = new RadioButton();
		internal Button btnTest = new Button();
		internal TextBox txtSrcImages = new TextBox();
		internal Button btnImageBrowse = new Button();
		internal FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
		internal ComboBox cboDepartments = new ComboBox();
		internal CheckBox chkSearch = new CheckBox();
		internal RadioButton radCopy = new RadioButton();
		internal RadioButton radCopySkip = new RadioButton();
		internal RadioButton radMove = new RadioButton();
		internal Button btnConvert = new Button();
		internal Button btnReport = new Button();
		internal MenuStrip MenuStrip1 = new MenuStrip();
		internal ToolStripMenuItem SourceToolStripMenuItem = new ToolStripMenuItem("Source");
		internal ToolStripMenuItem DestinationToolStripMenuItem = new ToolStripMenuItem("Destination");
		internal ToolStripMenuItem ConversionStatsToolStripMenuItem = new ToolStripMenuItem("Conversion Stats");

		public frmMain()
		{
			InitializeComponent();
		}

		private static T Place<T>(T control, Control parent, string text, int x, int y, int width) where T : Control
		{
			control.Text = text;
			control.SetBounds(x, y, width, control.Height);
			parent.Controls.Add(control);
			return control;
		}

		private void InitializeComponent()
		{
			GroupBox grpSource = Place(new GroupBox(), this, "Source", 12, 30, 450);
			GroupBox grpDest = Place(new GroupBox(), this, "Destination", 12, 120, 450);
			GroupBox grpImages = Place(new GroupBox(), this, "Images", 12, 240, 450);
			grpSource.Height = grpDest.Height = 80;
			grpImages.Height = 160;
			Place(new Label(), grpSource, "Server", 10, 22, 95);
			Place(txtSrcServer, grpSource, "", 110, 19, 200);
			Place(new Label(), grpSource, "Database", 10, 50, 95);
			Place(txtSrcData, grpSource, "", 110, 47, 200);
			Place(chkSql2000, grpSource, "SQL 2000", 330, 18, 100);
			Place(new Label(), grpDest, "SQL Server", 10, 22, 95);
			Place(txtDestSql, grpDest, "", 110, 19, 200);
			Place(new Label(), grpDest, "Database", 10, 50, 95);
			Place(txtDestDatabase, grpDest, "", 110, 47, 200);
			Place(radSrc, this, "Source", 22, 206, 90).Checked = true;
			Place(radDest, this, "Destination", 122, 206, 110);
			Place(btnTest, this, "Test", 242, 204, 80);
			Place(new Label(), grpImages, "Image folder", 10, 22, 95);
			Place(txtSrcImages, grpImages, "", 110, 19, 240);
			Place(btnImageBrowse, grpImages, "Browse...", 360, 17, 80);
			Place(new Label(), grpImages, "Department", 10, 50, 95);
			Place(cboDepartments, grpImages, "", 110, 47, 240).DropDownStyle = ComboBoxStyle.DropDownList;
			Place(chkSearch, grpImages, "Include subfolders", 110, 74, 200);
			Place(radCopy, grpImages, "Copy", 10, 100, 90).Checked = true;
			Place(radCopySkip, grpImages, "Copy, skip existing", 110, 100, 160);
			Place(radMove, grpImages, "Move", 280, 100, 90);
			Place(btnConvert, grpImages, "Convert Images", 10, 128, 120);
			Place(btnReport, this, "Report", 12, 410, 80);
			ToolStripMenuItem mnuTest = new ToolStripMenuItem("Test Connection");
			ToolStripMenuItem mnuReports = new ToolStripMenuItem("Reports");
			mnuTest.DropDownItems.AddRange(new ToolStripItem[] { SourceToolStripMenuItem, DestinationToolStripMenuItem });
			mnuReports.DropDownItems.Add(ConversionStatsToolStripMenuItem);
			MenuStrip1.Items.AddRange(new ToolStripItem[] { mnuTest, mnuReports });
			Controls.Add(MenuStrip1);
			MainMenuStrip = MenuStrip1;
			ClientSize = new System.Drawing.Size(474, 445);
			Text = "GalvoLin";
			txtDestDatabase.Leave += txtDestDatabase_Leave;
			btnTest.Click += btnTest_Click;
			btnImageBrowse.Click += btnImageBrowse_Click;
			radMove.CheckedChanged += radMove_CheckedChanged;
			btnConvert.Click += btnConvert_Click;
			btnReport.Click += btnReport_Click;
			SourceToolStripMenuItem.Click += SourceToolStripMenuItem_Click;
			DestinationToolStripMenuItem.Click += DestinationToolStripMenuItem_Click;
			ConversionStatsToolStripMenuItem.Click += ConversionStatsToolStripMenuItem_Click;
		}
	}
}
