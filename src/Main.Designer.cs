using System;
namespace ProcessMonitor
{
    partial class Main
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.lblMain = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblProcessorStatus = new System.Windows.Forms.Label();
            this.lblProcessor = new System.Windows.Forms.Label();
            this.lblProcess = new System.Windows.Forms.Label();
            this.cmbProcess = new System.Windows.Forms.ComboBox();
            this.btnSwitch = new System.Windows.Forms.Button();
            this.lblMemory = new System.Windows.Forms.Label();
            this.lblHandles = new System.Windows.Forms.Label();
            this.lblMemoryStatus = new System.Windows.Forms.Label();
            this.lblHandlesStatus = new System.Windows.Forms.Label();
            this.ssMain.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblMain});
            this.ssMain.Location = new System.Drawing.Point(0, 540);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(784, 22);
            this.ssMain.TabIndex = 0;
            // 
            // lblMain
            // 
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new System.Drawing.Size(57, 17);
            this.lblMain.Text = "Welcome";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tlpMain.Controls.Add(this.lblProcessorStatus, 2, 3);
            this.tlpMain.Controls.Add(this.lblProcessor, 0, 3);
            this.tlpMain.Controls.Add(this.lblProcess, 0, 0);
            this.tlpMain.Controls.Add(this.cmbProcess, 1, 0);
            this.tlpMain.Controls.Add(this.btnSwitch, 2, 0);
            this.tlpMain.Controls.Add(this.lblMemory, 0, 1);
            this.tlpMain.Controls.Add(this.lblHandles, 0, 2);
            this.tlpMain.Controls.Add(this.lblMemoryStatus, 2, 1);
            this.tlpMain.Controls.Add(this.lblHandlesStatus, 2, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tlpMain.Size = new System.Drawing.Size(784, 540);
            this.tlpMain.TabIndex = 1;
            // 
            // lblProcessorStatus
            // 
            this.lblProcessorStatus.AutoSize = true;
            this.lblProcessorStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblProcessorStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProcessorStatus.Location = new System.Drawing.Point(687, 363);
            this.lblProcessorStatus.Name = "lblProcessorStatus";
            this.lblProcessorStatus.Size = new System.Drawing.Size(94, 177);
            this.lblProcessorStatus.TabIndex = 10;
            // 
            // lblProcessor
            // 
            this.lblProcessor.AutoSize = true;
            this.lblProcessor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProcessor.Location = new System.Drawing.Point(3, 363);
            this.lblProcessor.Name = "lblProcessor";
            this.lblProcessor.Size = new System.Drawing.Size(59, 177);
            this.lblProcessor.TabIndex = 9;
            this.lblProcessor.Text = "Processor:";
            this.lblProcessor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProcess.Location = new System.Drawing.Point(3, 0);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(59, 25);
            this.lblProcess.TabIndex = 0;
            this.lblProcess.Text = "Process:";
            this.lblProcess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbProcess
            // 
            this.cmbProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbProcess.FormattingEnabled = true;
            this.cmbProcess.Location = new System.Drawing.Point(68, 3);
            this.cmbProcess.Name = "cmbProcess";
            this.cmbProcess.Size = new System.Drawing.Size(613, 21);
            this.cmbProcess.TabIndex = 1;
            this.cmbProcess.DropDown += new System.EventHandler(this.cmbProcess_DropDown);
            this.cmbProcess.TextChanged += new System.EventHandler(this.cmbProcess_TextChanged);
            // 
            // btnSwitch
            // 
            this.btnSwitch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSwitch.Location = new System.Drawing.Point(687, 3);
            this.btnSwitch.Name = "btnSwitch";
            this.btnSwitch.Size = new System.Drawing.Size(94, 19);
            this.btnSwitch.TabIndex = 2;
            this.btnSwitch.Text = "Start";
            this.btnSwitch.UseVisualStyleBackColor = true;
            this.btnSwitch.Click += new System.EventHandler(this.btnSwitch_Click);
            // 
            // lblMemory
            // 
            this.lblMemory.AutoSize = true;
            this.lblMemory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMemory.Location = new System.Drawing.Point(3, 25);
            this.lblMemory.Name = "lblMemory";
            this.lblMemory.Size = new System.Drawing.Size(59, 169);
            this.lblMemory.TabIndex = 3;
            this.lblMemory.Text = "Memory:";
            this.lblMemory.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblHandles
            // 
            this.lblHandles.AutoSize = true;
            this.lblHandles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHandles.Location = new System.Drawing.Point(3, 194);
            this.lblHandles.Name = "lblHandles";
            this.lblHandles.Size = new System.Drawing.Size(59, 169);
            this.lblHandles.TabIndex = 4;
            this.lblHandles.Text = "Handles:";
            this.lblHandles.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblMemoryStatus
            // 
            this.lblMemoryStatus.AutoSize = true;
            this.lblMemoryStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMemoryStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMemoryStatus.Location = new System.Drawing.Point(687, 25);
            this.lblMemoryStatus.Name = "lblMemoryStatus";
            this.lblMemoryStatus.Size = new System.Drawing.Size(94, 169);
            this.lblMemoryStatus.TabIndex = 6;
            // 
            // lblHandlesStatus
            // 
            this.lblHandlesStatus.AutoSize = true;
            this.lblHandlesStatus.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHandlesStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHandlesStatus.Location = new System.Drawing.Point(687, 194);
            this.lblHandlesStatus.Name = "lblHandlesStatus";
            this.lblHandlesStatus.Size = new System.Drawing.Size(94, 169);
            this.lblHandlesStatus.TabIndex = 8;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.tlpMain);
            this.Controls.Add(this.ssMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main";
            this.Text = "Process Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip ssMain;
        private System.Windows.Forms.ToolStripStatusLabel lblMain;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.ComboBox cmbProcess;
        private System.Windows.Forms.Button btnSwitch;
        private System.Windows.Forms.Label lblMemory;
        private System.Windows.Forms.Label lblHandles;
        private System.Windows.Forms.Label lblMemoryStatus;
        private System.Windows.Forms.Label lblHandlesStatus;
        private System.Windows.Forms.Label lblProcessorStatus;
        private System.Windows.Forms.Label lblProcessor;
    }
}
