namespace ZalmeMex.Conditions
{
    partial class SCWorkSpaceSidePanelUserControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ReportTypePanel = new System.Windows.Forms.Panel();
            this.TypeGroupBox = new System.Windows.Forms.GroupBox();
            this.ruleTypeCbx = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.ReportTypeComboBox = new System.Windows.Forms.ComboBox();
            this.StatisticsTypeComboBox = new System.Windows.Forms.ComboBox();
            this.CameraPanel = new System.Windows.Forms.Panel();
            this.SelectAreaPanel = new System.Windows.Forms.Panel();
            this.SelectAreaTreeView = new System.Windows.Forms.TreeView();
            this.AreaOKBtn = new System.Windows.Forms.Button();
            this.SelectCameraPanel = new System.Windows.Forms.Panel();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.SelectCameraTreeView = new System.Windows.Forms.TreeView();
            this.SelectedBtn = new System.Windows.Forms.Button();
            this.CameraGroupBox = new System.Windows.Forms.GroupBox();
            this.SelectAreaBtn = new System.Windows.Forms.Button();
            this.CameraTreeView = new System.Windows.Forms.TreeView();
            this.ClearListBtn = new System.Windows.Forms.Button();
            this.SelectCameraBtn = new System.Windows.Forms.Button();
            this.SearchBtn = new System.Windows.Forms.Button();
            this.ConditionPanel = new System.Windows.Forms.Panel();
            this.CameraImageList = new System.Windows.Forms.ImageList(this.components);
            this.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.residenceTimeCbx = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ReportTypePanel.SuspendLayout();
            this.TypeGroupBox.SuspendLayout();
            this.CameraPanel.SuspendLayout();
            this.SelectAreaPanel.SuspendLayout();
            this.SelectCameraPanel.SuspendLayout();
            this.CameraGroupBox.SuspendLayout();
            this.ConditionPanel.SuspendLayout();
            this.ContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ReportTypePanel
            // 
            this.ReportTypePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ReportTypePanel.Controls.Add(this.TypeGroupBox);
            this.ReportTypePanel.Location = new System.Drawing.Point(3, 3);
            this.ReportTypePanel.Name = "ReportTypePanel";
            this.ReportTypePanel.Size = new System.Drawing.Size(278, 270);
            this.ReportTypePanel.TabIndex = 1;
            // 
            // TypeGroupBox
            // 
            this.TypeGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this.TypeGroupBox.Controls.Add(this.residenceTimeCbx);
            this.TypeGroupBox.Controls.Add(this.label6);
            this.TypeGroupBox.Controls.Add(this.ruleTypeCbx);
            this.TypeGroupBox.Controls.Add(this.label5);
            this.TypeGroupBox.Controls.Add(this.label4);
            this.TypeGroupBox.Controls.Add(this.label3);
            this.TypeGroupBox.Controls.Add(this.endDateTimePicker);
            this.TypeGroupBox.Controls.Add(this.label2);
            this.TypeGroupBox.Controls.Add(this.startDateTimePicker);
            this.TypeGroupBox.Controls.Add(this.ReportTypeComboBox);
            this.TypeGroupBox.Controls.Add(this.StatisticsTypeComboBox);
            this.TypeGroupBox.Location = new System.Drawing.Point(0, 0);
            this.TypeGroupBox.Name = "TypeGroupBox";
            this.TypeGroupBox.Size = new System.Drawing.Size(260, 262);
            this.TypeGroupBox.TabIndex = 3;
            this.TypeGroupBox.TabStop = false;
            // 
            // ruleTypeCbx
            // 
            this.ruleTypeCbx.BackColor = System.Drawing.SystemColors.Window;
            this.ruleTypeCbx.FormattingEnabled = true;
            this.ruleTypeCbx.Items.AddRange(new object[] {
            "Intrusion Counting",
            "Region Counting"});
            this.ruleTypeCbx.Location = new System.Drawing.Point(86, 15);
            this.ruleTypeCbx.Name = "ruleTypeCbx";
            this.ruleTypeCbx.Size = new System.Drawing.Size(164, 20);
            this.ruleTypeCbx.TabIndex = 13;
            this.ruleTypeCbx.Text = "Intrusion Counting";
            this.ruleTypeCbx.SelectedIndexChanged += new System.EventHandler(this.ruleTypeCbx_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label5.Location = new System.Drawing.Point(9, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "Rule Type:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label4.Location = new System.Drawing.Point(9, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "Report Type:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label3.Location = new System.Drawing.Point(9, 189);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "End:";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.endDateTimePicker.CalendarTitleBackColor = System.Drawing.Color.Transparent;
            this.endDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDateTimePicker.Location = new System.Drawing.Point(85, 185);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(165, 21);
            this.endDateTimePicker.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(9, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "Start:";
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.startDateTimePicker.CalendarTitleBackColor = System.Drawing.Color.Transparent;
            this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.startDateTimePicker.Location = new System.Drawing.Point(85, 154);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(165, 21);
            this.startDateTimePicker.TabIndex = 6;
            // 
            // ReportTypeComboBox
            // 
            this.ReportTypeComboBox.FormattingEnabled = true;
            this.ReportTypeComboBox.Items.AddRange(new object[] {
            "Daily Report",
            "Monthly Report"});
            this.ReportTypeComboBox.Location = new System.Drawing.Point(85, 77);
            this.ReportTypeComboBox.Name = "ReportTypeComboBox";
            this.ReportTypeComboBox.Size = new System.Drawing.Size(165, 20);
            this.ReportTypeComboBox.TabIndex = 4;
            this.ReportTypeComboBox.Text = "Daily Report";
            this.ReportTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.TableTypeComboBox_SelectedIndexChanged);
            // 
            // StatisticsTypeComboBox
            // 
            this.StatisticsTypeComboBox.FormattingEnabled = true;
            this.StatisticsTypeComboBox.Items.AddRange(new object[] {
            "People Entered Statistics",
            "People Exited Statistics"});
            this.StatisticsTypeComboBox.Location = new System.Drawing.Point(85, 49);
            this.StatisticsTypeComboBox.Name = "StatisticsTypeComboBox";
            this.StatisticsTypeComboBox.Size = new System.Drawing.Size(165, 20);
            this.StatisticsTypeComboBox.TabIndex = 3;
            this.StatisticsTypeComboBox.Text = "People Entered Statistics";
            this.StatisticsTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ActionTypeComboBox_SelectedIndexChanged);
            // 
            // CameraPanel
            // 
            this.CameraPanel.Controls.Add(this.SelectAreaPanel);
            this.CameraPanel.Controls.Add(this.SelectCameraPanel);
            this.CameraPanel.Controls.Add(this.CameraGroupBox);
            this.CameraPanel.Location = new System.Drawing.Point(3, 279);
            this.CameraPanel.Name = "CameraPanel";
            this.CameraPanel.Size = new System.Drawing.Size(278, 334);
            this.CameraPanel.TabIndex = 0;
            // 
            // SelectAreaPanel
            // 
            this.SelectAreaPanel.BackColor = System.Drawing.Color.DarkGray;
            this.SelectAreaPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SelectAreaPanel.Controls.Add(this.SelectAreaTreeView);
            this.SelectAreaPanel.Controls.Add(this.AreaOKBtn);
            this.SelectAreaPanel.Location = new System.Drawing.Point(5, 16);
            this.SelectAreaPanel.Name = "SelectAreaPanel";
            this.SelectAreaPanel.Size = new System.Drawing.Size(247, 277);
            this.SelectAreaPanel.TabIndex = 6;
            // 
            // SelectAreaTreeView
            // 
            this.SelectAreaTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SelectAreaTreeView.Location = new System.Drawing.Point(3, 4);
            this.SelectAreaTreeView.Name = "SelectAreaTreeView";
            this.SelectAreaTreeView.ShowNodeToolTips = true;
            this.SelectAreaTreeView.ShowPlusMinus = false;
            this.SelectAreaTreeView.ShowRootLines = false;
            this.SelectAreaTreeView.Size = new System.Drawing.Size(239, 245);
            this.SelectAreaTreeView.TabIndex = 4;
            // 
            // AreaOKBtn
            // 
            this.AreaOKBtn.Location = new System.Drawing.Point(198, 252);
            this.AreaOKBtn.Name = "AreaOKBtn";
            this.AreaOKBtn.Size = new System.Drawing.Size(46, 23);
            this.AreaOKBtn.TabIndex = 1;
            this.AreaOKBtn.Text = "OK";
            this.AreaOKBtn.UseVisualStyleBackColor = true;
            this.AreaOKBtn.Click += new System.EventHandler(this.AreaOKBtn_Click);
            // 
            // SelectCameraPanel
            // 
            this.SelectCameraPanel.BackColor = System.Drawing.Color.DarkGray;
            this.SelectCameraPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SelectCameraPanel.Controls.Add(this.SearchTextBox);
            this.SelectCameraPanel.Controls.Add(this.SelectCameraTreeView);
            this.SelectCameraPanel.Controls.Add(this.SelectedBtn);
            this.SelectCameraPanel.Location = new System.Drawing.Point(5, 16);
            this.SelectCameraPanel.Name = "SelectCameraPanel";
            this.SelectCameraPanel.Size = new System.Drawing.Size(247, 277);
            this.SelectCameraPanel.TabIndex = 5;
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.SearchTextBox.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.SearchTextBox.Location = new System.Drawing.Point(3, 0);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(239, 21);
            this.SearchTextBox.TabIndex = 5;
            this.SearchTextBox.Text = "Search cameras...";
            this.SearchTextBox.TextChanged += new System.EventHandler(this.SearchTextBox_TextChanged);
            this.SearchTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SearchTextBox_MouseDown);
            // 
            // SelectCameraTreeView
            // 
            this.SelectCameraTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.SelectCameraTreeView.CheckBoxes = true;
            this.SelectCameraTreeView.Location = new System.Drawing.Point(3, 27);
            this.SelectCameraTreeView.Name = "SelectCameraTreeView";
            this.SelectCameraTreeView.ShowLines = false;
            this.SelectCameraTreeView.ShowNodeToolTips = true;
            this.SelectCameraTreeView.ShowPlusMinus = false;
            this.SelectCameraTreeView.ShowRootLines = false;
            this.SelectCameraTreeView.Size = new System.Drawing.Size(239, 222);
            this.SelectCameraTreeView.TabIndex = 4;
            this.SelectCameraTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.SelectCameraTreeView_AfterCheck);
            // 
            // SelectedBtn
            // 
            this.SelectedBtn.Location = new System.Drawing.Point(198, 252);
            this.SelectedBtn.Name = "SelectedBtn";
            this.SelectedBtn.Size = new System.Drawing.Size(46, 23);
            this.SelectedBtn.TabIndex = 1;
            this.SelectedBtn.Text = "OK";
            this.SelectedBtn.UseVisualStyleBackColor = true;
            this.SelectedBtn.Click += new System.EventHandler(this.SelectedBtn_Click);
            // 
            // CameraGroupBox
            // 
            this.CameraGroupBox.Controls.Add(this.SelectAreaBtn);
            this.CameraGroupBox.Controls.Add(this.CameraTreeView);
            this.CameraGroupBox.Controls.Add(this.ClearListBtn);
            this.CameraGroupBox.Controls.Add(this.SelectCameraBtn);
            this.CameraGroupBox.Controls.Add(this.SearchBtn);
            this.CameraGroupBox.Location = new System.Drawing.Point(2, 2);
            this.CameraGroupBox.Name = "CameraGroupBox";
            this.CameraGroupBox.Size = new System.Drawing.Size(260, 323);
            this.CameraGroupBox.TabIndex = 3;
            this.CameraGroupBox.TabStop = false;
            this.CameraGroupBox.Text = "Camera";
            // 
            // SelectAreaBtn
            // 
            this.SelectAreaBtn.Location = new System.Drawing.Point(93, 294);
            this.SelectAreaBtn.Name = "SelectAreaBtn";
            this.SelectAreaBtn.Size = new System.Drawing.Size(65, 23);
            this.SelectAreaBtn.TabIndex = 6;
            this.SelectAreaBtn.Text = "Area";
            this.SelectAreaBtn.UseVisualStyleBackColor = true;
            this.SelectAreaBtn.Click += new System.EventHandler(this.SelectAreaBtn_Click);
            // 
            // CameraTreeView
            // 
            this.CameraTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CameraTreeView.Location = new System.Drawing.Point(6, 20);
            this.CameraTreeView.Name = "CameraTreeView";
            this.CameraTreeView.ShowLines = false;
            this.CameraTreeView.ShowNodeToolTips = true;
            this.CameraTreeView.ShowPlusMinus = false;
            this.CameraTreeView.ShowRootLines = false;
            this.CameraTreeView.Size = new System.Drawing.Size(246, 268);
            this.CameraTreeView.TabIndex = 3;
            this.CameraTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CameraTreeView_MouseDown);
            // 
            // ClearListBtn
            // 
            this.ClearListBtn.Location = new System.Drawing.Point(93, 294);
            this.ClearListBtn.Name = "ClearListBtn";
            this.ClearListBtn.Size = new System.Drawing.Size(65, 23);
            this.ClearListBtn.TabIndex = 5;
            this.ClearListBtn.Text = "Clear";
            this.ClearListBtn.UseVisualStyleBackColor = true;
            this.ClearListBtn.Click += new System.EventHandler(this.ClearListBtn_Click);
            // 
            // SelectCameraBtn
            // 
            this.SelectCameraBtn.Location = new System.Drawing.Point(2, 294);
            this.SelectCameraBtn.Name = "SelectCameraBtn";
            this.SelectCameraBtn.Size = new System.Drawing.Size(65, 23);
            this.SelectCameraBtn.TabIndex = 4;
            this.SelectCameraBtn.Text = "Camera";
            this.SelectCameraBtn.UseVisualStyleBackColor = true;
            this.SelectCameraBtn.Click += new System.EventHandler(this.SelectCameraBtn_Click);
            // 
            // SearchBtn
            // 
            this.SearchBtn.Location = new System.Drawing.Point(184, 294);
            this.SearchBtn.Name = "SearchBtn";
            this.SearchBtn.Size = new System.Drawing.Size(65, 23);
            this.SearchBtn.TabIndex = 5;
            this.SearchBtn.Text = "Search";
            this.SearchBtn.UseVisualStyleBackColor = true;
            this.SearchBtn.Click += new System.EventHandler(this.SearchBtn_Click);
            // 
            // ConditionPanel
            // 
            this.ConditionPanel.Controls.Add(this.ReportTypePanel);
            this.ConditionPanel.Controls.Add(this.CameraPanel);
            this.ConditionPanel.Location = new System.Drawing.Point(0, 3);
            this.ConditionPanel.Name = "ConditionPanel";
            this.ConditionPanel.Size = new System.Drawing.Size(285, 614);
            this.ConditionPanel.TabIndex = 2;
            // 
            // CameraImageList
            // 
            this.CameraImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.CameraImageList.ImageSize = new System.Drawing.Size(20, 20);
            this.CameraImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ContextMenuStrip
            // 
            this.ContextMenuStrip.BackColor = System.Drawing.Color.Transparent;
            this.ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DeleteToolStripMenuItem});
            this.ContextMenuStrip.Name = "ContextMenuStrip";
            this.ContextMenuStrip.Size = new System.Drawing.Size(114, 26);
            // 
            // DeleteToolStripMenuItem
            // 
            this.DeleteToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.DeleteToolStripMenuItem.ForeColor = System.Drawing.SystemColors.Control;
            this.DeleteToolStripMenuItem.Name = "DeleteToolStripMenuItem";
            this.DeleteToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.DeleteToolStripMenuItem.Text = "Delete";
            this.DeleteToolStripMenuItem.Click += new System.EventHandler(this.DeleteToolStripMenuIte_Click);
            // 
            // residenceTimeCbx
            // 
            this.residenceTimeCbx.BackColor = System.Drawing.SystemColors.Window;
            this.residenceTimeCbx.FormattingEnabled = true;
            this.residenceTimeCbx.Location = new System.Drawing.Point(115, 115);
            this.residenceTimeCbx.Name = "residenceTimeCbx";
            this.residenceTimeCbx.Size = new System.Drawing.Size(135, 20);
            this.residenceTimeCbx.TabIndex = 15;
            this.residenceTimeCbx.Text = "5S";
            this.residenceTimeCbx.Items.AddRange(new object[] {
            "5S",
            "30S",
            "60S"});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label6.Location = new System.Drawing.Point(9, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(95, 12);
            this.label6.TabIndex = 14;
            this.label6.Text = "Residence Time:";
            // 
            // SCWorkSpaceSidePanelUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ConditionPanel);
            this.Name = "SCWorkSpaceSidePanelUserControl";
            this.Size = new System.Drawing.Size(285, 660);
            this.ReportTypePanel.ResumeLayout(false);
            this.TypeGroupBox.ResumeLayout(false);
            this.TypeGroupBox.PerformLayout();
            this.CameraPanel.ResumeLayout(false);
            this.SelectAreaPanel.ResumeLayout(false);
            this.SelectCameraPanel.ResumeLayout(false);
            this.SelectCameraPanel.PerformLayout();
            this.CameraGroupBox.ResumeLayout(false);
            this.ConditionPanel.ResumeLayout(false);
            this.ContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ReportTypePanel;
        private System.Windows.Forms.Panel CameraPanel;
        private System.Windows.Forms.GroupBox TypeGroupBox;
        private System.Windows.Forms.ComboBox ReportTypeComboBox;
        private System.Windows.Forms.ComboBox StatisticsTypeComboBox;
        private System.Windows.Forms.Panel ConditionPanel;
        private System.Windows.Forms.GroupBox CameraGroupBox;
        private System.Windows.Forms.TreeView CameraTreeView;
        private System.Windows.Forms.Button ClearListBtn;
        private System.Windows.Forms.Button SelectCameraBtn;
        private System.Windows.Forms.Button SelectedBtn;
        private System.Windows.Forms.Panel SelectCameraPanel;
        private System.Windows.Forms.ImageList CameraImageList;
        private System.Windows.Forms.ContextMenuStrip ContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem DeleteToolStripMenuItem;
        private System.Windows.Forms.TreeView SelectCameraTreeView;
        private System.Windows.Forms.TextBox SearchTextBox;
        private System.Windows.Forms.Button SelectAreaBtn;
        private System.Windows.Forms.Panel SelectAreaPanel;
        private System.Windows.Forms.TreeView SelectAreaTreeView;
        private System.Windows.Forms.Button AreaOKBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ruleTypeCbx;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox residenceTimeCbx;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button SearchBtn;
    }
}
