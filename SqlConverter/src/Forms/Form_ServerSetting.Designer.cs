namespace SqlConverter.Forms
{
    public partial class Form_ServerSetting : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox _tbServerInfomation;
        private System.Windows.Forms.Button _btnApply;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._tbServerInfomation = new System.Windows.Forms.TextBox();
            this._btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _tbServerInfomation
            // 
            this._tbServerInfomation.Location = new System.Drawing.Point(12, 12);
            this._tbServerInfomation.Name = "_tbServerInfomation";
            this._tbServerInfomation.Size = new System.Drawing.Size(480, 21);
            this._tbServerInfomation.TabIndex = 0;
            // 
            // _btnApply
            // 
            this._btnApply.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._btnApply.Location = new System.Drawing.Point(213, 39);
            this._btnApply.Name = "_btnApply";
            this._btnApply.Size = new System.Drawing.Size(79, 24);
            this._btnApply.TabIndex = 1;
            this._btnApply.Text = "설정";
            this._btnApply.UseVisualStyleBackColor = true;
            this._btnApply.Click += new System.EventHandler(this.ApplyButton_Clicked);
            // 
            // Form_ServerSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 70);
            this.Controls.Add(this._btnApply);
            this.Controls.Add(this._tbServerInfomation);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ServerSetting";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "접속정보 설정";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
