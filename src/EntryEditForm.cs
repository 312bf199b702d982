/*
 * Dialog for editing one download's address and file name; the changes reach the entry only when
 * OK is clicked, and Cancel leaves it untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Site_Video_Capture;

public sealed partial class EntryEditForm : Form
{
    private DownloadEntry _download;
    private IContainer components;
    private Button Button1;
    private Button Button2;
    private Label Label11;
    private TextBox TextBox5;
    private Label Label12;
    private TextBox TextBox6;

    public EntryEditForm()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// This is the only constructor that sets the entry, and the OK handler requires it.
    /// </summary>
    public EntryEditForm(DownloadEntry download) : this()
    {
        this._download = download;
        // The fields are prefilled from the entry, so unchanged text is written back as it was.
        this.TextBox5.Text = download.Url;
        this.TextBox6.Text = download.FileName;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Writes the address and file back; a stopped or failed download starts again through its
    /// own WebClient.
    /// </summary>
    private void Button1_Click(object sender, EventArgs e)
    {
        // Surrounding whitespace is trimmed before the values are stored. The OK button's
        // DialogResult then closes the dialog after this handler returns.
        this._download.Url = this.TextBox5.Text.Trim();
        this._download.FileName = this.TextBox6.Text.Trim();
        if (this._download.DownloadStatus == DownloadStatus.Stopped || this._download.DownloadStatus == DownloadStatus.Failed)
        {
            this._download.Start();
        }
    }

    private void InitializeComponent()
    {
        this.Button1 = new Button();
        this.Button2 = new Button();
        this.Label11 = new Label();
        this.TextBox5 = new TextBox();
        this.Label12 = new Label();
        this.TextBox6 = new TextBox();
        base.SuspendLayout();
        this.Label11.AutoSize = true;
        this.Label11.Location = new Point(12, 15);
        this.Label11.Text = "Address:";
        this.TextBox5.Location = new Point(80, 12);
        this.TextBox5.Size = new Size(400, 20);
        this.TextBox5.TabIndex = 0;
        this.Label12.AutoSize = true;
        this.Label12.Location = new Point(12, 41);
        this.Label12.Text = "File:";
        this.TextBox6.Location = new Point(80, 38);
        this.TextBox6.Size = new Size(400, 20);
        this.TextBox6.TabIndex = 1;
        this.Button1.DialogResult = DialogResult.OK;
        this.Button1.Location = new Point(324, 72);
        this.Button1.Size = new Size(75, 23);
        this.Button1.TabIndex = 2;
        this.Button1.Text = "OK";
        this.Button1.Click += new EventHandler(this.Button1_Click);
        this.Button2.DialogResult = DialogResult.Cancel;
        this.Button2.Location = new Point(405, 72);
        this.Button2.Size = new Size(75, 23);
        this.Button2.TabIndex = 3;
        this.Button2.Text = "Cancel";
        base.AcceptButton = this.Button1;
        base.CancelButton = this.Button2;
        base.ClientSize = new Size(494, 107);
        base.Controls.Add(this.Label11);
        base.Controls.Add(this.TextBox5);
        base.Controls.Add(this.Label12);
        base.Controls.Add(this.TextBox6);
        base.Controls.Add(this.Button1);
        base.Controls.Add(this.Button2);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Edit download";
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
