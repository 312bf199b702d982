/*
 * Dialog that collects a MIME type, an extension, a description and a file type; the caller reads
 * them through the getters once the dialog closes. The combo box is filled on Load, which the
 * constructor hooks before layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Site_Video_Capture;

public sealed partial class OptionsForm : Form
{
    private IContainer components;
    private Button Button1;
    private Button Button2;
    private TextBox TextBox1;
    private TextBox TextBox2;
    private TextBox TextBox3;
    private Label Label1;
    private Label Label2;
    private Label Label3;
    private ComboBox ComboBox1;
    private Label Label4;

    public OptionsForm()
    {
        this.PrepareForm();
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    public string GetTypeText()
    {
        return this.TextBox1.Text;
    }

    public string GetExtension()
    {
        return this.TextBox2.Text;
    }

    public string GetDescription()
    {
        return this.TextBox3.Text;
    }

    public MimeTypeType GetFileType()
    {
        // SelectedItem is null until Load fills the list, and casting null to the enum throws.
        // After Load, the drop-down list style keeps the item one of the enum values.
        return (MimeTypeType) this.ComboBox1.SelectedItem;
    }

    private void PrepareForm()
    {
        base.Load += new EventHandler(this.OptionsForm_Load);
    }

    private void OptionsForm_Load(object sender, EventArgs e)
    {
        foreach (MimeTypeType type in Enum.GetValues(typeof(MimeTypeType)))
        {
            this.ComboBox1.Items.Add(type);
        }
        // Lists every MimeTypeType value in declaration order and selects the first, so a file
        // type is always chosen.
        this.ComboBox1.SelectedIndex = 0;
    }

    private void InitializeComponent()
    {
        this.Button1 = new Button();
        this.Button2 = new Button();
        this.TextBox1 = new TextBox();
        this.TextBox2 = new TextBox();
        this.TextBox3 = new TextBox();
        this.Label1 = new Label();
        this.Label2 = new Label();
        this.Label3 = new Label();
        this.ComboBox1 = new ComboBox();
        this.Label4 = new Label();
        base.SuspendLayout();
        this.Label1.AutoSize = true;
        this.Label1.Location = new Point(12, 15);
        this.Label1.Text = "Type:";
        this.TextBox1.Location = new Point(90, 12);
        this.TextBox1.Size = new Size(200, 20);
        this.TextBox1.TabIndex = 0;
        this.Label2.AutoSize = true;
        this.Label2.Location = new Point(12, 41);
        this.Label2.Text = "Extension:";
        this.TextBox2.Location = new Point(90, 38);
        this.TextBox2.Size = new Size(200, 20);
        this.TextBox2.TabIndex = 1;
        this.Label3.AutoSize = true;
        this.Label3.Location = new Point(12, 67);
        this.Label3.Text = "Description:";
        this.TextBox3.Location = new Point(90, 64);
        this.TextBox3.Size = new Size(200, 20);
        this.TextBox3.TabIndex = 2;
        this.Label4.AutoSize = true;
        this.Label4.Location = new Point(12, 93);
        this.Label4.Text = "File type:";
        this.ComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
        this.ComboBox1.Location = new Point(90, 90);
        this.ComboBox1.Size = new Size(200, 21);
        this.ComboBox1.TabIndex = 3;
        this.Button1.DialogResult = DialogResult.OK;
        this.Button1.Location = new Point(134, 126);
        this.Button1.Size = new Size(75, 23);
        this.Button1.TabIndex = 4;
        this.Button1.Text = "OK";
        this.Button2.DialogResult = DialogResult.Cancel;
        this.Button2.Location = new Point(215, 126);
        this.Button2.Size = new Size(75, 23);
        this.Button2.TabIndex = 5;
        this.Button2.Text = "Cancel";
        base.AcceptButton = this.Button1;
        base.CancelButton = this.Button2;
        base.ClientSize = new Size(304, 161);
        base.Controls.Add(this.Label1);
        base.Controls.Add(this.TextBox1);
        base.Controls.Add(this.Label2);
        base.Controls.Add(this.TextBox2);
        base.Controls.Add(this.Label3);
        base.Controls.Add(this.TextBox3);
        base.Controls.Add(this.Label4);
        base.Controls.Add(this.ComboBox1);
        base.Controls.Add(this.Button1);
        base.Controls.Add(this.Button2);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Add MIME type";
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
