namespace ElteDex.Forms
{
    partial class SelectPrivateForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.buttonPrivate = new System.Windows.Forms.Button();
            this.buttonPublic = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(18, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(376, 52);
            this.label1.TabIndex = 0;
            // 
            // buttonPrivate
            // 
            this.buttonPrivate.Location = new System.Drawing.Point(18, 80);
            this.buttonPrivate.Name = "buttonPrivate";
            this.buttonPrivate.Size = new System.Drawing.Size(180, 26);
            this.buttonPrivate.TabIndex = 1;
            this.buttonPrivate.UseVisualStyleBackColor = true;
            this.buttonPrivate.Click += new System.EventHandler(this.buttonPrivate_Click);
            // 
            // buttonPublic
            // 
            this.buttonPublic.Location = new System.Drawing.Point(214, 80);
            this.buttonPublic.Name = "buttonPublic";
            this.buttonPublic.Size = new System.Drawing.Size(180, 26);
            this.buttonPublic.TabIndex = 2;
            this.buttonPublic.UseVisualStyleBackColor = true;
            this.buttonPublic.Click += new System.EventHandler(this.buttonPublic_Click);
            // 
            // SelectPrivateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(412, 124);
            this.Controls.Add(this.buttonPublic);
            this.Controls.Add(this.buttonPrivate);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPrivateForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonPrivate;
        private System.Windows.Forms.Button buttonPublic;
    }
}
