namespace ZalmeMex.Display
{
    partial class DisplayUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitleLabel = new System.Windows.Forms.Label();
            this.HistoryListView = new System.Windows.Forms.ListView();
            this.RealtimeListView = new System.Windows.Forms.ListView();
            this.CameraColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.TimeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.MessageColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(600, 40);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // HistoryListView
            // 
            this.HistoryListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryListView.FullRowSelect = true;
            this.HistoryListView.GridLines = true;
            this.HistoryListView.Name = "HistoryListView";
            this.HistoryListView.TabIndex = 1;
            this.HistoryListView.View = System.Windows.Forms.View.Details;
            // 
            // RealtimeListView
            // 
            this.RealtimeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CameraColumnHeader,
            this.TimeColumnHeader,
            this.MessageColumnHeader});
            this.RealtimeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RealtimeListView.FullRowSelect = true;
            this.RealtimeListView.GridLines = true;
            this.RealtimeListView.Name = "RealtimeListView";
            this.RealtimeListView.TabIndex = 2;
            this.RealtimeListView.View = System.Windows.Forms.View.Details;
            // 
            // CameraColumnHeader
            // 
            this.CameraColumnHeader.Text = "Camera";
            this.CameraColumnHeader.Width = 150;
            // 
            // TimeColumnHeader
            // 
            this.TimeColumnHeader.Text = "Time";
            this.TimeColumnHeader.Width = 150;
            // 
            // MessageColumnHeader
            // 
            this.MessageColumnHeader.Text = "Message";
            this.MessageColumnHeader.Width = 250;
            // 
            // DisplayUserControl
            // 
            this.Controls.Add(this.HistoryListView);
            this.Controls.Add(this.RealtimeListView);
            this.Controls.Add(this.TitleLabel);
            this.Name = "DisplayUserControl";
            this.Size = new System.Drawing.Size(600, 500);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.ListView HistoryListView;
        private System.Windows.Forms.ListView RealtimeListView;
        private System.Windows.Forms.ColumnHeader CameraColumnHeader;
        private System.Windows.Forms.ColumnHeader TimeColumnHeader;
        private System.Windows.Forms.ColumnHeader MessageColumnHeader;
    }
}
