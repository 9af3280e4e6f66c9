namespace FileReview
{
    partial class Form1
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
            this.btnPath = new System.Windows.Forms.Button();
            this.btnFile = new System.Windows.Forms.Button();
            this.btnSkip = new System.Windows.Forms.Button();
            this.btnOKSeeNext = new System.Windows.Forms.Button();
            this.btnSubmitSeeNext = new System.Windows.Forms.Button();
            this.cmbProject = new System.Windows.Forms.ComboBox();
            this.btnNewProj = new System.Windows.Forms.Button();
            this.txtFeedback = new System.Windows.Forms.TextBox();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFileEndFilter = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtReviewerName = new System.Windows.Forms.TextBox();
            this.btnSubmitHigh = new System.Windows.Forms.Button();
            this.btnSkipToPrior = new System.Windows.Forms.Button();
            this.btnSkipDoneReviews = new System.Windows.Forms.Button();
            this.btnEditProj = new System.Windows.Forms.Button();
            this.txtFeedbackTitle = new System.Windows.Forms.TextBox();
            this.chkReformat = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnReformat = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnPath
            // 
            this.btnPath.Location = new System.Drawing.Point(12, 12);
            this.btnPath.Name = "btnPath";
            this.btnPath.Size = new System.Drawing.Size(75, 23);
            this.btnPath.TabIndex = 0;
            this.btnPath.Text = "Open p&ath";
            this.btnPath.UseVisualStyleBackColor = true;
            this.btnPath.Click += new System.EventHandler(this.btnPath_Click);
            // 
            // btnFile
            // 
            this.btnFile.Location = new System.Drawing.Point(93, 12);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new System.Drawing.Size(75, 23);
            this.btnFile.TabIndex = 1;
            this.btnFile.Text = "Open file";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Visible = false;
            this.btnFile.Click += new System.EventHandler(this.btnFile_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSkip.Location = new System.Drawing.Point(268, 12);
            this.btnSkip.Name = "btnSkip";
            this.btnSkip.Size = new System.Drawing.Size(75, 23);
            this.btnSkip.TabIndex = 2;
            this.btnSkip.Text = "Skip to &next";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // btnOKSeeNext
            // 
            this.btnOKSeeNext.Location = new System.Drawing.Point(471, 12);
            this.btnOKSeeNext.Name = "btnOKSeeNext";
            this.btnOKSeeNext.Size = new System.Drawing.Size(61, 23);
            this.btnOKSeeNext.TabIndex = 3;
            this.btnOKSeeNext.Text = "&OK - next";
            this.btnOKSeeNext.UseVisualStyleBackColor = true;
            this.btnOKSeeNext.Click += new System.EventHandler(this.btnOKSeeNext_Click);
            // 
            // btnSubmitSeeNext
            // 
            this.btnSubmitSeeNext.Location = new System.Drawing.Point(538, 12);
            this.btnSubmitSeeNext.Name = "btnSubmitSeeNext";
            this.btnSubmitSeeNext.Size = new System.Drawing.Size(70, 23);
            this.btnSubmitSeeNext.TabIndex = 4;
            this.btnSubmitSeeNext.Text = "&Minor - next";
            this.btnSubmitSeeNext.UseVisualStyleBackColor = true;
            this.btnSubmitSeeNext.Click += new System.EventHandler(this.btnSubmitSeeNext_Click);
            // 
            // cmbProject
            // 
            this.cmbProject.FormattingEnabled = true;
            this.cmbProject.Location = new System.Drawing.Point(707, 14);
            this.cmbProject.Name = "cmbProject";
            this.cmbProject.Size = new System.Drawing.Size(145, 21);
            this.cmbProject.TabIndex = 5;
            this.cmbProject.TextChanged += new System.EventHandler(this.cmbProject_TextChanged);
            // 
            // btnNewProj
            // 
            this.btnNewProj.Location = new System.Drawing.Point(894, 12);
            this.btnNewProj.Name = "btnNewProj";
            this.btnNewProj.Size = new System.Drawing.Size(57, 23);
            this.btnNewProj.TabIndex = 6;
            this.btnNewProj.Text = "New proj";
            this.btnNewProj.UseVisualStyleBackColor = true;
            this.btnNewProj.Click += new System.EventHandler(this.btnNewProj_Click);
            // 
            // txtFeedback
            // 
            this.txtFeedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFeedback.Location = new System.Drawing.Point(12, 101);
            this.txtFeedback.Multiline = true;
            this.txtFeedback.Name = "txtFeedback";
            this.txtFeedback.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFeedback.Size = new System.Drawing.Size(379, 462);
            this.txtFeedback.TabIndex = 2;
            // 
            // txtFile
            // 
            this.txtFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFile.Location = new System.Drawing.Point(408, 68);
            this.txtFile.Multiline = true;
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtFile.Size = new System.Drawing.Size(993, 934);
            this.txtFile.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Feedback";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(408, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "File";
            // 
            // txtInfo
            // 
            this.txtInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtInfo.Location = new System.Drawing.Point(12, 569);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtInfo.Size = new System.Drawing.Size(379, 433);
            this.txtInfo.TabIndex = 11;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1319, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "File filter";
            // 
            // txtFileEndFilter
            // 
            this.txtFileEndFilter.Location = new System.Drawing.Point(1366, 15);
            this.txtFileEndFilter.Name = "txtFileEndFilter";
            this.txtFileEndFilter.Size = new System.Drawing.Size(27, 20);
            this.txtFileEndFilter.TabIndex = 13;
            this.txtFileEndFilter.Text = "sql";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(1157, 19);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Reviewer";
            // 
            // txtReviewerName
            // 
            this.txtReviewerName.Location = new System.Drawing.Point(1212, 15);
            this.txtReviewerName.Name = "txtReviewerName";
            this.txtReviewerName.Size = new System.Drawing.Size(100, 20);
            this.txtReviewerName.TabIndex = 15;
            // 
            // btnSubmitHigh
            // 
            this.btnSubmitHigh.Location = new System.Drawing.Point(613, 12);
            this.btnSubmitHigh.Name = "btnSubmitHigh";
            this.btnSubmitHigh.Size = new System.Drawing.Size(76, 23);
            this.btnSubmitHigh.TabIndex = 16;
            this.btnSubmitHigh.Text = "&High -  next";
            this.btnSubmitHigh.UseVisualStyleBackColor = true;
            this.btnSubmitHigh.Click += new System.EventHandler(this.btnSubmitHigh_Click);
            // 
            // btnSkipToPrior
            // 
            this.btnSkipToPrior.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnSkipToPrior.Location = new System.Drawing.Point(187, 12);
            this.btnSkipToPrior.Name = "btnSkipToPrior";
            this.btnSkipToPrior.Size = new System.Drawing.Size(75, 23);
            this.btnSkipToPrior.TabIndex = 17;
            this.btnSkipToPrior.Text = "Skip to &prior";
            this.btnSkipToPrior.UseVisualStyleBackColor = true;
            this.btnSkipToPrior.Click += new System.EventHandler(this.btnSkipToPrior_Click);
            // 
            // btnSkipDoneReviews
            // 
            this.btnSkipDoneReviews.Location = new System.Drawing.Point(349, 12);
            this.btnSkipDoneReviews.Name = "btnSkipDoneReviews";
            this.btnSkipDoneReviews.Size = new System.Drawing.Size(105, 23);
            this.btnSkipDoneReviews.TabIndex = 18;
            this.btnSkipDoneReviews.Text = "Skip &done reviews";
            this.btnSkipDoneReviews.UseVisualStyleBackColor = true;
            this.btnSkipDoneReviews.Click += new System.EventHandler(this.btnSkipDoneReviews_Click);
            // 
            // btnEditProj
            // 
            this.btnEditProj.Location = new System.Drawing.Point(962, 12);
            this.btnEditProj.Name = "btnEditProj";
            this.btnEditProj.Size = new System.Drawing.Size(57, 23);
            this.btnEditProj.TabIndex = 19;
            this.btnEditProj.Text = "Edit proj";
            this.btnEditProj.UseVisualStyleBackColor = true;
            this.btnEditProj.Click += new System.EventHandler(this.btnEditProj_Click);
            // 
            // txtFeedbackTitle
            // 
            this.txtFeedbackTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFeedbackTitle.Location = new System.Drawing.Point(12, 68);
            this.txtFeedbackTitle.Name = "txtFeedbackTitle";
            this.txtFeedbackTitle.Size = new System.Drawing.Size(379, 24);
            this.txtFeedbackTitle.TabIndex = 1;
            // 
            // chkReformat
            // 
            this.chkReformat.AutoSize = true;
            this.chkReformat.Location = new System.Drawing.Point(1033, 18);
            this.chkReformat.Name = "chkReformat";
            this.chkReformat.Size = new System.Drawing.Size(120, 17);
            this.chkReformat.TabIndex = 22;
            this.chkReformat.Text = "&Reformat (max 1mb)";
            this.chkReformat.UseVisualStyleBackColor = true;
            this.chkReformat.CheckedChanged += new System.EventHandler(this.chkReformat_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(962, 40);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(57, 23);
            this.btnExport.TabIndex = 20;
            this.btnExport.Text = "Export";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnReformat
            // 
            this.btnReformat.Location = new System.Drawing.Point(1033, 40);
            this.btnReformat.Name = "btnReformat";
            this.btnReformat.Size = new System.Drawing.Size(75, 23);
            this.btnReformat.TabIndex = 21;
            this.btnReformat.Text = "Reformat";
            this.btnReformat.UseVisualStyleBackColor = true;
            this.btnReformat.Click += new System.EventHandler(this.btnReformat_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1405, 1010);
            this.Controls.Add(this.btnReformat);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.chkReformat);
            this.Controls.Add(this.txtFeedbackTitle);
            this.Controls.Add(this.btnEditProj);
            this.Controls.Add(this.btnSkipDoneReviews);
            this.Controls.Add(this.btnSkipToPrior);
            this.Controls.Add(this.btnSubmitHigh);
            this.Controls.Add(this.txtReviewerName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtFileEndFilter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtInfo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.txtFeedback);
            this.Controls.Add(this.btnNewProj);
            this.Controls.Add(this.cmbProject);
            this.Controls.Add(this.btnSubmitSeeNext);
            this.Controls.Add(this.btnOKSeeNext);
            this.Controls.Add(this.btnSkip);
            this.Controls.Add(this.btnFile);
            this.Controls.Add(this.btnPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.Text = "File review";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.Button btnFile;
        private System.Windows.Forms.Button btnSkip;
        private System.Windows.Forms.Button btnOKSeeNext;
        private System.Windows.Forms.Button btnSubmitSeeNext;
        private System.Windows.Forms.ComboBox cmbProject;
        private System.Windows.Forms.Button btnNewProj;
        private System.Windows.Forms.TextBox txtFeedback;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtFileEndFilter;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtReviewerName;
        private System.Windows.Forms.Button btnSubmitHigh;
        private System.Windows.Forms.Button btnSkipToPrior;
        private System.Windows.Forms.Button btnSkipDoneReviews;
        private System.Windows.Forms.Button btnEditProj;
        private System.Windows.Forms.TextBox txtFeedbackTitle;
        private System.Windows.Forms.CheckBox chkReformat;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnReformat;
    }
}
