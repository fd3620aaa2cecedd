namespace RaltaLia.DalriVik.LVMultimeter
{
    partial class MultimeterGraphicPannel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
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
            this.graphicPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
            this.unitsLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.valueLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.SuspendLayout();
            // 
            // graphicPanel
            // 
            this.graphicPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphicPanel.BackColor = System.Drawing.Color.Black;
            this.graphicPanel.EastPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.EastPanelWidth = 40;
            this.graphicPanel.Location = new System.Drawing.Point(0, -1);
            this.graphicPanel.MainPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.Name = "graphicPanel";
            this.graphicPanel.NorthPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.NorthPanelWidth = 24;
            this.graphicPanel.OrderingDraw = false;
            this.graphicPanel.ScalePanel = 1;
            this.graphicPanel.ScrollablePanel = false;
            this.graphicPanel.SelectableCurve = false;
            this.graphicPanel.Size = new System.Drawing.Size(484, 302);
            this.graphicPanel.SouthPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.SouthPanelWidth = 24;
            this.graphicPanel.TabIndex = 0;
            this.graphicPanel.WestPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.WestPanelWidth = 40;
            // 
            // unitsLabel
            // 
            this.unitsLabel.BackColor = System.Drawing.Color.Black;
            this.unitsLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unitsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unitsLabel.ForeColor = System.Drawing.Color.White;
            this.unitsLabel.Location = new System.Drawing.Point(183, 0);
            this.unitsLabel.Name = "unitsLabel";
            this.unitsLabel.Size = new System.Drawing.Size(301, 300);
            this.unitsLabel.TabIndex = 2;
            this.unitsLabel.Text = "mV";
            this.unitsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // valueLabel
            // 
            this.valueLabel.BackColor = System.Drawing.Color.Black;
            this.valueLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this.valueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.valueLabel.ForeColor = System.Drawing.Color.Lime;
            this.valueLabel.Location = new System.Drawing.Point(0, 0);
            this.valueLabel.Name = "valueLabel";
            this.valueLabel.Size = new System.Drawing.Size(183, 300);
            this.valueLabel.TabIndex = 1;
            this.valueLabel.Text = "0.000";
            this.valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MultimeterGraphicPannel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.unitsLabel);
            this.Controls.Add(this.valueLabel);
            this.Controls.Add(this.graphicPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MultimeterGraphicPannel";
            this.ShowIcon = false;
            this.Text = "MultimeterGraphicPannel";
            this.ResumeLayout(false);

        }

        #endregion

        private RaltaLia.Windows.Forms.LVGraphicPanel graphicPanel;
        private RaltaLia.Windows.Forms.LVLabel unitsLabel;
        private RaltaLia.Windows.Forms.LVLabel valueLabel;
    }
}
