/*
 * Shows three buttons, each opening a login in one mode (check in, transfer or unpack) that in
 * turn opens the matching screen, plus an Exit menu that closes the window. The static cFig is the
 * settings and session object that the forms read and write. Its static constructor runs before
 * cFig is first reached through frmMain, so an OBRIDOR_URL set in the environment replaces the API
 * address before that first use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OBRIDOR
{
    /// <summary>
    /// Main window: offers the three screens, each behind a login in its own mode, and holds the
    /// settings and session values that every screen shares.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// This field is public and writable; the tests swap in a fresh Config pointed at their own
        /// server.
        /// </summary>
        public static Config cFig = new Config();

        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private Button btnCheckin;
        private Button btnTransfer;
        private Button btnUnpack;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// OBRIDOR_URL, when set, points the API at another server; the address in Config stays
        /// the default.
        /// </summary>
        static frmMain()
        {
            string url = Environment.GetEnvironmentVariable("OBRIDOR_URL");
            // An empty variable counts as unset and keeps the default address.
            if (!String.IsNullOrEmpty(url))
                cFig.URL = url;
        }

        public frmMain()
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
            this.mainMenu1 = new MainMenu();
            this.menuItem1 = new MenuItem();
            this.btnCheckin = new Button();
            this.btnTransfer = new Button();
            this.btnUnpack = new Button();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Exit";
            this.menuItem1.Click += new EventHandler(this.menuItem1_Click);
            // 
            // btnCheckin
            // 
            this.btnCheckin.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.btnCheckin.Location = new Point(20, 30);
            this.btnCheckin.Name = "btnCheckin";
            this.btnCheckin.Size = new Size(200, 50);
            this.btnCheckin.TabIndex = 0;
            this.btnCheckin.Text = "1. Check in";
            this.btnCheckin.Click += new EventHandler(this.btnCheckin_Click);
            // 
            // btnTransfer
            // 
            this.btnTransfer.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.btnTransfer.Location = new Point(20, 100);
            this.btnTransfer.Name = "btnTransfer";
            this.btnTransfer.Size = new Size(200, 50);
            this.btnTransfer.TabIndex = 1;
            this.btnTransfer.Text = "2. Transfer";
            this.btnTransfer.Click += new EventHandler(this.btnTransfer_Click);
            // 
            // btnUnpack
            // 
            this.btnUnpack.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            this.btnUnpack.Location = new Point(20, 170);
            this.btnUnpack.Name = "btnUnpack";
            this.btnUnpack.Size = new Size(200, 50);
            this.btnUnpack.TabIndex = 2;
            this.btnUnpack.Text = "3. Unpack";
            this.btnUnpack.Click += new EventHandler(this.btnUnpack_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.btnUnpack);
            this.Controls.Add(this.btnTransfer);
            this.Controls.Add(this.btnCheckin);
            this.Menu = this.mainMenu1;
            this.Name = "frmMain";
            this.Text = "OBRIDOR";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Blocks until the login closes. Because the login opens its screen modally before it
        /// returns, a button click waits for the whole screen session.
        /// </summary>
        private void Login(LoadTruckMode mode)
        {
            frmLogin frmlg = new frmLogin();
            frmlg.changeUser = mode;
            frmlg.ShowDialog();
            frmlg.Dispose();
        }

        private void btnCheckin_Click(object sender, EventArgs e)
        {
            Login(LoadTruckMode.ChangeUserIn);
        }

        private void btnTransfer_Click(object sender, EventArgs e)
        {
            Login(LoadTruckMode.ChangeUserOut);
        }

        private void btnUnpack_Click(object sender, EventArgs e)
        {
            Login(LoadTruckMode.ChangeUserUnpack);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
