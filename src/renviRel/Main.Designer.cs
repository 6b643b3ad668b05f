namespace renviRel
{
    partial class Main
    {
        public System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuModifySoft;
        private System.Windows.Forms.ToolStripMenuItem menuModifyUI;
        private System.Windows.Forms.ToolStripMenuItem menuUpgradeBoot;
        private System.Windows.Forms.ToolStripMenuItem menuUpgradeFont;
        private System.Windows.Forms.ToolStripMenuItem menuDownload;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxCom;
        public System.Windows.Forms.Button btnComOpen;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuModifySoft = new System.Windows.Forms.ToolStripMenuItem();
            this.menuModifyUI = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUpgradeBoot = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUpgradeFont = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxCom = new System.Windows.Forms.ComboBox();
            this.btnComOpen = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuModifySoft,
            this.menuModifyUI,
            this.menuUpgradeBoot,
            this.menuUpgradeFont,
            this.menuDownload});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(780, 28);
            this.menuStrip1.TabIndex = 0;
            // 
            // menuModifySoft
            // 
            this.menuModifySoft.Name = "menuModifySoft";
            this.menuModifySoft.Text = "改程序类型";
            this.menuModifySoft.Click += new System.EventHandler(this.menuModifySoft_Click);
            // 
            // menuModifyUI
            // 
            this.menuModifyUI.Name = "menuModifyUI";
            this.menuModifyUI.Text = "改主界面";
            this.menuModifyUI.Click += new System.EventHandler(this.menuModifyUI_Click);
            // 
            // menuUpgradeBoot
            // 
            this.menuUpgradeBoot.Name = "menuUpgradeBoot";
            this.menuUpgradeBoot.Text = "升级BOOT";
            this.menuUpgradeBoot.Click += new System.EventHandler(this.menuUpgradeBoot_Click);
            // 
            // menuUpgradeFont
            // 
            this.menuUpgradeFont.Name = "menuUpgradeFont";
            this.menuUpgradeFont.Text = "烧录字库";
            this.menuUpgradeFont.Click += new System.EventHandler(this.menuUpgradeFont_Click);
            // 
            // menuDownload
            // 
            this.menuDownload.Name = "menuDownload";
            this.menuDownload.Text = "在线升级";
            this.menuDownload.Click += new System.EventHandler(this.menuDownload_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(230, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "串口";
            // 
            // comboBoxCom
            // 
            this.comboBoxCom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCom.Location = new System.Drawing.Point(278, 34);
            this.comboBoxCom.Name = "comboBoxCom";
            this.comboBoxCom.Size = new System.Drawing.Size(186, 28);
            this.comboBoxCom.TabIndex = 2;
            // 
            // btnComOpen
            // 
            this.btnComOpen.Location = new System.Drawing.Point(480, 32);
            this.btnComOpen.Name = "btnComOpen";
            this.btnComOpen.Size = new System.Drawing.Size(90, 32);
            this.btnComOpen.TabIndex = 3;
            this.btnComOpen.Text = "打开串口";
            this.btnComOpen.UseVisualStyleBackColor = true;
            this.btnComOpen.Click += new System.EventHandler(this.btnComOpen_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 370);
            this.Controls.Add(this.btnComOpen);
            this.Controls.Add(this.comboBoxCom);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "renviRel";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
