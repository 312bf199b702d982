using System.ComponentModel;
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
    private Label label2Battery;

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
}
