using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalrorix
{
    /// <summary>
    /// The band is bound to the account; back to FormMain.
    /// </summary>
    public class FormSetNewDeviceFinish : Form
    {
        private AppContext Context;

        public FormSetNewDeviceFinish(AppContext context)
        {
            Context = context;
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts and button images replace the
            // designer's defaults.
            InitLang();
        }

        private void InitLang()
        {
            lab_Info.Text = AppContext.GetString("FormSetNewDeviceFinishlab_Info");
            btn_Finish.Text = AppContext.GetString("FormSetNewDeviceFinishbtn_Finish");
            btn_Finish.NormalImage = AppContext.GetImage("ButtonMid");
            btn_Finish.HoverImage = AppContext.GetImage("ButtonMid_MouseOver");
            btn_Finish.ForeColor = Color.White;
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            AppContext.AppLoger.log.Debug("[Set New Device Finish][Click] " + ((Control)sender).Name);
            // Binding is done at this point, so the only way on is back to the main screen.
            Context.ShowForm("FormMain");
        }

        #region 生成代码

        private void InitializeComponent()
        {
            this.lab_Info = new System.Windows.Forms.Label();
            this.btn_Finish = new Jalrorix.CButton();
            this.SuspendLayout();
            // 
            // lab_Info
            // 
            this.lab_Info.Font = new System.Drawing.Font("微软雅黑", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Info.Location = new System.Drawing.Point(12, 127);
            this.lab_Info.Name = "lab_Info";
            this.lab_Info.Size = new System.Drawing.Size(631, 70);
            this.lab_Info.TabIndex = 0;
            this.lab_Info.Text = "新手环设置成功";
            this.lab_Info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_Finish
            // 
            this.btn_Finish.BackColor = System.Drawing.Color.Transparent;
            this.btn_Finish.FlatAppearance.BorderSize = 0;
            this.btn_Finish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_Finish.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btn_Finish.Location = new System.Drawing.Point(262, 260);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(131, 54);
            this.btn_Finish.TabIndex = 1;
            this.btn_Finish.Text = "完成";
            this.btn_Finish.UseVisualStyleBackColor = false;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // FormSetNewDeviceFinish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(655, 446);
            this.Controls.Add(this.btn_Finish);
            this.Controls.Add(this.lab_Info);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormSetNewDeviceFinish";
            this.Text = "FormSetNewDeviceFinish";
            this.ResumeLayout(false);
        }

        private Label lab_Info;
        private CButton btn_Finish;

        #endregion
    }
}
