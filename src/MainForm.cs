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
	public CaptureOptions Options;

	/// <summary>
	/// Owned components are released only on explicit disposal, not from the finalizer path; the
	/// base class cleanup always runs.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	public MainForm()
	{
		ch();
		ci();
	}
}
