using System.ComponentModel;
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

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
}
