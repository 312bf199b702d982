/*
 * Builds an About dialog whose captions are filled at Load time from the running assembly's
 * attributes, version and location, the settings file path, the configured save folder and the
 * operating system. The constructor hooks the Load event before laying out controls, so the
 * handler runs only after every control exists. A More/Less button toggles a details area of
 * assembly references and system information, resizing the fixed dialog to include or exclude it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

public sealed partial class AboutForm : Form
{
    private IContainer components;
    private Label Label1;
    private Label Label2;
    private Label Label4;
    private GroupBox GroupBox1;
    private Label Label3;
    private GroupBox GroupBox2;
    private LinkLabel LinkLabel1;
    private LinkLabel LinkLabel3;
    private Label Label5;
    private Label Label6;
    private Button cmdMore;
    private RichTextBox RichTextBox1;
    private PictureBox PictureBox1;
    private GroupBox GroupBox3;
    private RichTextBox txtComment;
    private Label lblRuntime;

    public AboutForm()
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

    private void PrepareForm()
    {
        base.Load += new EventHandler(this.AboutForm_Load);
    }

    /// <summary>
    /// Every caption comes from the program's own assembly and its settings.
    /// </summary>
    private void AboutForm_Load(object sender, EventArgs e)
    {
        Assembly assembly = typeof(AboutForm).Assembly;
        // Both the product and the description attributes must be present on the assembly; a
        // missing one gives a null from the cast and a NullReferenceException here or at the
        // description line.
        string product = ((AssemblyProductAttribute) Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
        base.Icon = IconProvider.ni();
        this.PictureBox1.Image = base.Icon.ToBitmap();
        this.Text = "About " + product;
        this.Label1.Text = product;
        this.Label2.Text = "Version " + assembly.GetName().Version;
        this.Label4.Text = ((AssemblyDescriptionAttribute) Attribute.GetCustomAttribute(assembly, typeof(AssemblyDescriptionAttribute))).Description;
        this.lblRuntime.Text = "Runtime " + Environment.Version;
        // Resolved against the current working directory, the same relative name that AppSettings
        // reads and writes.
        this.Label3.Text = Path.GetFullPath("SettingsVCAP.bin");
        this.LinkLabel1.Text = AppSettings.Current.SaveFolder;
        this.LinkLabel3.Text = Path.GetDirectoryName(assembly.Location);
        StringBuilder details = new StringBuilder(assembly.FullName + "\n\nReferences:\n");
        foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
        {
            details.Append(reference.FullName + "\n");
        }
        this.RichTextBox1.Text = details.ToString();
        this.txtComment.Text = Environment.OSVersion.ToString();
    }

    /// <summary>
    /// Shows or hides the details, growing or shrinking the form to fit.
    /// </summary>
    private void cmdMore_Click(object sender, EventArgs e)
    {
        // Toggles by comparing the height with the details' bottom edge. The height starts at 267
        // and GroupBox3 ends at 369+70=439, so the first click shows the details and sets the
        // height to 451. The next click hides them and sets cmdMore's bottom of 255 plus 12, which
        // is 267 again.
        bool show = base.ClientSize.Height < this.GroupBox3.Bottom;
        this.RichTextBox1.Visible = show;
        this.GroupBox3.Visible = show;
        this.cmdMore.Text = show ? "<< Less" : "More >>";
        base.ClientSize = new Size(base.ClientSize.Width, (show ? this.GroupBox3.Bottom : this.cmdMore.Bottom) + 12);
    }

    private void InitializeComponent()
    {
        this.Label1 = new Label();
        this.Label2 = new Label();
        this.Label4 = new Label();
        this.GroupBox1 = new GroupBox();
        this.Label3 = new Label();
        this.GroupBox2 = new GroupBox();
        this.LinkLabel1 = new LinkLabel();
        this.LinkLabel3 = new LinkLabel();
        this.Label5 = new Label();
        this.Label6 = new Label();
        this.cmdMore = new Button();
        this.RichTextBox1 = new RichTextBox();
        this.PictureBox1 = new PictureBox();
        this.GroupBox3 = new GroupBox();
        this.txtComment = new RichTextBox();
        this.lblRuntime = new Label();
        this.GroupBox1.SuspendLayout();
        this.GroupBox2.SuspendLayout();
        this.GroupBox3.SuspendLayout();
        base.SuspendLayout();
        this.PictureBox1.Location = new Point(12, 12);
        this.PictureBox1.Size = new Size(32, 32);
        this.PictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        this.Label1.Font = new Font(this.Font, FontStyle.Bold);
        this.Label1.Location = new Point(56, 12);
        this.Label1.Size = new Size(332, 18);
        this.Label2.Location = new Point(56, 32);
        this.Label2.Size = new Size(332, 18);
        this.Label4.Location = new Point(56, 52);
        this.Label4.Size = new Size(332, 30);
        this.lblRuntime.Location = new Point(56, 84);
        this.lblRuntime.Size = new Size(332, 18);
        this.GroupBox1.Controls.Add(this.Label3);
        this.GroupBox1.Location = new Point(12, 106);
        this.GroupBox1.Size = new Size(376, 46);
        this.GroupBox1.Text = "Settings file";
        this.Label3.AutoEllipsis = true;
        this.Label3.Location = new Point(10, 20);
        this.Label3.Size = new Size(356, 18);
        this.GroupBox2.Controls.Add(this.Label5);
        this.GroupBox2.Controls.Add(this.LinkLabel1);
        this.GroupBox2.Controls.Add(this.Label6);
        this.GroupBox2.Controls.Add(this.LinkLabel3);
        this.GroupBox2.Location = new Point(12, 158);
        this.GroupBox2.Size = new Size(376, 66);
        this.GroupBox2.Text = "Folders";
        this.Label5.Location = new Point(10, 20);
        this.Label5.Size = new Size(70, 18);
        this.Label5.Text = "Downloads:";
        this.LinkLabel1.AutoEllipsis = true;
        this.LinkLabel1.LinkArea = new LinkArea(0, 0);
        this.LinkLabel1.Location = new Point(80, 20);
        this.LinkLabel1.Size = new Size(286, 18);
        this.Label6.Location = new Point(10, 42);
        this.Label6.Size = new Size(70, 18);
        this.Label6.Text = "Program:";
        this.LinkLabel3.AutoEllipsis = true;
        this.LinkLabel3.LinkArea = new LinkArea(0, 0);
        this.LinkLabel3.Location = new Point(80, 42);
        this.LinkLabel3.Size = new Size(286, 18);
        this.cmdMore.Location = new Point(12, 232);
        this.cmdMore.Size = new Size(75, 23);
        this.cmdMore.TabIndex = 0;
        this.cmdMore.Text = "More >>";
        this.cmdMore.Click += new EventHandler(this.cmdMore_Click);
        this.RichTextBox1.Location = new Point(12, 263);
        this.RichTextBox1.ReadOnly = true;
        this.RichTextBox1.Size = new Size(376, 100);
        this.RichTextBox1.Visible = false;
        this.GroupBox3.Controls.Add(this.txtComment);
        this.GroupBox3.Location = new Point(12, 369);
        this.GroupBox3.Size = new Size(376, 70);
        this.GroupBox3.Text = "System";
        this.GroupBox3.Visible = false;
        this.txtComment.Location = new Point(10, 19);
        this.txtComment.ReadOnly = true;
        this.txtComment.Size = new Size(356, 42);
        base.ClientSize = new Size(400, 267);
        base.Controls.Add(this.PictureBox1);
        base.Controls.Add(this.Label1);
        base.Controls.Add(this.Label2);
        base.Controls.Add(this.Label4);
        base.Controls.Add(this.lblRuntime);
        base.Controls.Add(this.GroupBox1);
        base.Controls.Add(this.GroupBox2);
        base.Controls.Add(this.cmdMore);
        base.Controls.Add(this.RichTextBox1);
        base.Controls.Add(this.GroupBox3);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.StartPosition = FormStartPosition.CenterParent;
        this.GroupBox1.ResumeLayout(false);
        this.GroupBox2.ResumeLayout(false);
        this.GroupBox3.ResumeLayout(false);
        base.ResumeLayout(false);
    }
}
