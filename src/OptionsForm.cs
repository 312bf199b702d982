using System.ComponentModel;
using System.Windows.Forms;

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
}
