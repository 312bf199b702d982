/*
 * A dialog for editing the stored MIME type list, the size limit and the duplicate and history
 * switches in AppSettings.Current. The constructor copies the settings into the controls, one grid
 * row per MimeType with the object itself in the row's Tag. Add, Remove and Reset change only the
 * grid. OK writes the rows' Tag objects back in grid order together with the other controls'
 * values, while Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Site_Video_Capture;

public sealed class MimeTypesForm : Form
{
	private System.ComponentModel.IContainer components = null;
	private GroupBox mimeGroupBox;
	private Button resetButton;
	private Button removeButton;
	private Button addButton;
	private Button okButton;
	private Button cancelButton;
	private GroupBox sizeGroupBox;
	private Label unitLabel;
	private NumericUpDown sizeLimitNumeric;
	private CheckBox allowDuplicatesCheckBox;
	private DataGridView mimeGrid;
	private DataGridViewTextBoxColumn typeColumn;
	private DataGridViewTextBoxColumn extensionColumn;
	private DataGridViewTextBoxColumn descriptionColumn;
	private DataGridViewTextBoxColumn fileTypeColumn;
	private CheckBox keepHistoryCheckBox;

	public MimeTypesForm()
	{
		InitializeComponent();
		LoadSettings();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		mimeGroupBox = new GroupBox();
		resetButton = new Button();
		removeButton = new Button();
		addButton = new Button();
		mimeGrid = new DataGridView();
		typeColumn = new DataGridViewTextBoxColumn();
		extensionColumn = new DataGridViewTextBoxColumn();
		descriptionColumn = new DataGridViewTextBoxColumn();
		fileTypeColumn = new DataGridViewTextBoxColumn();
		okButton = new Button();
		cancelButton = new Button();
		sizeGroupBox = new GroupBox();
		unitLabel = new Label();
		sizeLimitNumeric = new NumericUpDown();
		allowDuplicatesCheckBox = new CheckBox();
		keepHistoryCheckBox = new CheckBox();
		mimeGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)mimeGrid).BeginInit();
		sizeGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)sizeLimitNumeric).BeginInit();
		this.SuspendLayout();
		mimeGroupBox.Controls.Add(resetButton);
		mimeGroupBox.Controls.Add(removeButton);
		mimeGroupBox.Controls.Add(addButton);
		mimeGroupBox.Controls.Add(mimeGrid);
		mimeGroupBox.Location = new System.Drawing.Point(12, 134);
		mimeGroupBox.Name = StringResolver.GetString(-317293395);
		mimeGroupBox.Size = new System.Drawing.Size(484, 254);
		mimeGroupBox.TabIndex = 1;
		mimeGroupBox.TabStop = false;
		mimeGroupBox.Text = StringResolver.GetString(-317306133);
		resetButton.Location = new System.Drawing.Point(382, 144);
		resetButton.Name = StringResolver.GetString(-317306097);
		resetButton.Size = new System.Drawing.Size(91, 23);
		resetButton.TabIndex = 3;
		resetButton.Text = StringResolver.GetString(-317306068);
		resetButton.UseVisualStyleBackColor = true;
		resetButton.Click += new System.EventHandler(resetButton_Click);
		removeButton.Location = new System.Drawing.Point(382, 115);
		removeButton.Name = StringResolver.GetString(-317306041);
		removeButton.Size = new System.Drawing.Size(91, 23);
		removeButton.TabIndex = 2;
		removeButton.Text = StringResolver.GetString(-317306017);
		removeButton.UseVisualStyleBackColor = true;
		removeButton.Click += new System.EventHandler(removeButton_Click);
		addButton.Location = new System.Drawing.Point(382, 86);
		addButton.Name = StringResolver.GetString(-317306008);
		addButton.Size = new System.Drawing.Size(91, 23);
		addButton.TabIndex = 1;
		addButton.Text = StringResolver.GetString(-317305987);
		addButton.UseVisualStyleBackColor = true;
		addButton.Click += new System.EventHandler(addButton_Click);
		mimeGrid.AllowUserToAddRows = false;
		mimeGrid.AllowUserToDeleteRows = false;
		mimeGrid.AllowUserToResizeRows = false;
		mimeGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
		mimeGrid.BackgroundColor = System.Drawing.SystemColors.Window;
		mimeGrid.BorderStyle = BorderStyle.None;
		mimeGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		mimeGrid.Columns.AddRange(new DataGridViewColumn[] {
            typeColumn,
            extensionColumn,
            descriptionColumn,
            fileTypeColumn});
		mimeGrid.EnableHeadersVisualStyles = false;
		mimeGrid.GridColor = System.Drawing.SystemColors.Window;
		mimeGrid.Location = new System.Drawing.Point(15, 28);
		mimeGrid.MultiSelect = false;
		mimeGrid.Name = StringResolver.GetString(-317299992);
		mimeGrid.ReadOnly = true;
		mimeGrid.RowHeadersVisible = false;
		mimeGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		mimeGrid.Size = new System.Drawing.Size(361, 211);
		mimeGrid.TabIndex = 0;
		typeColumn.HeaderText = StringResolver.GetString(-317303646);
		typeColumn.Name = StringResolver.GetString(-317305973);
		typeColumn.ReadOnly = true;
		extensionColumn.HeaderText = StringResolver.GetString(-317297161);
		extensionColumn.Name = StringResolver.GetString(-317305963);
		extensionColumn.ReadOnly = true;
		descriptionColumn.HeaderText = StringResolver.GetString(-317297145);
		descriptionColumn.Name = StringResolver.GetString(-317305945);
		descriptionColumn.ReadOnly = true;
		fileTypeColumn.HeaderText = StringResolver.GetString(-317297131);
		fileTypeColumn.Name = StringResolver.GetString(-317305935);
		fileTypeColumn.ReadOnly = true;
		okButton.Location = new System.Drawing.Point(340, 402);
		okButton.Name = StringResolver.GetString(-317305917);
		okButton.Size = new System.Drawing.Size(75, 23);
		okButton.TabIndex = 4;
		okButton.Text = StringResolver.GetString(-317305899);
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += new System.EventHandler(okButton_Click);
		cancelButton.Location = new System.Drawing.Point(421, 402);
		cancelButton.Name = StringResolver.GetString(-317305888);
		cancelButton.Size = new System.Drawing.Size(75, 23);
		cancelButton.TabIndex = 4;
		cancelButton.Text = StringResolver.GetString(-317305864);
		cancelButton.UseVisualStyleBackColor = true;
		cancelButton.Click += new System.EventHandler(cancelButton_Click);
		sizeGroupBox.Controls.Add(unitLabel);
		sizeGroupBox.Controls.Add(sizeLimitNumeric);
		sizeGroupBox.Location = new System.Drawing.Point(12, 11);
		sizeGroupBox.Name = StringResolver.GetString(-317296043);
		sizeGroupBox.Size = new System.Drawing.Size(484, 66);
		sizeGroupBox.TabIndex = 5;
		sizeGroupBox.TabStop = false;
		sizeGroupBox.Text = StringResolver.GetString(-317305851);
		unitLabel.AutoSize = true;
		unitLabel.Location = new System.Drawing.Point(144, 32);
		unitLabel.Name = StringResolver.GetString(-317294516);
		unitLabel.Size = new System.Drawing.Size(21, 13);
		unitLabel.TabIndex = 1;
		unitLabel.Text = StringResolver.GetString(-317305823);
		sizeLimitNumeric.Location = new System.Drawing.Point(15, 28);
		sizeLimitNumeric.Maximum = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
		sizeLimitNumeric.Name = StringResolver.GetString(-317305810);
		sizeLimitNumeric.Size = new System.Drawing.Size(123, 20);
		sizeLimitNumeric.TabIndex = 0;
		allowDuplicatesCheckBox.AutoSize = true;
		allowDuplicatesCheckBox.Location = new System.Drawing.Point(12, 92);
		allowDuplicatesCheckBox.Name = StringResolver.GetString(-317305779);
		allowDuplicatesCheckBox.Size = new System.Drawing.Size(149, 17);
		allowDuplicatesCheckBox.TabIndex = 7;
		allowDuplicatesCheckBox.Text = StringResolver.GetString(-317305741);
		allowDuplicatesCheckBox.UseVisualStyleBackColor = true;
		keepHistoryCheckBox.AutoSize = true;
		keepHistoryCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
		keepHistoryCheckBox.Location = new System.Drawing.Point(243, 92);
		keepHistoryCheckBox.Name = StringResolver.GetString(-317305706);
		keepHistoryCheckBox.Size = new System.Drawing.Size(212, 30);
		keepHistoryCheckBox.TabIndex = 8;
		keepHistoryCheckBox.Text = StringResolver.GetString(-317305683);
		keepHistoryCheckBox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
		keepHistoryCheckBox.UseVisualStyleBackColor = true;
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(509, 438);
		Controls.Add(keepHistoryCheckBox);
		Controls.Add(allowDuplicatesCheckBox);
		Controls.Add(sizeGroupBox);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		Controls.Add(mimeGroupBox);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		MaximizeBox = false;
		Name = StringResolver.GetString(-317305611);
		StartPosition = FormStartPosition.CenterParent;
		Text = StringResolver.GetString(-317300934);
		Load += new System.EventHandler(MimeTypesForm_Load);
		mimeGroupBox.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)mimeGrid).EndInit();
		sizeGroupBox.ResumeLayout(false);
		sizeGroupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)sizeLimitNumeric).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion

	private void MimeTypesForm_Load(object sender, EventArgs e)
	{
		// Runs on Load, after the constructor has already filled the grid.
		typeColumn.Width = 160;
	}

	private void LoadSettings()
	{
		Text = StringResolver.GetString(-317300934);
		Icon = IconProvider.ni();
		// NumericUpDown throws ArgumentOutOfRangeException when the stored limit lies outside its
		// Minimum to Maximum range.
		sizeLimitNumeric.Value = AppSettings.Current.SizeLimit;
		allowDuplicatesCheckBox.Checked = AppSettings.Current.AllowDuplicates;
		keepHistoryCheckBox.Checked = AppSettings.Current.KeepHistory;
		foreach (MimeType _Type in AppSettings.Current.MimeSettings) {
			AddRow(_Type);
		}
	}

	private void AddRow(MimeType mt)
	{
		DataGridViewRow _Row = new DataGridViewRow();
		// The Tag is what OK reads back; the cell texts are only for display.
		_Row.Tag = mt;
		DataGridViewTextBoxCell _Type = new DataGridViewTextBoxCell();
		_Type.Value = mt.Type;
		_Row.Cells.Add(_Type);
		DataGridViewTextBoxCell _Extension = new DataGridViewTextBoxCell();
		_Extension.Value = mt.Extension;
		_Row.Cells.Add(_Extension);
		DataGridViewTextBoxCell _Description = new DataGridViewTextBoxCell();
		_Description.Value = mt.Description;
		_Row.Cells.Add(_Description);
		DataGridViewTextBoxCell _FileType = new DataGridViewTextBoxCell();
		_FileType.Value = mt.FileType;
		_Row.Cells.Add(_FileType);
		mimeGrid.Rows.Add(_Row);
	}

	#region Event Handlers

	private void addButton_Click(object sender, EventArgs e)
	{
		OptionsForm _Form = new OptionsForm();
		if (DialogResult.OK == _Form.ShowDialog(this)) {
			// Trimmed values build a new MimeType that lives only in the grid until OK.
			string type = _Form.GetTypeText().Trim();
			string extension = _Form.GetExtension().Trim();
			string description = _Form.GetDescription().Trim();
			MimeTypeType fileType = _Form.GetFileType();
			MimeType mt = new MimeType(type, extension, description, fileType);
			AddRow(mt);
			UpdateRemoveButton();
		}
	}

	/// <summary>
	/// Called after each change to the row count so Remove is enabled only while rows exist.
	/// </summary>
	private void UpdateRemoveButton() {
		int _Count = mimeGrid.Rows.Count;
		if (_Count == 0) {
			removeButton.Enabled = false;
			return;
		} else if (_Count > 0) {
			removeButton.Enabled = true;
		}
	}

	private void removeButton_Click(object sender, EventArgs e)
	{
		if (mimeGrid.SelectedRows.Count > 0) {
			// MultiSelect is off, so at most one row is selected and this removes it.
			mimeGrid.Rows.Remove(mimeGrid.SelectedRows[0]);
			UpdateRemoveButton();
		}
	}

	private void resetButton_Click(object sender, EventArgs e)
	{
		mimeGrid.Rows.Clear();
		// Only the grid shows the defaults; OK stores them and Cancel keeps the stored list.
		MimeTypes _Defaults = new MimeTypes();
		_Defaults.ResetToDefault();
		foreach (MimeType _Type in _Defaults) {
			AddRow(_Type);
		}
		UpdateRemoveButton();
	}

	private void okButton_Click(object sender, EventArgs e)
	{
		// Any exception in this block is discarded and the form still closes; values written
		// before the failing step stay written.
		try {
			// The stored list is emptied first and refilled from the rows, so it ends up holding
			// exactly the grid's entries in grid order.
			AppSettings.Current.MimeSettings.Clear();
			MimeType _Type;
			foreach (DataGridViewRow _Row in mimeGrid.Rows) {
				_Type = (MimeType)_Row.Tag;
				AppSettings.Current.MimeSettings.Add(_Type);
			}
			AppSettings.Current.SizeLimit = sizeLimitNumeric.Value;
			AppSettings.Current.AllowDuplicates = allowDuplicatesCheckBox.Checked;
			AppSettings.Current.KeepHistory = keepHistoryCheckBox.Checked;
		} catch {}
		Close();
	}

	private void cancelButton_Click(object sender, EventArgs e)
	{
		Close();
	}
	#endregion
}
