/*
 * Takes an operator code typed or scanned into one box and, on Enter, makes it the only entry of
 * the shared user list and the last user in frmMain.cFig. It then closes itself and opens the
 * screen chosen by the mode that was set beforehand through changeUser. The mode defaults to
 * ChangeUserIn, so a login shown without setting it opens frmCheckin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OBRIDOR
{
    /// <summary>
    /// Login: the scanned or typed operator code becomes the session user, then the screen of the
    /// mode set through changeUser opens.
    /// </summary>
    public class frmLogin : Form
    {
        private Label label1;
        private TextBox txtUser;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Any value other than ChangeUserOut and ChangeUserUnpack falls through to frmCheckin.
        /// </summary>
        private LoadTruckMode ChangeUser = LoadTruckMode.ChangeUserIn;

        /// <summary>
        /// This property is write-only: callers set it after construction and before showing the
        /// form, and it is read only when Enter is pressed.
        /// </summary>
        public LoadTruckMode changeUser
        {
            set { this.ChangeUser = value; }
        }

        public frmLogin()
        {
            InitializeComponent();
        }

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
            this.label1 = new Label();
            this.txtUser = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.label1.Location = new Point(4, 40);
            this.label1.Name = "label1";
            this.label1.Size = new Size(232, 20);
            this.label1.Text = "Operator code:";
            // 
            // txtUser
            // 
            this.txtUser.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.txtUser.Location = new Point(4, 64);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(232, 26);
            this.txtUser.TabIndex = 0;
            this.txtUser.KeyPress += new KeyPressEventHandler(this.txtUser_KeyPress);
            // 
            // frmLogin
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.label1);
            this.Name = "frmLogin";
            this.Text = "Login";
            this.ResumeLayout(false);
        }

        private void txtUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // An empty code shows a message and keeps the login open, with focus back in the
                // box; a code made only of spaces is not caught by this check.
                if (this.txtUser.Text == "")
                {
                    MessageBox.Show("Operator code is null");
                    this.txtUser.Focus();
                    return;
                }
                // A new list replaces the old one, so after each login, including one reached
                // through a screen's Logout, the session holds this one user.
                frmMain.cFig.ListUser = new List<string>();
                frmMain.cFig.ListUser.Add(this.txtUser.Text);
                frmMain.cFig.lastUser = this.txtUser.Text;
                Form frm;
                if (ChangeUser == LoadTruckMode.ChangeUserOut)
                    frm = new frmTransfer();
                else if (ChangeUser == LoadTruckMode.ChangeUserUnpack)
                    frm = new frmUnpack();
                else
                    frm = new frmCheckin();
                // Login closes first, as the screens' Logout does, and the screen opens in its place.
                this.Close();
                // ShowDialog blocks this key handler until the screen closes, and the screen is
                // disposed right after.
                frm.ShowDialog();
                frm.Dispose();
            }
        }
    }
}
