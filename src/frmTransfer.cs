/*
 * Moves stock between locations through HTTP requests to PHP endpoints under frmMain.cFig.URL, in
 * one of two modes chosen by the INT checkbox. In pallet mode, a pallet id scanned into textBox1
 * is checked and kept in frmMain.cFig.luu_Pallet_ID. A location then scanned into textBox2 is
 * resolved to its ID_Location, and the pallet is transferred there. In code mode, an item code and
 * a piece count are entered, then two location scans in turn record a first and a last stock row
 * in frmMain.cFig before UpdatePcs_transferCode.php is sent. The shared first/last fields decide
 * which step a location scan performs, until a finished grouping or the Clear menu resets them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
namespace OBRIDOR
{
    public class frmTransfer : Form
    {
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label label1;
        private Label label2;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label3;
        /// <summary>
        /// These four labels change meaning with the mode: pallet mode fills them with pallet id,
        /// item code, quantity and location, while code mode writes code, location and pieces of
        /// the first stock row into the "f" labels.
        /// </summary>
        private Label lblfCode;
        private Label lblfPcs;
        private Label lblfLocation;
        private Label lblLCode;
        private Label lblStatus;
        private TextBox txtpcs;
        /// <summary>
        /// Checking this box switches the form to code mode and unchecking returns it to pallet
        /// mode; see chkintegrant_CheckStateChanged.
        /// </summary>
        private CheckBox chkintegrant;
        private Label label4;
        private TextBox txtCode;
        private MenuItem menuItem3;
        private Label lblLPcs;
        private Label lblLLocation;
        private Label label5;
        private MenuItem menuItem4;

        private IContainer components = null;
        /// <summary>
        /// Set only through changeUser; nothing in this form reads it.
        /// </summary>
        private LoadTruckMode ChangeUser = LoadTruckMode.ChangeUsertransfer;
        /// <summary>
        /// Chooses which branch textBox2_KeyPress runs: MovePalletId for a whole-pallet transfer,
        /// MoveCode for grouping pieces of one code.
        /// </summary>
        private LoadTruckMode ChangeStatus = LoadTruckMode.MovePalletId;

        public LoadTruckMode changeUser
        {
            set { this.ChangeUser = value; }
        }
        /// <summary>
        /// frmTransfer_Load sets ChangeStatus back to MovePalletId, so a value assigned here before
        /// the form loads is replaced.
        /// </summary>
        public LoadTruckMode changeStatus
        {
            set { this.ChangeStatus = value; }
        }

        public frmTransfer()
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
            this.menuItem3 = new MenuItem();
            this.menuItem2 = new MenuItem();
            this.label1 = new Label();
            this.label2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            this.lblfCode = new Label();
            this.lblfPcs = new Label();
            this.lblfLocation = new Label();
            this.lblLCode = new Label();
            this.lblStatus = new Label();
            this.txtpcs = new TextBox();
            this.chkintegrant = new CheckBox();
            this.label4 = new Label();
            this.txtCode = new TextBox();
            this.lblLPcs = new Label();
            this.lblLLocation = new Label();
            this.label5 = new Label();
            this.menuItem4 = new MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.MenuItems.Add(this.menuItem3);
            this.menuItem1.MenuItems.Add(this.menuItem4);
            this.menuItem1.Text = "menu";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Logout";
            this.menuItem3.Click += new EventHandler(this.menuItem3_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "close";
            this.menuItem2.Click += new EventHandler(this.menuItem2_Click);
            // 
            // label1
            // 
            this.label1.Location = new Point(4, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 20);
            this.label1.Text = "PalletId:";
            // 
            // label2
            // 
            this.label2.Location = new Point(4, 82);
            this.label2.Name = "label2";
            this.label2.Size = new Size(57, 20);
            this.label2.Text = "Location:";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(67, 28);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(170, 21);
            this.textBox1.TabIndex = 3;
            this.textBox1.GotFocus += new EventHandler(this.textBox1_GotFocus);
            this.textBox1.KeyPress += new KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(67, 82);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(170, 21);
            this.textBox2.TabIndex = 4;
            this.textBox2.GotFocus += new EventHandler(this.textBox2_GotFocus);
            this.textBox2.KeyPress += new KeyPressEventHandler(this.textBox2_KeyPress);
            // 
            // label3
            // 
            this.label3.BackColor = Color.Navy;
            this.label3.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(10, 105);
            this.label3.Name = "label3";
            this.label3.Size = new Size(115, 22);
            this.label3.Text = "FIRST INFO";
            this.label3.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblfCode
            // 
            this.lblfCode.Location = new Point(10, 131);
            this.lblfCode.Name = "lblfCode";
            this.lblfCode.Size = new Size(115, 38);
            this.lblfCode.Text = "Fist Code";
            // 
            // lblfPcs
            // 
            this.lblfPcs.Location = new Point(10, 169);
            this.lblfPcs.Name = "lblfPcs";
            this.lblfPcs.Size = new Size(115, 20);
            this.lblfPcs.Text = "Fist Pcs";
            // 
            // lblfLocation
            // 
            this.lblfLocation.Location = new Point(10, 200);
            this.lblfLocation.Name = "lblfLocation";
            this.lblfLocation.Size = new Size(115, 45);
            this.lblfLocation.Text = "Fist Location";
            // 
            // lblLCode
            // 
            this.lblLCode.Location = new Point(131, 131);
            this.lblLCode.Name = "lblLCode";
            this.lblLCode.Size = new Size(106, 38);
            this.lblLCode.Text = "Last Code";
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = Color.Red;
            this.lblStatus.Location = new Point(10, 245);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(223, 20);
            this.lblStatus.Text = "Message";
            this.lblStatus.TextAlign = ContentAlignment.TopCenter;
            // 
            // txtpcs
            // 
            this.txtpcs.Location = new Point(191, 55);
            this.txtpcs.MaxLength = 4;
            this.txtpcs.Name = "txtpcs";
            this.txtpcs.Size = new Size(46, 21);
            this.txtpcs.TabIndex = 11;
            this.txtpcs.GotFocus += new EventHandler(this.txtpcs_GotFocus);
            this.txtpcs.KeyPress += new KeyPressEventHandler(this.txtpcs_KeyPress);
            // 
            // chkintegrant
            // 
            this.chkintegrant.Location = new Point(4, 3);
            this.chkintegrant.Name = "chkintegrant";
            this.chkintegrant.Size = new Size(57, 20);
            this.chkintegrant.TabIndex = 12;
            this.chkintegrant.Text = "INT";
            this.chkintegrant.CheckStateChanged += new EventHandler(this.chkintegrant_CheckStateChanged);
            // 
            // label4
            // 
            this.label4.Location = new Point(4, 55);
            this.label4.Name = "label4";
            this.label4.Size = new Size(57, 20);
            this.label4.Text = "Code:";
            // 
            // txtCode
            // 
            this.txtCode.Location = new Point(67, 55);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Size(118, 21);
            this.txtCode.TabIndex = 15;
            this.txtCode.GotFocus += new EventHandler(this.txtCode_GotFocus);
            this.txtCode.KeyPress += new KeyPressEventHandler(this.txtCode_KeyPress);
            // 
            // lblLPcs
            // 
            this.lblLPcs.Location = new Point(131, 169);
            this.lblLPcs.Name = "lblLPcs";
            this.lblLPcs.Size = new Size(106, 20);
            this.lblLPcs.Text = "Last pcs";
            // 
            // lblLLocation
            // 
            this.lblLLocation.Location = new Point(131, 199);
            this.lblLLocation.Name = "lblLLocation";
            this.lblLLocation.Size = new Size(100, 46);
            this.lblLLocation.Text = "Last Location";
            // 
            // label5
            // 
            this.label5.BackColor = Color.LightSkyBlue;
            this.label5.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(121, 105);
            this.label5.Name = "label5";
            this.label5.Size = new Size(116, 22);
            this.label5.Text = "LAST INFO";
            this.label5.TextAlign = ContentAlignment.TopCenter;
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Clear";
            this.menuItem4.Click += new EventHandler(this.menuItem4_Click);
            // 
            // frmTransfer
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new Size(240, 268);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblLLocation);
            this.Controls.Add(this.lblLPcs);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkintegrant);
            this.Controls.Add(this.txtpcs);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblLCode);
            this.Controls.Add(this.lblfLocation);
            this.Controls.Add(this.lblfPcs);
            this.Controls.Add(this.lblfCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "frmTransfer";
            this.Text = "Transfer pallet";
            this.Load += new EventHandler(this.frmTransfer_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Clearing on focus means each scan starts from an empty box instead of appending to the
        /// previous code.
        /// </summary>
        private void textBox1_GotFocus(object sender, EventArgs e)
        {
            this.textBox1.Text = "";
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A scanner sends Enter after each code, so the lookup runs once per scan.
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    // A scan that finds no pallet leaves no pallet id for the location step.
                    frmMain.cFig.luu_Pallet_ID = "";
                    // Uri.EscapeDataString keeps characters such as '&' or spaces in the scanned
                    // text from breaking the query string.
                    string js = frmMain.cFig.URL + "CheckDupInStock.php?palletid=" + Uri.EscapeDataString(textBox1.Text);
                    DataTable dtb = JsonStringToDataTblx(js);
                    // An empty or unexpected response makes Rows[0] or the "cC" column missing;
                    // the exception is caught below and shown as an invalid pallet.
                    int k = Convert.ToInt32(dtb.Rows[0]["cC"].ToString());
                    // A positive cC is taken as the pallet being found; zero or a negative count
                    // goes to the invalid branch.
                    if (k > 0)
                    {
                        this.lblfCode.Text = "PalletId: " + dtb.Rows[0]["PalletID"].ToString() ;
                        this.lblfPcs.Text = "Item Code: " + dtb.Rows[0]["Code"].ToString() ;
                        this.lblfLocation.Text = "Quantity: " + dtb.Rows[0]["PCS"].ToString();
                        this.lblLCode.Text = "Location: " + dtb.Rows[0]["Location"].ToString() ;
                        
                        // The location step later sends this value to TransferPallet.php, so it
                        // must be set here before a location is scanned.
                        frmMain.cFig.luu_Pallet_ID = dtb.Rows[0]["PalletID"].ToString();
                        // textBox2_GotFocus does not clear the box, so the old location text is
                        // removed here before focus moves.
                        this.textBox2.Text = "";
                        this.textBox2.Focus();
                    }
                    else
                    {
                        MessageBox.Show("PalletId Invalid!");
                        textBox1.Text = "";
                        textBox1.Focus();
                    }
                }
                catch
                {
                    // Network failures thrown by GetResponse inside JsonStringToDataTblx also land
                    // here and show the same message. The scanned text stays in the box, and
                    // luu_Pallet_ID stays empty from the reset above.
                    MessageBox.Show("PalletId Invalid!");
                }
            }
        }
        /// <summary>
        /// Turns a flat JSON array of objects into a DataTable whose columns are all strings. Commas,
        /// braces and brackets split only outside quotes, so a value may hold them; any pair that
        /// cannot be split is skipped silently.
        /// </summary>
        public DataTable JsonStringToDataTblx(string url)
        {
            // Any exception from the request or the read is not caught here and reaches the
            // caller's catch.
            WebRequest requestObjGet = WebRequest.Create(url);
            requestObjGet.Credentials = CredentialCache.DefaultCredentials;
            WebResponse responseObjGet = requestObjGet.GetResponse();
            System.IO.Stream stream = responseObjGet.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(stream);
            string strjson = sr.ReadToEnd();
            sr.Close();
            responseObjGet.Close();

            // For a reply of "[]", trimming leaves an empty string, which splits into one empty
            // part. Its key lookup fails with no colon, so the table gets no columns but one empty
            // row, and a later Rows[0]["cC"] throws instead of Rows[0].
            DataTable dtb = new DataTable();
            // The outer brackets are removed and objects are split on the exact text "},{", so
            // there must be no whitespace between objects and no nested arrays.
            string[] jsonParts1 = Regex.Split(strjson.Trim().Trim('[', ']'), "},{" + Config.OutsideQuotes);

            List<string> ltColumns = new List<string>();

            // The first pass collects the union of keys over all objects, so every column exists
            // before any row is filled. A key missing from one object leaves DBNull in that row.
            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Trim('{', '}'), "," + Config.OutsideQuotes);
                foreach (string sColumnName in jsonParts2)
                {
                    try
                    {
                        int idx = sColumnName.IndexOf(":");
                        // Cutting at idx - 1 drops the closing quote of the key, e.g. "Code":"A1"
                        // gives idx 6, Substring(0, 5) is "Code with its quote, and Replace leaves
                        // Code. This expects the key quoted and directly followed by the colon.
                        string ColumnsName = sColumnName.Substring(0, idx - 1).Replace("\"", "");
                        if (!ltColumns.Contains(ColumnsName)) // get all column names
                            ltColumns.Add(ColumnsName);
                    }
                    catch { }
                }
            }
            //col
            foreach (string AddColumnName in ltColumns)
            {
                dtb.Columns.Add(AddColumnName);
            }
            //row
            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Trim('{', '}'), "," + Config.OutsideQuotes);
                DataRow newrow = dtb.NewRow();
                foreach (string sColumnName1 in jsonParts2)
                {
                    try
                    {
                        int idx1 = sColumnName1.IndexOf(":");
                        string ColumnsName1 = sColumnName1.Substring(0, idx1 - 1).Replace("\"", "");
                        // Everything after the first colon is the value with all quotes stripped,
                        // so "A1" becomes A1, and a number such as 5 stays as the text 5.
                        string sValue = sColumnName1.Substring(idx1 + 1).Replace("\"", "");
                        newrow[ColumnsName1] = sValue;
                    }
                    catch { }
                }
                dtb.Rows.Add(newrow);
            }

            return dtb;
        }
        private void textBox2_GotFocus(object sender, EventArgs e)
        {
        }

        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    // In this mode a pallet id must already be stored from textBox1_KeyPress;
                    // otherwise luu_Pallet_ID is empty and is sent as such.
                    if (ChangeStatus == LoadTruckMode.MovePalletId)
                    {
                        if (this.textBox2.Text != "" && this.textBox2.Text != null)
                        {
                            DialogResult dl = MessageBox.Show("Do you want to Set new location: " + this.textBox2.Text, "Change Location", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                            if (dl == DialogResult.Yes)
                            {

                                // The scanned location text is resolved to its ID_Location, which
                                // is what TransferPallet.php receives rather than the scanned
                                // text.
                                string strURL = frmMain.cFig.URL + "Selecttbllocation.php?Location=" + Uri.EscapeDataString(this.textBox2.Text);
                                DataTable dt = frmMain.cFig.ParseJsonStringToData(strURL);
                                if (dt.Rows.Count > 0)
                                {
                                    string s = dt.Rows[0]["ID_Location"].ToString();
                                    frmMain.cFig.LuuID_Location = s;
                                    // The user name is the first entry of ListUser, so that list
                                    // must hold at least one entry; an empty list throws and
                                    // reaches the catch below.
                                    string url = frmMain.cFig.URL + "TransferPallet.php?Palletid="
                                        + Uri.EscapeDataString(frmMain.cFig.luu_Pallet_ID) + "&Location=" + Uri.EscapeDataString(s) + "&User=" + Uri.EscapeDataString(frmMain.cFig.ListUser[0]);
                                     MessageBox.Show(url);
                                     dt = frmMain.cFig.ParseJsonStringToData(url);
                                    // When cC is not positive, nothing is cleared and no message
                                    // is shown. Only lblLLocation is cleared after the block.
                                    if (Convert.ToInt32(dt.Rows[0]["cC"].ToString()) > 0)
                                    {
                                        this.lblLCode.Text = "";
                                        this.lblStatus.Text = "Change location success !" + this.textBox2.Text ;
                                        this.textBox1.Text = "";
                                        this.textBox2.Text = "";
                                        this.lblfCode.Text="";
                                        this.lblfPcs.Text = "";
                                        this.lblfLocation.Text="";
                                        this.lblLPcs.Text ="";
                                        // textBox1_GotFocus clears the pallet box again, so the
                                        // next scan starts empty.
                                        this.textBox1.Focus();
                                    }
                                }
                                else
                                    MessageBox.Show("Get Location ");
                                // This runs after both outcomes of the location lookup once the
                                // user has chosen Yes.
                                this.lblLLocation.Text = "";
                            }
                        }
                    }
                    else if (ChangeStatus == LoadTruckMode.MoveCode)
                    {

                        // Both fields empty means no first stock row is recorded yet, so this scan
                        // is treated as the first location.
                        if (frmMain.cFig.firstLocation == "" && frmMain.cFig.LastLocation =="")
                        {
                            // This stores the scanned location's id in LuuID_Location, which the
                            // next two requests use; an unknown location clears it.
                            JsonCheckId_Location(this.textBox2.Text);
                            // If JsonCheckId_Location found no location, LuuID_Location is empty
                            // here and is still sent as the Location parameter.
                            string strURL = frmMain.cFig.URL + "CheckDupInStock_Code.php?Code=" + Uri.EscapeDataString(this.txtCode.Text) 
                                + "&Location=" + Uri.EscapeDataString(frmMain.cFig.LuuID_Location);
                            DataTable dt = frmMain.cFig.ParseJsonStringToData(strURL);
                            if (Convert.ToInt32(dt.Rows[0]["cC"].ToString()) > 0)
                            {
                                strURL = frmMain.cFig.URL + "GetInfomationFirstinStock.php?Location=" + Uri.EscapeDataString(frmMain.cFig.LuuID_Location)
                                    + "&Code=" + Uri.EscapeDataString(this.txtCode.Text);
                                dt = frmMain.cFig.ParseJsonStringToData(strURL);
                                // Setting firstLocation to a non-empty id is what sends the next
                                // location scan into the second branch.
                                if (dt.Rows.Count > 0)
                                {
                                    frmMain.cFig.firstIdStock = Convert.ToInt32(dt.Rows[0]["ID_Stock"].ToString());
                                    frmMain.cFig.firstLocation = dt.Rows[0]["ID_Location"].ToString();
                                    // If this conversion throws, firstIdStock and firstLocation
                                    // are already set, so the next scan still goes to the second
                                    // branch.
                                    frmMain.cFig.firstPcs = Convert.ToInt32(dt.Rows[0]["PCS"].ToString());
                                    this.lblfCode.Text = "Code: " + dt.Rows[0]["Code"].ToString();
                                    this.lblfLocation.Text = "Loc:" + this.textBox2.Text ;
                                    this.lblfPcs.Text = "PCS: " + dt.Rows[0]["PCS"].ToString();
                                    this.textBox2.Text = "";
                                    this.textBox2.Focus();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Code and Location Invalid" );
                                this.txtCode.Text = "";
                                this.txtpcs.Text = "";
                                this.textBox2.Text = "";
                                this.txtCode.Focus();
                            }

                        }
                        else if (frmMain.cFig.firstLocation != "" && frmMain.cFig.LastLocation == "")
                        {
                            string strURL = frmMain.cFig.URL + "Selecttbllocation.php?Location=" + Uri.EscapeDataString(this.textBox2.Text);
                            DataTable dt = frmMain.cFig.ParseJsonStringToData(strURL);
                            if (dt.Rows.Count > 0)
                            {
                                string s = dt.Rows[0]["ID_Location"].ToString();
                                frmMain.cFig.LuuID_Location = s;
                                // The same GetInfomationFirstinStock endpoint is used for the
                                // target, with the item code that is still in txtCode.
                                strURL = frmMain.cFig.URL + "GetInfomationFirstinStock.php?Location=" + Uri.EscapeDataString(frmMain.cFig.LuuID_Location)
                                    + "&Code=" + Uri.EscapeDataString(this.txtCode.Text);
                                dt = frmMain.cFig.ParseJsonStringToData(strURL);
                                if (dt.Rows.Count > 0)
                                {
                                    this.lblLLocation.Text = "Loc:" + this.textBox2.Text;
                                    this.lblLPcs.Text = "PCS: " + dt.Rows[0]["PCS"].ToString();
                                    frmMain.cFig.LastIdStock = Convert.ToInt32(dt.Rows[0]["ID_Stock"].ToString());
                                    // If the user answers No below, LastLocation stays set, so
                                    // later scans match neither branch until the Clear menu resets
                                    // these fields.
                                    frmMain.cFig.LastLocation = dt.Rows[0]["ID_Location"].ToString();
                                    DialogResult dl = MessageBox.Show("Do you want to group Pcs in Code: " + this.txtCode.Text, "Finish Order", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                                    if (dl == DialogResult.Yes)
                                    {
                                        // FirstPcs is taken from the txtpcs text, not from the
                                        // stored firstPcs. For example, ids 12 and 34 with 5 typed
                                        // give
                                        // "FirstIdStock=12&LastIdStock=34&FirstLocation=…&FirstPcs=5&LastLocation=…".
                                        string ls = frmMain.cFig.URL + "UpdatePcs_transferCode.php?"
                                            + "FirstIdStock="+ frmMain.cFig.firstIdStock +"&LastIdStock="+ frmMain.cFig.LastIdStock
                                            +"&FirstLocation="+ Uri.EscapeDataString(frmMain.cFig.firstLocation) +"&FirstPcs="+ Uri.EscapeDataString(this.txtpcs.Text)
                                            +"&LastLocation="+Uri.EscapeDataString(frmMain.cFig.LastLocation) ;
                                        frmMain.cFig.JsonExcec(ls);
                                        // Resetting all six fields makes the next location scan
                                        // start a new first-location step.
                                        frmMain.cFig.firstIdStock = 0;
                                        frmMain.cFig.firstLocation ="";
                                        frmMain.cFig.firstPcs =0;
                                        frmMain.cFig.LastIdStock = 0;
                                        frmMain.cFig.LastLocation = "";
                                        frmMain.cFig.LastPcs = 0;
                                        this.txtCode.Text = "";
                                        this.txtpcs.Text ="";
                                        this.textBox2.Text = "";
                                        this.lblStatus.Text = "Group Pcs Success";
                                        this.txtCode.Focus();
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure in either mode, including a network error or a missing cC
                    // column, ends here. Values already written to frmMain.cFig before the failure
                    // keep them.
                    MessageBox.Show("Transfer not success");
                }
            }
        }
        /// <summary>
        /// Looks up a location by its scanned text and stores its ID_Location in shared config. It
        /// returns nothing, and clears the id and shows a message when the reply has no ID_Location.
        /// </summary>
        private void JsonCheckId_Location(string Loca)
        {
            // Unlike JsonStringToDataTblx, this removes every bracket and brace in the reply and
            // splits on every comma and every "},{", so a value that contains one of these
            // characters is cut or altered.
            WebRequest requestObjGet = WebRequest.Create(frmMain.cFig.URL + "Selecttbllocation.php?Location=" + Uri.EscapeDataString(Loca));
            requestObjGet.Credentials = CredentialCache.DefaultCredentials;
            WebResponse responseObjGet = requestObjGet.GetResponse();
            System.IO.Stream stream = responseObjGet.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(stream);
            string strjson = sr.ReadToEnd();
            sr.Close();
            responseObjGet.Close();

            DataTable dtb = new DataTable();
            string[] jsonParts1 = Regex.Split(strjson.Replace("[", "").Replace("]", ""), "},{");

            List<string> ltColumns = new List<string>();

            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Replace("{", "").Replace("}", ""), ",");
                foreach (string sColumnName in jsonParts2)
                {
                    try
                    {
                        int idx = sColumnName.IndexOf(":");
                        string ColumnsName = sColumnName.Substring(0, idx - 1).Replace("\"", "");
                        if (!ltColumns.Contains(ColumnsName)) // get all column names
                            ltColumns.Add(ColumnsName);
                    }
                    catch { }
                }
            }
            //col
            foreach (string AddColumnName in ltColumns)
            {
                dtb.Columns.Add(AddColumnName);
            }
            //row
            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Replace("{", "").Replace("}", ""), ",");
                DataRow newrow = dtb.NewRow();
                foreach (string sColumnName1 in jsonParts2)
                {
                    try
                    {
                        int idx1 = sColumnName1.IndexOf(":");
                        string ColumnsName1 = sColumnName1.Substring(0, idx1 - 1).Replace("\"", "");
                        string sValue = sColumnName1.Substring(idx1 + 1).Replace("\"", "");
                        newrow[ColumnsName1] = sValue;
                    }
                    catch { }
                }
                dtb.Rows.Add(newrow);
            }
            
                try
                {
                    // Only the first row is read; a reply with more than one location uses the
                    // first.
                    string s1 = dtb.Rows[0]["ID_Location"].ToString();
                    frmMain.cFig.LuuID_Location = s1;
                }
                catch
                {
                    frmMain.cFig.LuuID_Location = "";
                    MessageBox.Show("Location invalid");
                }
        }
        /// <summary>
        /// Parses the reply exactly as JsonStringToDataTblx does: it splits outside quotes into a
        /// table of string columns, where the union of keys gives the columns and one row is added
        /// per object.
        /// </summary>
        public DataTable JsonStringToChangelocation(string url)
        {
            WebRequest requestObjGet = WebRequest.Create(url);
            requestObjGet.Credentials = CredentialCache.DefaultCredentials;
            WebResponse responseObjGet = requestObjGet.GetResponse();
            System.IO.Stream stream = responseObjGet.GetResponseStream();
            System.IO.StreamReader sr = new System.IO.StreamReader(stream);
            string strjson = sr.ReadToEnd();
            sr.Close();
            responseObjGet.Close();

            DataTable dtb = new DataTable();
            string[] jsonParts1 = Regex.Split(strjson.Trim().Trim('[', ']'), "},{" + Config.OutsideQuotes);

            List<string> ltColumns = new List<string>();

            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Trim('{', '}'), "," + Config.OutsideQuotes);
                foreach (string sColumnName in jsonParts2)
                {
                    try
                    {
                        int idx = sColumnName.IndexOf(":");
                        string ColumnsName = sColumnName.Substring(0, idx - 1).Replace("\"", "");
                        if (!ltColumns.Contains(ColumnsName)) // get all column names
                            ltColumns.Add(ColumnsName);
                    }
                    catch { }
                }
            }
            //col
            foreach (string AddColumnName in ltColumns)
            {
                dtb.Columns.Add(AddColumnName);
            }
            //row
            foreach (string sColumn in jsonParts1)
            {
                string[] jsonParts2 = Regex.Split(sColumn.Trim('{', '}'), "," + Config.OutsideQuotes);
                DataRow newrow = dtb.NewRow();
                foreach (string sColumnName1 in jsonParts2)
                {
                    try
                    {
                        int idx1 = sColumnName1.IndexOf(":");
                        string ColumnsName1 = sColumnName1.Substring(0, idx1 - 1).Replace("\"", "");
                        string sValue = sColumnName1.Substring(idx1 + 1).Replace("\"", "");
                        newrow[ColumnsName1] = sValue;
                    }
                    catch { }
                }
                dtb.Rows.Add(newrow);
            }

            return dtb;
        }

        private void frmTransfer_Load(object sender, EventArgs e)
        {
            // Each load starts in pallet mode with the code and piece boxes disabled, whatever
            // changeStatus was set to before.
            ChangeStatus = LoadTruckMode.MovePalletId;
            chkintegrant.Checked = false;
            this.txtCode.Enabled = false;
            this.txtpcs.Enabled = false;
        }

        private void chkintegrant_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkintegrant.Checked)
            {
                // Only textBox1 is disabled; textBox2 stays enabled because both modes end with a
                // location scan.
                ChangeStatus = LoadTruckMode.MoveCode;
                this.txtCode.Enabled = true;
                this.txtpcs.Enabled = true;
                // Clearing the piece count means a count from an earlier grouping is not reused by
                // UpdatePcs_transferCode.php.
                this.txtpcs.Text = "";
                this.textBox1.Enabled = false;
                this.txtCode.Focus();
            }
            else
            {
                ChangeStatus = LoadTruckMode.MovePalletId;
                this.textBox1.Enabled = true;
                this.txtCode.Enabled = false;
                this.txtpcs.Enabled = false;
                this.textBox1.Focus();
            }
        }

        private void txtCode_GotFocus(object sender, EventArgs e)
        {
            this.txtCode.Text = "";
        }

        private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    // Only the text before the first space is kept, e.g. "A123 45" becomes "A123".
                    // Focus then moves to the piece box.
                    string[] d = this.txtCode.Text.Split(' ');
                    if (d.Length > 0)
                    {
                        this.txtCode.Text = d[0];
                        this.txtpcs.Focus();
                    }
                }
                catch { }
            }
        }

        private void txtpcs_GotFocus(object sender, EventArgs e)
        {
            this.txtpcs.Text = "";
        }

        private void txtpcs_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // The piece count is not checked here; any text up to MaxLength 4 is sent as
                // FirstPcs.
                textBox2.Focus();
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The user list and last user are cleared before the form closes, and the login dialog is
        /// then shown modally in ChangeUserOut mode.
        /// </summary>
        private void menuItem3_Click(object sender, EventArgs e)
        {
            frmMain.cFig.ListUser = new List<string>();
            frmMain.cFig.lastUser = "";
            this.Close();
            frmLogin frmlg = new frmLogin();
            frmlg.changeUser = LoadTruckMode.ChangeUserOut;
            frmlg.ShowDialog();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            // Resetting the first and last fields makes the next location scan in code mode a
            // first-location step again. The info labels are left as they are.
            frmMain.cFig.firstIdStock = 0;
            frmMain.cFig.firstLocation = "";
            frmMain.cFig.firstPcs = 0;

            frmMain.cFig.LastIdStock = 0;
            frmMain.cFig.LastLocation = "";
            frmMain.cFig.LastPcs = 0;

            this.txtCode.Text = "";
            this.txtpcs.Text = "";
            this.textBox2.Text = "";
        }
    }
}
