namespace DisplaySettings
{
    partial class DisplaySettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisplaySettings));
            this.labelScreen = new System.Windows.Forms.Label();
            this.labBrightness = new System.Windows.Forms.Label();
            this.takBarBrightness = new MyTrackBar();
            this.labBrightnessValue = new System.Windows.Forms.Label();
            this.labContrast = new System.Windows.Forms.Label();
            this.labContrastValue = new System.Windows.Forms.Label();
            this.takBarContrast = new MyTrackBar();
            this.labBValue = new System.Windows.Forms.Label();
            this.labGValue = new System.Windows.Forms.Label();
            this.labRValue = new System.Windows.Forms.Label();
            this.labB = new System.Windows.Forms.Label();
            this.labG = new System.Windows.Forms.Label();
            this.labR = new System.Windows.Forms.Label();
            this.takBarB = new MyTrackBar();
            this.takBarG = new MyTrackBar();
            this.takBarR = new MyTrackBar();
            this.btnFactorySettings = new System.Windows.Forms.Button();
            this.comboBoxScreen = new System.Windows.Forms.ComboBox();
            this.comboBoxColor = new System.Windows.Forms.ComboBox();
            this.labelColor = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelScreen
            // 
            this.labelScreen.AutoSize = true;
            this.labelScreen.Location = new System.Drawing.Point(16, 22);
            this.labelScreen.Name = "labelScreen";
            this.labelScreen.Size = new System.Drawing.Size(53, 12);
            this.labelScreen.TabIndex = 0;
            this.labelScreen.Text = "当前屏幕";
            // 
            // labBrightness
            // 
            this.labBrightness.AutoSize = true;
            this.labBrightness.Location = new System.Drawing.Point(20, 83);
            this.labBrightness.Name = "labBrightness";
            this.labBrightness.Size = new System.Drawing.Size(29, 12);
            this.labBrightness.TabIndex = 2;
            this.labBrightness.Text = "亮度";
            // 
            // takBarBrightness
            // 
            this.takBarBrightness.BackColor = System.Drawing.SystemColors.Control;
            this.takBarBrightness.EmptyColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.takBarBrightness.FillColor = System.Drawing.Color.FromArgb(0, 191, 214);
            this.takBarBrightness.Location = new System.Drawing.Point(18, 98);
            this.takBarBrightness.MaxValue = 100;
            this.takBarBrightness.MinValue = 0;
            this.takBarBrightness.Name = "takBarBrightness";
            this.takBarBrightness.Shape = MyTrackBar.TrackShape.Circle;
            this.takBarBrightness.Size = new System.Drawing.Size(336, 45);
            this.takBarBrightness.SliderFillColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.takBarBrightness.TabIndex = 5;
            this.takBarBrightness.Value = 0;
            this.takBarBrightness.Scroll += new System.EventHandler(this.takBarBrightness_Scroll);
            // 
            // labBrightnessValue
            // 
            this.labBrightnessValue.AutoSize = true;
            this.labBrightnessValue.Location = new System.Drawing.Point(360, 98);
            this.labBrightnessValue.Name = "labBrightnessValue";
            this.labBrightnessValue.Size = new System.Drawing.Size(17, 12);
            this.labBrightnessValue.TabIndex = 8;
            this.labBrightnessValue.Text = "50";
            // 
            // labContrast
            // 
            this.labContrast.AutoSize = true;
            this.labContrast.Location = new System.Drawing.Point(20, 127);
            this.labContrast.Name = "labContrast";
            this.labContrast.Size = new System.Drawing.Size(41, 12);
            this.labContrast.TabIndex = 9;
            this.labContrast.Text = "对比度";
            // 
            // labContrastValue
            // 
            this.labContrastValue.AutoSize = true;
            this.labContrastValue.Location = new System.Drawing.Point(360, 142);
            this.labContrastValue.Name = "labContrastValue";
            this.labContrastValue.Size = new System.Drawing.Size(17, 12);
            this.labContrastValue.TabIndex = 10;
            this.labContrastValue.Text = "50";
            // 
            // takBarContrast
            // 
            this.takBarContrast.EmptyColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.takBarContrast.FillColor = System.Drawing.Color.FromArgb(0, 191, 214);
            this.takBarContrast.Location = new System.Drawing.Point(18, 142);
            this.takBarContrast.MaxValue = 100;
            this.takBarContrast.MinValue = 0;
            this.takBarContrast.Name = "takBarContrast";
            this.takBarContrast.Shape = MyTrackBar.TrackShape.Circle;
            this.takBarContrast.Size = new System.Drawing.Size(336, 45);
            this.takBarContrast.SliderFillColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.takBarContrast.TabIndex = 11;
            this.takBarContrast.Value = 0;
            this.takBarContrast.Scroll += new System.EventHandler(this.takBarContrast_Scroll);
            // 
            // labBValue
            // 
            this.labBValue.AutoSize = true;
            this.labBValue.Location = new System.Drawing.Point(360, 314);
            this.labBValue.Name = "labBValue";
            this.labBValue.Size = new System.Drawing.Size(17, 12);
            this.labBValue.TabIndex = 22;
            this.labBValue.Text = "0";
            // 
            // labGValue
            // 
            this.labGValue.AutoSize = true;
            this.labGValue.Location = new System.Drawing.Point(360, 278);
            this.labGValue.Name = "labGValue";
            this.labGValue.Size = new System.Drawing.Size(17, 12);
            this.labGValue.TabIndex = 22;
            this.labGValue.Text = "0";
            // 
            // labRValue
            // 
            this.labRValue.AutoSize = true;
            this.labRValue.Location = new System.Drawing.Point(360, 241);
            this.labRValue.Name = "labRValue";
            this.labRValue.Size = new System.Drawing.Size(17, 12);
            this.labRValue.TabIndex = 22;
            this.labRValue.Text = "0";
            // 
            // labB
            // 
            this.labB.AutoSize = true;
            this.labB.Location = new System.Drawing.Point(22, 300);
            this.labB.Name = "labB";
            this.labB.Size = new System.Drawing.Size(11, 12);
            this.labB.TabIndex = 21;
            this.labB.Text = "B";
            // 
            // labG
            // 
            this.labG.AutoSize = true;
            this.labG.Location = new System.Drawing.Point(22, 263);
            this.labG.Name = "labG";
            this.labG.Size = new System.Drawing.Size(11, 12);
            this.labG.TabIndex = 21;
            this.labG.Text = "G";
            // 
            // labR
            // 
            this.labR.AutoSize = true;
            this.labR.Location = new System.Drawing.Point(22, 226);
            this.labR.Name = "labR";
            this.labR.Size = new System.Drawing.Size(11, 12);
            this.labR.TabIndex = 21;
            this.labR.Text = "R";
            // 
            // takBarB
            // 
            this.takBarB.EmptyColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.takBarB.FillColor = System.Drawing.Color.FromArgb(0, 191, 214);
            this.takBarB.Location = new System.Drawing.Point(18, 314);
            this.takBarB.MaxValue = 100;
            this.takBarB.MinValue = 0;
            this.takBarB.Name = "takBarB";
            this.takBarB.Shape = MyTrackBar.TrackShape.Circle;
            this.takBarB.Size = new System.Drawing.Size(334, 45);
            this.takBarB.SliderFillColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.takBarB.TabIndex = 20;
            this.takBarB.Value = 0;
            this.takBarB.Scroll += new System.EventHandler(this.takBarB_Scroll);
            // 
            // takBarG
            // 
            this.takBarG.EmptyColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.takBarG.FillColor = System.Drawing.Color.FromArgb(0, 191, 214);
            this.takBarG.Location = new System.Drawing.Point(18, 278);
            this.takBarG.MaxValue = 100;
            this.takBarG.MinValue = 0;
            this.takBarG.Name = "takBarG";
            this.takBarG.Shape = MyTrackBar.TrackShape.Circle;
            this.takBarG.Size = new System.Drawing.Size(334, 45);
            this.takBarG.SliderFillColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.takBarG.TabIndex = 20;
            this.takBarG.Value = 0;
            this.takBarG.Scroll += new System.EventHandler(this.takBarG_Scroll);
            // 
            // takBarR
            // 
            this.takBarR.EmptyColor = System.Drawing.Color.FromArgb(191, 191, 191);
            this.takBarR.FillColor = System.Drawing.Color.FromArgb(0, 191, 214);
            this.takBarR.Location = new System.Drawing.Point(18, 241);
            this.takBarR.MaxValue = 100;
            this.takBarR.MinValue = 0;
            this.takBarR.Name = "takBarR";
            this.takBarR.Shape = MyTrackBar.TrackShape.Circle;
            this.takBarR.Size = new System.Drawing.Size(334, 45);
            this.takBarR.SliderFillColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.takBarR.TabIndex = 20;
            this.takBarR.Value = 0;
            this.takBarR.Scroll += new System.EventHandler(this.takBarR_Scroll);
            // 
            // btnFactorySettings
            // 
            this.btnFactorySettings.Location = new System.Drawing.Point(116, 356);
            this.btnFactorySettings.Name = "btnFactorySettings";
            this.btnFactorySettings.Size = new System.Drawing.Size(171, 22);
            this.btnFactorySettings.TabIndex = 24;
            this.btnFactorySettings.Text = "默认配置";
            this.btnFactorySettings.UseVisualStyleBackColor = true;
            this.btnFactorySettings.Click += new System.EventHandler(this.btnFactorySettings_Click);
            // 
            // comboBoxScreen
            // 
            this.comboBoxScreen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxScreen.FormattingEnabled = true;
            this.comboBoxScreen.Location = new System.Drawing.Point(18, 39);
            this.comboBoxScreen.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxScreen.Name = "comboBoxScreen";
            this.comboBoxScreen.Size = new System.Drawing.Size(364, 20);
            this.comboBoxScreen.TabIndex = 25;
            this.comboBoxScreen.SelectedIndexChanged += new System.EventHandler(this.comboBoxScreen_SelectedIndexChanged);
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColor.FormattingEnabled = true;
            this.comboBoxColor.Location = new System.Drawing.Point(18, 199);
            this.comboBoxColor.Margin = new System.Windows.Forms.Padding(2);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.Size = new System.Drawing.Size(364, 20);
            this.comboBoxColor.TabIndex = 26;
            this.comboBoxColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxColor_SelectedIndexChanged);
            // 
            // labelColor
            // 
            this.labelColor.AutoSize = true;
            this.labelColor.Location = new System.Drawing.Point(16, 182);
            this.labelColor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(29, 12);
            this.labelColor.TabIndex = 27;
            this.labelColor.Text = "色温";
            // 
            // DisplaySettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 400);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.comboBoxScreen);
            this.Controls.Add(this.labBValue);
            this.Controls.Add(this.btnFactorySettings);
            this.Controls.Add(this.labGValue);
            this.Controls.Add(this.labRValue);
            this.Controls.Add(this.labB);
            this.Controls.Add(this.labG);
            this.Controls.Add(this.labR);
            this.Controls.Add(this.takBarContrast);
            this.Controls.Add(this.takBarB);
            this.Controls.Add(this.labContrastValue);
            this.Controls.Add(this.takBarG);
            this.Controls.Add(this.labContrast);
            this.Controls.Add(this.takBarR);
            this.Controls.Add(this.labBrightnessValue);
            this.Controls.Add(this.takBarBrightness);
            this.Controls.Add(this.labBrightness);
            this.Controls.Add(this.labelScreen);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "DisplaySettings";
            this.Text = "显示设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DisplaySettings_FormClosing);
            this.Load += new System.EventHandler(this.DisplaySettings_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelScreen;
        private System.Windows.Forms.Label labBrightness;
        private MyTrackBar takBarBrightness;
        private System.Windows.Forms.Label labBrightnessValue;
        private System.Windows.Forms.Label labContrast;
        private System.Windows.Forms.Label labContrastValue;
        private MyTrackBar takBarContrast;
        private MyTrackBar takBarR;
        private System.Windows.Forms.Label labR;
        private System.Windows.Forms.Label labRValue;
        private System.Windows.Forms.Label labGValue;
        private System.Windows.Forms.Label labG;
        private MyTrackBar takBarG;
        private System.Windows.Forms.Label labBValue;
        private System.Windows.Forms.Label labB;
        private MyTrackBar takBarB;
        private System.Windows.Forms.Button btnFactorySettings;
        private System.Windows.Forms.ComboBox comboBoxScreen;
        private System.Windows.Forms.ComboBox comboBoxColor;
        private System.Windows.Forms.Label labelColor;
    }
}
