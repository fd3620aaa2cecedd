namespace RaltaLia.Instrument.IxbeRa
{
    public partial class OscilloscopeGraphicPanel
    {
        private void InitializeComponent()
        {
            this.graphicPanel = new RaltaLia.Windows.Forms.LVGraphicPanel();
            this.ch1DescLabel = new System.Windows.Forms.Label();
            this.ch2DescLabel = new System.Windows.Forms.Label();
            this.chEDescLabel = new System.Windows.Forms.Label();
            this.timeBaseDescLabel = new System.Windows.Forms.Label();
            this.trigStateLabel = new System.Windows.Forms.Label();
            this.trigSourceLabel = new System.Windows.Forms.Label();
            this.ch1TitleLabel = new System.Windows.Forms.Label();
            this.timeTitleLabel = new System.Windows.Forms.Label();
            this.ch2TitleLabel = new System.Windows.Forms.Label();
            this.cur1TitleLabel = new System.Windows.Forms.Label();
            this.cur2TitleLabel = new System.Windows.Forms.Label();
            this.diffTitleLabel = new System.Windows.Forms.Label();
            this.ch1C1Label = new System.Windows.Forms.Label();
            this.ch2C1Label = new System.Windows.Forms.Label();
            this.timeC1Label = new System.Windows.Forms.Label();
            this.timeC2Label = new System.Windows.Forms.Label();
            this.ch2C2Label = new System.Windows.Forms.Label();
            this.ch1C2Label = new System.Windows.Forms.Label();
            this.timeDiffLabel = new System.Windows.Forms.Label();
            this.ch2DiffLabel = new System.Windows.Forms.Label();
            this.ch1DiffLabel = new System.Windows.Forms.Label();
            this.ch2FreqLabel = new System.Windows.Forms.Label();
            this.ch1FreqLabel = new System.Windows.Forms.Label();
            this.ch2AvgLabel = new System.Windows.Forms.Label();
            this.ch1AvgLabel = new System.Windows.Forms.Label();
            this.ch2RmsLabel = new System.Windows.Forms.Label();
            this.ch1RmsLabel = new System.Windows.Forms.Label();
            this.freqTitleLabel = new System.Windows.Forms.Label();
            this.avgTitleLabel = new System.Windows.Forms.Label();
            this.rmsTitleLabel = new System.Windows.Forms.Label();
            this.ch1ScalingLabel = new System.Windows.Forms.Label();
            this.ch2ScalingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // graphicPanel
            // 
            this.graphicPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.graphicPanel.BackColor = System.Drawing.Color.Black;
            this.graphicPanel.EastPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.EastPanelWidth = 20;
            this.graphicPanel.Location = new System.Drawing.Point(0, 0);
            this.graphicPanel.MainPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.Name = "graphicPanel";
            this.graphicPanel.NorthPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.NorthPanelWidth = 10;
            this.graphicPanel.ScalePanel = 1;
            this.graphicPanel.ScrollablePanel = false;
            this.graphicPanel.SelectableCurve = false;
            System.Drawing.Graphics panelGraphics = this.graphicPanel.CreateGraphics();
            if (panelGraphics.DpiX == 120f)
                this.graphicPanel.Size = new System.Drawing.Size(1040, 600);
            else
                this.graphicPanel.Size = new System.Drawing.Size(650, 350);
            panelGraphics.Dispose();
            this.graphicPanel.SouthPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.SouthPanelWidth = 20;
            this.graphicPanel.TabIndex = 0;
            this.graphicPanel.WestPanelcolor = System.Drawing.Color.Black;
            this.graphicPanel.WestPanelWidth = 20;
            this.graphicPanel.CenterPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnCenterPanelMouseDown);
            this.graphicPanel.LeftPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnLeftPanelMouseDown);
            this.graphicPanel.RightPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnRightPanelMouseDown);
            this.graphicPanel.BottomPanelObjMouseDown += new RaltaLia.Windows.Forms.ObjectClick(this.OnBottomPanelMouseDown);
            this.graphicPanel.CenterPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnCenterPanelMove);
            this.graphicPanel.BottomPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnBottomPanelMove);
            this.graphicPanel.RightPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnRightPanelMove);
            this.graphicPanel.LeftPanelObjMove += new RaltaLia.Windows.Forms.ObjectMove(this.OnLeftPanelMove);
            this.graphicPanel.CenterPanelObjMouseUp += new RaltaLia.Windows.Forms.ObjectMouseUp(this.OnCenterPanelMouseUp);
            this.graphicPanel.BottomPanelObjMouseUp += new RaltaLia.Windows.Forms.ObjectMouseUp(this.OnBottomPanelMouseUp);
            this.graphicPanel.RightPanelObjMouseUp += new RaltaLia.Windows.Forms.ObjectMouseUp(this.OnRightPanelMouseUp);
            this.graphicPanel.LeftPanelObjMouseUp += new RaltaLia.Windows.Forms.ObjectMouseUp(this.OnLeftPanelMouseUp);
            // 
            // ch1DescLabel
            // 
            this.ch1DescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1DescLabel.ForeColor = System.Drawing.Color.White;
            this.ch1DescLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 792f / this.ch1DescLabel.CreateGraphics().DpiX);
            this.ch1DescLabel.Location = new System.Drawing.Point(0x18, 0x39e);
            this.ch1DescLabel.Name = "ch1DescLabel";
            this.ch1DescLabel.Size = new System.Drawing.Size(0x9e, 0x18);
            this.ch1DescLabel.TabIndex = 1;
            this.ch1DescLabel.Text = "Ch 1 Desc";
            // 
            // ch2DescLabel
            // 
            this.ch2DescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2DescLabel.ForeColor = System.Drawing.Color.White;
            this.ch2DescLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 792f / this.ch2DescLabel.CreateGraphics().DpiX);
            this.ch2DescLabel.Location = new System.Drawing.Point(0x18, 0x3ae);
            this.ch2DescLabel.Name = "ch2DescLabel";
            this.ch2DescLabel.Size = new System.Drawing.Size(0x9e, 0x18);
            this.ch2DescLabel.TabIndex = 2;
            this.ch2DescLabel.Text = "Ch 2 Desc";
            // 
            // chEDescLabel
            // 
            this.chEDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chEDescLabel.ForeColor = System.Drawing.Color.White;
            this.chEDescLabel.Location = new System.Drawing.Point(0x18, 0x3be);
            this.chEDescLabel.Name = "chEDescLabel";
            this.chEDescLabel.Size = new System.Drawing.Size(0x80, 0x18);
            this.chEDescLabel.TabIndex = 3;
            this.chEDescLabel.Text = "Ch E Desc";
            // 
            // timeBaseDescLabel
            // 
            this.timeBaseDescLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeBaseDescLabel.ForeColor = System.Drawing.Color.White;
            this.timeBaseDescLabel.Location = new System.Drawing.Point(0xa8, 0x39e);
            this.timeBaseDescLabel.Name = "timeBaseDescLabel";
            this.timeBaseDescLabel.Size = new System.Drawing.Size(0xb8, 0x18);
            this.timeBaseDescLabel.TabIndex = 4;
            this.timeBaseDescLabel.Text = "Time Base";
            this.timeBaseDescLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // trigStateLabel
            // 
            this.trigStateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trigStateLabel.ForeColor = System.Drawing.Color.White;
            this.trigStateLabel.Location = new System.Drawing.Point(0x1a8, 0x39e);
            this.trigStateLabel.Name = "trigStateLabel";
            this.trigStateLabel.Size = new System.Drawing.Size(0x80, 0x18);
            this.trigStateLabel.TabIndex = 5;
            this.trigStateLabel.Text = "Trig State";
            // 
            // trigSourceLabel
            // 
            this.trigSourceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.trigSourceLabel.ForeColor = System.Drawing.Color.White;
            this.trigSourceLabel.Location = new System.Drawing.Point(0x1a8, 0x3ae);
            this.trigSourceLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 792 / this.trigSourceLabel.CreateGraphics().DpiX);
            this.trigSourceLabel.Name = "trigSourceLabel";
            this.trigSourceLabel.Size = new System.Drawing.Size(0x80, 0x20);
            this.trigSourceLabel.TabIndex = 6;
            this.trigSourceLabel.Text = "Trig Source";
            // 
            // ch1TitleLabel
            // 
            this.ch1TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1TitleLabel.ForeColor = System.Drawing.Color.White;
            this.ch1TitleLabel.Location = new System.Drawing.Point(0x16, 0x3ee);
            this.ch1TitleLabel.Font = new System.Drawing.Font("Microsift Sans Serif", 792f / this.timeTitleLabel.CreateGraphics().DpiX);
            this.ch1TitleLabel.Name = "ch1TitleLabel";
            this.ch1TitleLabel.Size = new System.Drawing.Size(0x48, 0x18);
            this.ch1TitleLabel.TabIndex = 7;
            this.ch1TitleLabel.Text = "Ch 1";
            // 
            // timeTitleLabel
            // 
            this.timeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeTitleLabel.ForeColor = System.Drawing.Color.White;
            this.timeTitleLabel.Location = new System.Drawing.Point(0x16, 0x40e);
            this.timeTitleLabel.Name = "timeTitleLabel";
            this.timeTitleLabel.Font = new System.Drawing.Font("Microsift Sans Serif", 792f / this.timeTitleLabel.CreateGraphics().DpiX);
            this.timeTitleLabel.Size = new System.Drawing.Size(60, 0x18);
            this.timeTitleLabel.TabIndex = 8;
            this.timeTitleLabel.Text = "Time";
            // 
            // ch2TitleLabel
            // 
            this.ch2TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2TitleLabel.ForeColor = System.Drawing.Color.White;
            this.ch2TitleLabel.Location = new System.Drawing.Point(0x16, 0x3fe);
            this.ch2TitleLabel.Font = new System.Drawing.Font("Microsift Sans Serif", 792f / this.timeTitleLabel.CreateGraphics().DpiX);
            this.ch2TitleLabel.Name = "ch2TitleLabel";
            this.ch2TitleLabel.Size = new System.Drawing.Size(0x48, 0x18);
            this.ch2TitleLabel.TabIndex = 9;
            this.ch2TitleLabel.Text = "Ch 2";
            // 
            // cur1TitleLabel
            // 
            this.cur1TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cur1TitleLabel.ForeColor = System.Drawing.Color.White;
            this.cur1TitleLabel.Location = new System.Drawing.Point(80, 0x3d6);
            this.cur1TitleLabel.Name = "cur1TitleLabel";
            this.cur1TitleLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.cur1TitleLabel.TabIndex = 10;
            this.cur1TitleLabel.Text = "Cur 1";            
            this.cur1TitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cur2TitleLabel
            // 
            this.cur2TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cur2TitleLabel.ForeColor = System.Drawing.Color.White;
            this.cur2TitleLabel.Location = new System.Drawing.Point(0x88, 0x3d6);
            this.cur2TitleLabel.Name = "cur2TitleLabel";
            this.cur2TitleLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.cur2TitleLabel.TabIndex = 11;
            this.cur2TitleLabel.Text = "Cur 2";            
            this.cur2TitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // diffTitleLabel
            // 
            this.diffTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.diffTitleLabel.ForeColor = System.Drawing.Color.White;
            this.diffTitleLabel.Location = new System.Drawing.Point(0xc0, 0x3d6);
            this.diffTitleLabel.Name = "diffTitleLabel";
            this.diffTitleLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.diffTitleLabel.TabIndex = 12;
            this.diffTitleLabel.Text = "Diff";            
            this.diffTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1C1Label
            // 
            this.ch1C1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1C1Label.ForeColor = System.Drawing.Color.White;
            this.ch1C1Label.Location = new System.Drawing.Point(0x50, 0x3ee);
            this.ch1C1Label.Name = "ch1C1Label";
            this.ch1C1Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch1C1Label.TabIndex = 13;
            this.ch1C1Label.Text = "Ch1C1";            
            this.ch1C1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2C1Label
            // 
            this.ch2C1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2C1Label.ForeColor = System.Drawing.Color.White;
            this.ch2C1Label.Location = new System.Drawing.Point(0x50, 0x3fe);
            this.ch2C1Label.Name = "ch2C1Label";
            this.ch2C1Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch2C1Label.TabIndex = 14;
            this.ch2C1Label.Text = "Ch2C1";
            this.ch2C1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timeC1Label
            // 
            this.timeC1Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeC1Label.ForeColor = System.Drawing.Color.White;
            this.timeC1Label.Location = new System.Drawing.Point(0x50, 0x40e);
            this.timeC1Label.Name = "timeC1Label";
            this.timeC1Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.timeC1Label.TabIndex = 15;
            this.timeC1Label.Text = "TimeC1";            
            this.timeC1Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timeC2Label
            // 
            this.timeC2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeC2Label.ForeColor = System.Drawing.Color.White;
            this.timeC2Label.Location = new System.Drawing.Point(0x88, 0x40e);
            this.timeC2Label.Name = "timeC2Label";
            this.timeC2Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.timeC2Label.TabIndex = 18;
            this.timeC2Label.Text = "TimeC2";
            this.timeC2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2C2Label
            // 
            this.ch2C2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2C2Label.ForeColor = System.Drawing.Color.White;
            this.ch2C2Label.Location = new System.Drawing.Point(0x88, 0x3fe);
            this.ch2C2Label.Name = "ch2C2Label";
            this.ch2C2Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch2C2Label.TabIndex = 17;
            this.ch2C2Label.Text = "Ch2C2";            
            this.ch2C2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1C2Label
            // 
            this.ch1C2Label.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1C2Label.ForeColor = System.Drawing.Color.White;
            this.ch1C2Label.Location = new System.Drawing.Point(0x88, 0x3ee);
            this.ch1C2Label.Name = "ch1C2Label";
            this.ch1C2Label.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch1C2Label.TabIndex = 0x18;
            this.ch1C2Label.Text = "Ch1C2";            
            this.ch1C2Label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // timeDiffLabel
            // 
            this.timeDiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.timeDiffLabel.ForeColor = System.Drawing.Color.White;
            this.timeDiffLabel.Location = new System.Drawing.Point(0xc0, 0x40e);
            this.timeDiffLabel.Name = "timeDiffLabel";
            this.timeDiffLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.timeDiffLabel.TabIndex = 0x15;
            this.timeDiffLabel.Text = "TimeDiff";            
            this.timeDiffLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2DiffLabel
            // 
            this.ch2DiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2DiffLabel.ForeColor = System.Drawing.Color.White;
            this.ch2DiffLabel.Location = new System.Drawing.Point(0xc0, 0x3fe);
            this.ch2DiffLabel.Name = "ch2DiffLabel";
            this.ch2DiffLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch2DiffLabel.TabIndex = 20;
            this.ch2DiffLabel.Text = "Ch2Diff";            
            this.ch2DiffLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1DiffLabel
            // 
            this.ch1DiffLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1DiffLabel.ForeColor = System.Drawing.Color.White;
            this.ch1DiffLabel.Location = new System.Drawing.Point(0xc0, 0x3ee);
            this.ch1DiffLabel.Name = "ch1DiffLabel";
            this.ch1DiffLabel.Size = new System.Drawing.Size(0x30, 0x18);
            this.ch1DiffLabel.TabIndex = 0x13;
            this.ch1DiffLabel.Text = "Ch1Diff";            
            this.ch1DiffLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2FreqLabel
            // 
            this.ch2FreqLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2FreqLabel.ForeColor = System.Drawing.Color.White;
            this.ch2FreqLabel.Location = new System.Drawing.Point(0x174, 0x3fe);
            this.ch2FreqLabel.Name = "ch2FreqLabel";
            this.ch2FreqLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch2FreqLabel.TabIndex = 30;
            this.ch2FreqLabel.Text = "Ch2 Freq";            
            this.ch2FreqLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1FreqLabel
            // 
            this.ch1FreqLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1FreqLabel.ForeColor = System.Drawing.Color.White;
            this.ch1FreqLabel.Location = new System.Drawing.Point(0x174, 0x3ee);
            this.ch1FreqLabel.Name = "ch1FreqLabel";
            this.ch1FreqLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch1FreqLabel.TabIndex = 0x1d;
            this.ch1FreqLabel.Text = "Ch1 Freq";            
            this.ch1FreqLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2AvgLabel
            // 
            this.ch2AvgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2AvgLabel.ForeColor = System.Drawing.Color.White;
            this.ch2AvgLabel.Location = new System.Drawing.Point(0x136, 0x3fe);
            this.ch2AvgLabel.Name = "ch2AvgLabel";
            this.ch2AvgLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch2AvgLabel.TabIndex = 0x1c;
            this.ch2AvgLabel.Text = "Ch2 AVG";            
            this.ch2AvgLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1AvgLabel
            // 
            this.ch1AvgLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1AvgLabel.ForeColor = System.Drawing.Color.White;
            this.ch1AvgLabel.Location = new System.Drawing.Point(0x136, 0x3ee);
            this.ch1AvgLabel.Name = "ch1AvgLabel";
            this.ch1AvgLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch1AvgLabel.TabIndex = 0x1b;
            this.ch1AvgLabel.Text = "Ch1 AVG";            
            this.ch1AvgLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch2RmsLabel
            // 
            this.ch2RmsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2RmsLabel.ForeColor = System.Drawing.Color.White;
            this.ch2RmsLabel.Location = new System.Drawing.Point(0xf8, 0x3fe);
            this.ch2RmsLabel.Name = "ch2RmsLabel";
            this.ch2RmsLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch2RmsLabel.TabIndex = 0x1a;
            this.ch2RmsLabel.Text = "Ch2 RMS";            
            this.ch2RmsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1RmsLabel
            // 
            this.ch1RmsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1RmsLabel.ForeColor = System.Drawing.Color.White;
            this.ch1RmsLabel.Location = new System.Drawing.Point(0xf8, 0x3ee);
            this.ch1RmsLabel.Name = "ch1RmsLabel";
            this.ch1RmsLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.ch1RmsLabel.TabIndex = 0x19;
            this.ch1RmsLabel.Text = "Ch1 RMS";            
            this.ch1RmsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // freqTitleLabel
            // 
            this.freqTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.freqTitleLabel.ForeColor = System.Drawing.Color.White;
            this.freqTitleLabel.Location = new System.Drawing.Point(0x174, 0x3d6);
            this.freqTitleLabel.Name = "freqTitleLabel";
            this.freqTitleLabel.Size = new System.Drawing.Size(0x3a, 0x18);
            this.freqTitleLabel.TabIndex = 0x18;
            this.freqTitleLabel.Text = "Freq";            
            this.freqTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // avgTitleLabel
            // 
            this.avgTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.avgTitleLabel.ForeColor = System.Drawing.Color.White;
            this.avgTitleLabel.Location = new System.Drawing.Point(0x136, 0x3d6);
            this.avgTitleLabel.Name = "avgTitleLabel";
            this.avgTitleLabel.Size = new System.Drawing.Size(0x40, 0x18);
            this.avgTitleLabel.TabIndex = 0x17;
            this.avgTitleLabel.Text = "AVG";            
            this.avgTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // rmsTitleLabel
            // 
            this.rmsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rmsTitleLabel.ForeColor = System.Drawing.Color.White;
            this.rmsTitleLabel.Location = new System.Drawing.Point(0xf8, 0x3d6);
            this.rmsTitleLabel.Name = "rmsTitleLabel";
            this.rmsTitleLabel.Size = new System.Drawing.Size(0x40, 0x18);
            this.rmsTitleLabel.TabIndex = 0x16;
            this.rmsTitleLabel.Text = "RMS";            
            this.rmsTitleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ch1ScalingLabel
            // 
            this.ch1ScalingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch1ScalingLabel.AutoSize = true;
            this.ch1ScalingLabel.ForeColor = System.Drawing.Color.White;
            this.ch1ScalingLabel.Location = new System.Drawing.Point(300, 926);
            this.ch1ScalingLabel.Name = "ch1ScalingLabel";
            this.ch1ScalingLabel.Size = new System.Drawing.Size(75, 13);
            this.ch1ScalingLabel.TabIndex = 0x1f;
            this.ch1ScalingLabel.Text = "CH 1 Scaling :";
            // 
            // ch2ScalingLabel
            // 
            this.ch2ScalingLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ch2ScalingLabel.AutoSize = true;
            this.ch2ScalingLabel.ForeColor = System.Drawing.Color.White;
            this.ch2ScalingLabel.Location = new System.Drawing.Point(300, 942);
            this.ch2ScalingLabel.Name = "ch2ScalingLabel";
            this.ch2ScalingLabel.Size = new System.Drawing.Size(75, 13);
            this.ch2ScalingLabel.TabIndex = 32;
            this.ch2ScalingLabel.Text = "CH 2 Scaling :";      
            // 
            // OscilloscopeGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.BackColor = System.Drawing.Color.Black;
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ControlBox = false;
            this.Controls.Add((System.Windows.Forms.Control)this.ch2ScalingLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1ScalingLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2FreqLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1FreqLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2AvgLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1AvgLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2RmsLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1RmsLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.freqTitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.avgTitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.rmsTitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.timeDiffLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2DiffLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1DiffLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.timeC2Label);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2C2Label);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1C2Label);
            this.Controls.Add((System.Windows.Forms.Control)this.timeC1Label);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2C1Label);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1C1Label);
            this.Controls.Add((System.Windows.Forms.Control)this.diffTitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.cur2TitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.cur1TitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2TitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.timeTitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1TitleLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.trigSourceLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.trigStateLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.timeBaseDescLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.chEDescLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch2DescLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.ch1DescLabel);
            this.Controls.Add((System.Windows.Forms.Control)this.graphicPanel);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OscilloscopeGraphicPanel";
            this.ShowInTaskbar = false;
            this.TabText = "OscilloscopeGraphicPanel";
            this.Text = "OscilloscopeGraphicPanel";
            this.Load += new System.EventHandler(this.OnLoadPanel);
            this.Resize += new System.EventHandler(this.OnResizePanel);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }  
}
