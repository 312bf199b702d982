/*
 * Queues downloads from typed web addresses and shows them in a grid rebuilt from
 * DownloadRegistry's list. Download checks the address, builds a DownloadEntry with a save path
 * and header text, then registers, watches and starts it. ShowDownloads runs at startup, after
 * adds and edits, and on each progress or completion event of a watched WebClient. Grid row
 * indexes match list indexes, which the double-click editor relies on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Site_Video_Capture;

public sealed partial class MainForm : Form
{
	private System.ComponentModel.IContainer components = null;
	private Label label1;
	private Button button1;
	private LinkLabel linkLabel1;
	private Label label2;
	private GroupBox groupBox1;
	private TextBox textBox1;
	private Button button2;
	private Label label3;
	private TextBox textBox2;
	private Label label4;
	private Label label5;
	private TextBox textBox3;
	private Label label6;
	private TextBox textBox4;
	private Button button3;
	private GroupBox groupBox2;
	private DataGridView downloadGrid;
	private DataGridViewTextBoxColumn fileColumn;
	private DataGridViewTextBoxColumn statusColumn;
	private ProgressImageColumn progressColumn;
	public CaptureOptions Options;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public MainForm()
	{
		InitializeComponent();
		// LoadSettings writes label2 and the grid, so it must follow InitializeComponent.
		LoadSettings();
	}

	private void InitializeComponent()
	{
		label1 = new Label();
		textBox1 = new TextBox();
		button1 = new Button();
		groupBox1 = new GroupBox();
		label3 = new Label();
		textBox2 = new TextBox();
		label4 = new Label();
		textBox3 = new TextBox();
		label5 = new Label();
		textBox4 = new TextBox();
		label6 = new Label();
		label2 = new Label();
		button2 = new Button();
		groupBox2 = new GroupBox();
		downloadGrid = new DataGridView();
		fileColumn = new DataGridViewTextBoxColumn();
		statusColumn = new DataGridViewTextBoxColumn();
		progressColumn = new ProgressImageColumn();
		button3 = new Button();
		linkLabel1 = new LinkLabel();
		groupBox1.SuspendLayout();
		groupBox2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)downloadGrid).BeginInit();
		this.SuspendLayout();
		label1.AutoSize = true;
		label1.Location = new Point(12, 15);
		label1.Text = "Video address:";
		textBox1.Location = new Point(110, 12);
		textBox1.Size = new Size(390, 20);
		textBox1.TabIndex = 0;
		button1.Location = new Point(506, 10);
		button1.Size = new Size(75, 23);
		button1.TabIndex = 1;
		button1.Text = "Download";
		button1.Click += new EventHandler(button1_Click);
		groupBox1.Controls.Add(label3);
		groupBox1.Controls.Add(textBox2);
		groupBox1.Controls.Add(label4);
		groupBox1.Controls.Add(textBox3);
		groupBox1.Controls.Add(label5);
		groupBox1.Controls.Add(textBox4);
		groupBox1.Location = new Point(12, 42);
		groupBox1.Size = new Size(569, 102);
		groupBox1.TabIndex = 2;
		groupBox1.Text = "Request headers";
		label3.AutoSize = true;
		label3.Location = new Point(10, 22);
		label3.Text = "Referer:";
		textBox2.Location = new Point(98, 19);
		textBox2.Size = new Size(461, 20);
		textBox2.TabIndex = 0;
		label4.AutoSize = true;
		label4.Location = new Point(10, 48);
		label4.Text = "Cookie:";
		textBox3.Location = new Point(98, 45);
		textBox3.Size = new Size(461, 20);
		textBox3.TabIndex = 1;
		label5.AutoSize = true;
		label5.Location = new Point(10, 74);
		label5.Text = "User-Agent:";
		textBox4.Location = new Point(98, 71);
		textBox4.Size = new Size(461, 20);
		textBox4.TabIndex = 2;
		label6.AutoSize = true;
		label6.Location = new Point(12, 158);
		label6.Text = "Save folder:";
		label2.AutoEllipsis = true;
		label2.Location = new Point(110, 158);
		label2.Size = new Size(390, 16);
		button2.Location = new Point(506, 153);
		button2.Size = new Size(75, 23);
		button2.TabIndex = 3;
		button2.Text = "Browse...";
		button2.Click += new EventHandler(button2_Click);
		groupBox2.Controls.Add(downloadGrid);
		groupBox2.Location = new Point(12, 186);
		groupBox2.Size = new Size(569, 230);
		groupBox2.TabIndex = 4;
		groupBox2.Text = "Downloads";
		downloadGrid.AllowUserToAddRows = false;
		downloadGrid.AllowUserToDeleteRows = false;
		downloadGrid.AllowUserToResizeRows = false;
		downloadGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		downloadGrid.BackgroundColor = SystemColors.Window;
		downloadGrid.Columns.AddRange(new DataGridViewColumn[] {
            fileColumn,
            statusColumn,
            progressColumn});
		downloadGrid.Location = new Point(10, 19);
		downloadGrid.MultiSelect = false;
		downloadGrid.ReadOnly = true;
		downloadGrid.RowHeadersVisible = false;
		downloadGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		downloadGrid.Size = new Size(549, 201);
		downloadGrid.TabIndex = 0;
		downloadGrid.CellDoubleClick += new DataGridViewCellEventHandler(downloadGrid_CellDoubleClick);
		fileColumn.FillWeight = 200;
		fileColumn.HeaderText = "File";
		statusColumn.HeaderText = "Status";
		progressColumn.HeaderText = "Progress";
		button3.Location = new Point(12, 426);
		button3.Size = new Size(75, 23);
		button3.TabIndex = 5;
		button3.Text = "Settings...";
		button3.Click += new EventHandler(button3_Click);
		linkLabel1.AutoSize = true;
		linkLabel1.Location = new Point(546, 431);
		linkLabel1.TabIndex = 6;
		linkLabel1.Text = "About";
		linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
		AcceptButton = button1;
		ClientSize = new Size(593, 461);
		Controls.Add(label1);
		Controls.Add(textBox1);
		Controls.Add(button1);
		Controls.Add(groupBox1);
		Controls.Add(label6);
		Controls.Add(label2);
		Controls.Add(button2);
		Controls.Add(groupBox2);
		Controls.Add(button3);
		Controls.Add(linkLabel1);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		StartPosition = FormStartPosition.CenterScreen;
		groupBox1.ResumeLayout(false);
		groupBox1.PerformLayout();
		groupBox2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)downloadGrid).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void LoadSettings()
	{
		Text = Application.ProductName;
		Icon = IconProvider.ni();
		label2.Text = AppSettings.Current.SaveFolder;
		// Entries already held by the registry are watched too, so their progress also refreshes
		// the grid.
		foreach (DownloadEntry _Entry in DownloadRegistry.GetDownloadList()) {
			Watch(_Entry);
		}
		ShowDownloads();
	}

	/// <summary>
	/// The registry's handlers, added first, update the entry; these then show it.
	/// </summary>
	private void Watch(DownloadEntry entry)
	{
		// entry.Tag must hold a WebClient; any other object makes this cast throw
		// InvalidCastException.
		WebClient _Client = (WebClient)entry.Tag;
		_Client.DownloadProgressChanged += delegate { ShowDownloads(); };
		_Client.DownloadFileCompleted += delegate { ShowDownloads(); };
	}

	/// <summary>
	/// One row a download, in the list's order.
	/// </summary>
	private void ShowDownloads()
	{
		List<DownloadEntry> _List = DownloadRegistry.GetDownloadList();
		// Setting RowCount first adds or drops rows to match the list, then every row is
		// overwritten; the grid keeps no data of its own.
		downloadGrid.RowCount = _List.Count;
		for (int i = 0; i < _List.Count; i++) {
			downloadGrid.Rows[i].SetValues(Path.GetFileName(_List[i].FileName), _List[i].DownloadStatus, _List[i].Percent);
		}
	}

	#region Event Handlers

	private void button1_Click(object sender, EventArgs e)
	{
		string _Address = textBox1.Text.Trim();
		Uri _Uri;
		// Only absolute http or https addresses pass; a bare host name or an ftp address shows the
		// message and adds nothing.
		if (!Uri.TryCreate(_Address, UriKind.Absolute, out _Uri) || (_Uri.Scheme != Uri.UriSchemeHttp && _Uri.Scheme != Uri.UriSchemeHttps)) {
			MessageBox.Show(this, "Enter the video's web address, starting with http:// or https://.", Text);
			return;
		}
		// The trimmed text is compared exactly with each stored Url, so addresses differing only
		// in case or a trailing slash count as new.
		if (!AppSettings.Current.AllowDuplicates && DownloadRegistry.GetDownloadList().Exists(d => d.Url == _Address)) {
			MessageBox.Show(this, "This address is already in the download list.", Text);
			return;
		}
		DownloadEntry _Entry = new DownloadEntry();
		_Entry.Url = _Address;
		// The file name is the last segment of the address path, e.g. a LocalPath of /v/clip.mp4
		// gives clip.mp4 inside the current save folder.
		_Entry.FileName = Path.Combine(AppSettings.Current.SaveFolder, Path.GetFileName(_Uri.LocalPath));
		// Each header becomes one name-colon-value line joined by newlines; an empty box still
		// gives its header name with an empty value.
		_Entry.Attributes = "Referer: " + textBox2.Text + "\nCookie: " + textBox3.Text + "\nUser-Agent: " + textBox4.Text;
		DownloadRegistry.Add(_Entry);
		Watch(_Entry);
		_Entry.Start();
		ShowDownloads();
	}

	private void button2_Click(object sender, EventArgs e)
	{
		using (FolderBrowserDialog _Dialog = new FolderBrowserDialog()) {
			_Dialog.SelectedPath = AppSettings.Current.SaveFolder;
			if (_Dialog.ShowDialog(this) == DialogResult.OK) {
				AppSettings.Current.SaveFolder = _Dialog.SelectedPath;
				label2.Text = _Dialog.SelectedPath;
			}
		}
	}

	private void button3_Click(object sender, EventArgs e)
	{
		using (MimeTypesForm _Form = new MimeTypesForm()) {
			_Form.ShowDialog(this);
		}
	}

	private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		using (AboutForm _Form = new AboutForm()) {
			_Form.ShowDialog(this);
		}
	}

	private void downloadGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex < 0) {
			return;
		}
		// The row index is used directly as a list index, valid because ShowDownloads lays rows
		// out in list order.
		using (EntryEditForm _Form = new EntryEditForm(DownloadRegistry.GetDownloadList()[e.RowIndex])) {
			_Form.ShowDialog(this);
		}
		ShowDownloads();
	}
	#endregion
}
