/*
 * Runs a two-scan pallet check-in: a scanned pallet barcode is looked up on the server, then a
 * scanned location is checked, the pallet is tested for an existing stock row, and it is inserted
 * into stock. Each step sends an HTTP GET to a PHP endpoint under frmMain.cFig.URL and turns the
 * JSON-like reply into a DataTable, mostly with a hand-written splitter. The steps pass data
 * through frmMain.cFig: the barcode step stores code and pieces, and the location step stores the
 * location ID and reads a duplicate count. The timestamp set on load tags every insert and selects
 * the list the grid shows, so the barcode scan has to come before the location scan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace OBRIDOR
{
    /// <summary>
    /// Members carry explicit numbers that are not in declaration order (ChangeUserNomal is 7 but
    /// sits before 4), so code that stores or compares the numbers depends on these assignments
    /// rather than on position; ChangeUserIn is the only member this form refers to.
    /// </summary>
    public enum LoadTruckMode
    {
        MovePalletId = 0,
        MoveCode = 1,
        Mobile = 2,
        ChangeUsertransfer = 3,
        ChangeUserNomal=7,
        ChangeUserIn = 4,
        ChangeUserOut = 5,
        ChangeUserUnpack = 6,
    }
    public class frmCheckin : System.Windows.Forms.Form
    {
        #region Property
        /// <summary>
        /// Write-only: it has a setter and no getter, and it stores the value in the private
        /// ChangeUser field.
        /// </summary>
        public LoadTruckMode changeUser
        {

            set
            {
                ChangeUser = value;
            }
        }
        #endregion
        #region frm_fields
        private System.ComponentModel.IContainer components = null;
        
        #endregion


        #region Fields

        /// <summary>
        /// Starts as ChangeUserIn until a caller sets changeUser.
        /// </summary>
        private LoadTruckMode ChangeUser = LoadTruckMode.ChangeUserIn;

        #endregion
        #region Construct
        public frmCheckin()
        {
            InitializeComponent();
        }

        #endregion


        #region SupportMethod
        /// <summary>
        /// Empty; InitializeComponent wires txtlocation's KeyPress event to txtlocation_KeyPress_1,
        /// not to this method.
        /// </summary>
        private void txtlocation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {


        }

        /// <summary>
        /// Empty; txtBarcode's KeyPress event is wired to txtBarcode_KeyPress_1 instead.
        /// </summary>
        private void txtBarcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {

        }
       
        #endregion
        
        #region frm_generate
        private System.Windows.Forms.Label lblPc;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.MenuItem menuItem2;
        internal System.Windows.Forms.DataGridTableStyle DataGridTableStyle0;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.Label lblbarcode;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label lblManv;
        internal System.Windows.Forms.TextBox txtlocation;
        internal System.Windows.Forms.TextBox txtBarcode;
        internal System.Windows.Forms.Label lblTotalPallet;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        internal System.Windows.Forms.Label Label2;
        /// <summary>
        /// Shows the stock rows inserted under this form's timestamp; it is refilled after each
        /// successful check-in and by the Reload menu item.
        /// </summary>
        public System.Windows.Forms.DataGrid dtgr1;
        private System.Windows.Forms.MenuItem menuItem5;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls and the menu: Menu holds Reload and Logout, and Close is a top-level
        /// item. The barcode box (TabIndex 63) sits above the location box (64), and the grid is
        /// anchored on all sides so it grows with the form.
        /// </summary>
        private void InitializeComponent()
        {
            lblPc = new System.Windows.Forms.Label();
            lblCode = new System.Windows.Forms.Label();
            menuItem2 = new System.Windows.Forms.MenuItem();
            DataGridTableStyle0 = new System.Windows.Forms.DataGridTableStyle();
            menuItem4 = new System.Windows.Forms.MenuItem();
            lblbarcode = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lblManv = new System.Windows.Forms.Label();
            txtlocation = new System.Windows.Forms.TextBox();
            txtBarcode = new System.Windows.Forms.TextBox();
            lblTotalPallet = new System.Windows.Forms.Label();
            mainMenu1 = new System.Windows.Forms.MainMenu();
            menuItem1 = new System.Windows.Forms.MenuItem();
            menuItem5 = new System.Windows.Forms.MenuItem();
            Label2 = new System.Windows.Forms.Label();
            dtgr1 = new System.Windows.Forms.DataGrid();
            SuspendLayout();
            // 
            // lblPc
            // 
            lblPc.Location = new System.Drawing.Point(5, 105);
            lblPc.Name = "lblPc"; 
            lblPc.Size = new System.Drawing.Size(100, 20);
            lblPc.Text = "Pcs";
            // 
            // lblCode
            // 
            lblCode.Location = new System.Drawing.Point(5, 81);
            lblCode.Name = "lblCode";
            lblCode.Size = new System.Drawing.Size(143, 20);
            lblCode.Text = "Code";
            // 
            // menuItem2
            // 
            menuItem2.Text = "Close";
            menuItem2.Click += new System.EventHandler(menuItem2_Click);
            // 
            // DataGridTableStyle0
            // 
            DataGridTableStyle0.MappingName = "Hawb";
            // 
            // menuItem4
            // 
            menuItem4.Text = "Reload";
            menuItem4.Click += new System.EventHandler(menuItem4_Click);
            // 
            // lblbarcode
            // 
            lblbarcode.Location = new System.Drawing.Point(5, 57);
            lblbarcode.Name = "lblbarcode";
            lblbarcode.Size = new System.Drawing.Size(143, 20);
            lblbarcode.Text = "Barcode info";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(3, 33);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(58, 17);
            label1.Text = "Location:";
            // 
            // lblManv
            // 
            lblManv.Font = new System.Drawing.Font("Tahoma", 12.0F, System.Drawing.FontStyle.Regular);
            lblManv.ForeColor = System.Drawing.Color.Red;
            lblManv.Location = new System.Drawing.Point(154, 77);
            lblManv.Name = "lblManv";
            lblManv.Size = new System.Drawing.Size(83, 24);
            lblManv.Text = "0";
            lblManv.TextAlign = System.Drawing.ContentAlignment.TopCenter; 
            // 
            // txtlocation
            // 
            txtlocation.Location = new System.Drawing.Point(67, 29);
            txtlocation.MaxLength = 50; 
            txtlocation.Name = "txtlocation";
            txtlocation.Size = new System.Drawing.Size(170, 21);
            txtlocation.TabIndex = 64;
            txtlocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtlocation_KeyPress_1);
            // 
            // txtBarcode
            // 
            txtBarcode.ForeColor = System.Drawing.Color.Black; 
            txtBarcode.Location = new System.Drawing.Point(67, 5);
            txtBarcode.Name = "txtBarcode";
            txtBarcode.Size = new System.Drawing.Size(170, 21);
            txtBarcode.TabIndex = 63;
            txtBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBarcode_KeyPress_1);
            // 
            // lblTotalPallet
            // 
            lblTotalPallet.Font = new System.Drawing.Font("Tahoma", 12.0F, System.Drawing.FontStyle.Regular); 
            lblTotalPallet.ForeColor = System.Drawing.Color.Red;
            lblTotalPallet.Location = new System.Drawing.Point(154, 57);
            lblTotalPallet.Name = "lblTotalPallet";
            lblTotalPallet.Size = new System.Drawing.Size(86, 23);
            lblTotalPallet.Text = "0";
            lblTotalPallet.TextAlign = System.Drawing.ContentAlignment.TopCenter; 
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuItem1); 
            mainMenu1.MenuItems.Add(menuItem2); 
            // 
            // menuItem1
            // 
            menuItem1.MenuItems.Add(menuItem4); 
            menuItem1.MenuItems.Add(menuItem5); 
            menuItem1.Text = "Menu";
            menuItem5.Text = "Logout";
            menuItem5.Click += new System.EventHandler(menuItem5_Click);
            // 
            // Label2
            // 
            Label2.Location = new System.Drawing.Point(5, 9); 
            Label2.Name = "Label2"; 
            Label2.Size = new System.Drawing.Size(52, 17); 
            Label2.Text = "PalletId:";
            // 
            // dtgr1
            // 
            dtgr1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            dtgr1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224))); 
            dtgr1.Location = new System.Drawing.Point(1, 128);
            dtgr1.Name = "dtgr1";
            dtgr1.Size = new System.Drawing.Size(238, 136);
            dtgr1.TabIndex = 62;
            dtgr1.TableStyles.Add(DataGridTableStyle0); 
            // 
            // frmCheckin
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F); 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(240, 268); 
            Controls.Add(lblPc);
            Controls.Add(lblCode);
            Controls.Add(lblbarcode);
            Controls.Add(label1);
            Controls.Add(lblManv);
            Controls.Add(txtlocation);
            Controls.Add(txtBarcode);
            Controls.Add(lblTotalPallet);
            Controls.Add(Label2);
            Controls.Add(dtgr1);
            Menu = mainMenu1; 
            Name = "frmCheckin";
            Text = "Set Location";
            Load += new System.EventHandler(frmCheckin_Load);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The timestamp taken here, for example 20240131154502 in yyyyMMddHHmmss form, becomes the
        /// impid for every insert and for the grid query, so each opening of the form starts a new
        /// list.
        /// </summary>
        private void frmCheckin_Load(object sender, EventArgs e)
        {
            DateTime myDateTime = DateTime.Now;
            frmMain.cFig.luu_getDate = myDateTime.ToString("yyyyMMddHHmmss");
            // With no logged-in user, lblManv keeps its designer text "0".
            if (frmMain.cFig.ListUser.Count > 0)
            {
                    lblManv.Text = frmMain.cFig.ListUser[0];
            }
            txtBarcode.Text = "";
            txtBarcode.Focus();
        }

        /// <summary>
        /// Only the Enter key, as sent by a scanner at the end of a code, triggers the lookup;
        /// other keys are typed normally.
        /// </summary>
        private void txtBarcode_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    // The scan is escaped before it goes into the query string. A network or
                    // parse failure clears the scan and shows the same message as an unknown
                    // pallet, so the location step has no pallet to stock.
                    string url = frmMain.cFig.URL  + "SelectIntblPallet.php?Palletid=" + Uri.EscapeDataString(txtBarcode.Text);
                    // The returned table is dropped; what matters are the labels and the cFig
                    // fields the call sets.
                    JsonStringToDataTblx(url);
                    txtlocation.Text = "";
                    txtlocation.Focus();
                }
                catch
                {
                    txtBarcode.Text = "";
                    txtBarcode.Focus();
                    MessageBox.Show("PalletId invalid");
                }

            }
        }
        /// <summary>
        /// Fetches the pallet record and fills the labels and cFig fields from it. Columns are the
        /// union of all keys, in order of first appearance. Each key is cut one character before
        /// its colon, which drops the key's closing quote, and then the remaining quotes are
        /// removed. For example "Code":"A1" gives pos 6, so Substring(0,5) is "Code with a leading
        /// quote, which becomes Code, and the value becomes A1. A piece with no colon gives pos -1,
        /// Substring throws, and the piece is skipped.
        /// </summary>
        public DataTable JsonStringToDataTblx(string url)
        {
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            WebResponse response = request.GetResponse();
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            response.Close();
            DataTable tbl = new DataTable();
            // The parser splits on "},{" and on commas outside quotes after stripping the outer
            // '[' and ']', so a value keeps its brackets, braces and commas.
            string[] jsonStringArr = Regex.Split(responseFromServer.Trim().Trim('[', ']'), "},{" + Config.OutsideQuotes);
            List<string> jsonStringList = new List<string>();
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Trim('{', '}'), "," + Config.OutsideQuotes);
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        if (!jsonStringList.Contains(result))
                        {
                            jsonStringList.Add(result);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            foreach (string item in jsonStringList)
            {
                // DataColumnCollection.Add throws on a duplicate name, so the Contains check above
                // keeps each key to one column.
                tbl.Columns.Add(item);
            }
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Trim('{', '}'), "," + Config.OutsideQuotes);
                DataRow row = tbl.NewRow();
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        string result1 = elementItem.Substring(pos + 1).Replace("\"", "");
                        row[result] = result1;

                    }
                    catch { }
                }
                // A row is added for every piece, even an empty one, so a reply of [] still yields
                // one row with no columns.
                tbl.Rows.Add(row);
            }
            int rs = tbl.Rows.Count - 1;
            // Every row overwrites the labels and cFig fields, so the last row wins. A missing
            // PalletID column throws here and goes to the catch; this happens with the empty row
            // from a reply of [].
            for (int i = 0; i <= rs; i++)
            {
                try
                {

                    string PalletID = tbl.Rows[i]["PalletID"].ToString();
                    string Code = tbl.Rows[i]["Code"].ToString();
                    string PCS = tbl.Rows[i]["PCS"].ToString();
                    lblbarcode.Text = PalletID;
                    lblCode.Text = "Item Code: " + Code;
                    lblPc.Text = "pcs: " + PCS;
                    // luu_Pallet_ID, Luu_Code and Luu_Pcs are stored only for a non-empty
                    // PalletID; otherwise the scan is cleared.
                    if (PalletID != null && PalletID != "")
                    {
                        frmMain.cFig.luu_Pallet_ID = PalletID;
                        frmMain.cFig.Luu_Code = Code;
                        frmMain.cFig.Luu_Pcs = PCS;
                    }
                    else
                    {
                        txtBarcode.Text = "";
                        txtBarcode.Focus();
                        MessageBox.Show("PalletId invalid");
                    }
                }
                catch
                {
                    MessageBox.Show("PalletId invalid");
                }
            }
            return tbl;
        }

        /// <summary>
        /// Runs the check-in in a fixed order: location lookup, duplicate check, insert, grid
        /// reload, then clearing the inputs. Any exception in these steps, such as a network error,
        /// a missing column or an empty ListUser, ends in the outer catch, which shows "Location
        /// invalid" and keeps both scans.
        /// </summary>
        private void txtlocation_KeyPress_1(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    string url = frmMain.cFig.URL + "Selecttbllocation.php?Location=" + Uri.EscapeDataString(txtlocation.Text);
                    DataTable dt = frmMain.cFig.ParseJsonStringToData(url);
                    if (dt.Rows.Count > 0)
                    {
                        // Only the first matching location row is used.
                        string LuuID_Location = dt.Rows[0]["ID_Location"].ToString();
                        frmMain.cFig.LuuID_Location = LuuID_Location;
                        // kiem tra ton tai PalletId in Stock
                        JsonStringToDataCheckpallet();
                        // CountPalletid was set by the call just above. Any nonzero value,
                        // including the -1 it sets when parsing fails, goes to the "already
                        // exists" branch.
                        if (frmMain.cFig.CountPalletid == 0)
                        {
                            // Every value is escaped, so a value with '&' or a space keeps the
                            // request as it is.
                            string url1 = frmMain.cFig.URL + "InssertImportStock.php?Barcode=" + Uri.EscapeDataString(txtBarcode.Text) + "&Location=" + Uri.EscapeDataString(frmMain.cFig.LuuID_Location)
                                + "&Code=" + Uri.EscapeDataString(frmMain.cFig.Luu_Code ?? "") + "&impid=" + Uri.EscapeDataString(frmMain.cFig.luu_getDate) + "&Pcs="
                                + Uri.EscapeDataString(frmMain.cFig.Luu_Pcs ?? "") + "&User=" + Uri.EscapeDataString(frmMain.cFig.ListUser[0]);

                            // The insert answers with the rows it added; none means the pallet was
                            // not stocked, and the scans stay for another try.
                            if (Convert.ToInt32(frmMain.cFig.ParseJsonStringToData(url1).Rows[0]["cC"].ToString()) == 0)
                            {
                                MessageBox.Show("Check in not success");
                                return;
                            }
                            // The grid is refilled from the server rather than by adding one row
                            // locally, so it shows exactly what is stored under this form's impid.
                            dt = JsonStringToDataShowDtgr();
                            // The total is the row count of this session's stock list.
                            lblTotalPallet.Text = dt.Rows.Count.ToString();
                            dtgr1.DataSource = dt;
                            frmMain.cFig.SizeColumnsToContent(dtgr1, 3);
                            // The stored code, pieces and location are cleared for the next
                            // pallet; luu_getDate is kept so the list keeps growing.
                            frmMain.cFig.Luu_Code = "";
                            frmMain.cFig.LuuID_Location = "";
                            frmMain.cFig.Luu_Pcs = "";
                            txtBarcode.Text = "";
                            txtlocation.Text = "";
                            txtBarcode.Focus();

                        }
                        else
                        {
                            MessageBox.Show("PalletId already exists");
                            txtBarcode.Text = "";
                            txtlocation.Text = "";
                            txtBarcode.Focus();
                        }
                    }
                    else
                    {
                        // LuuID_Location is reset so a value from an earlier location does not
                        // carry over.
                        MessageBox.Show("Location invalid");
                        frmMain.cFig.LuuID_Location = "";
                    }
                }
                catch
                {
                    MessageBox.Show("Location invalid");
                }
            }
        }

        /// <summary>
        /// Asks the server how many stock rows already hold the scanned barcode and stores the
        /// number in cFig.CountPalletid. Unlike the other parsers, it removes every bracket and
        /// brace and splits on every comma, so a reply value holding any of these is cut into
        /// pieces.
        /// </summary>
        public DataTable JsonStringToDataCheckpallet()
        {
            string url = frmMain.cFig.URL + "CheckDupInStock.php?palletid=" + Uri.EscapeDataString(txtBarcode.Text);
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            WebResponse response = request.GetResponse();
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            response.Close();
            DataTable tbl = new DataTable();
            string[] jsonStringArr = Regex.Split(responseFromServer.Replace("[", "").Replace("]", ""), "},{");
            List<string> jsonStringList = new List<string>();
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Replace("{", "").Replace("}", ""), ",");
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        if (!jsonStringList.Contains(result))
                        {
                            jsonStringList.Add(result);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            foreach (string item in jsonStringList)
            {
                tbl.Columns.Add(item);
            }
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Replace("{", "").Replace("}", ""), ",");
                DataRow row = tbl.NewRow();
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        string result1 = elementItem.Substring(pos + 1).Replace("\"", "");
                        row[result] = result1;
                    }
                    catch { }
                }
                tbl.Rows.Add(row);
            }
            // With several rows, the last parsed cC is the one kept.
            int rs = tbl.Rows.Count;
            for (int i = 0; i < rs; i++)
            {
                try
                {

                    // The duplicate check expects one row with a cC count, and a missing or
                    // non-numeric value shows an error and sets CountPalletid to -1, so a stale
                    // count is not taken for this pallet.
                    string CC = tbl.Rows[i]["cC"].ToString();
                    frmMain.cFig.CountPalletid = Convert.ToInt32(CC);

                }
                catch
                {
                    frmMain.cFig.CountPalletid = -1;
                    MessageBox.Show("PalletID invalid");
                }
            }
            return tbl;
        }
        /// <summary>
        /// Loads the stock rows inserted under luu_getDate. It uses the same quote-aware splitting
        /// as JsonStringToDataTblx; the caller uses its row count as the pallet total and binds it
        /// to the grid.
        /// </summary>
        public DataTable JsonStringToDataShowDtgr()
        {
             string url = frmMain.cFig.URL + "SelecttblStock.php?impid=" + frmMain.cFig.luu_getDate;
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            WebResponse response = request.GetResponse();
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            response.Close();
            DataTable tbl = new DataTable();
            string[] jsonStringArr = Regex.Split(responseFromServer.Trim().Trim('[', ']'), "},{" + Config.OutsideQuotes);
            List<string> jsonStringList = new List<string>();
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Trim('{', '}'), "," + Config.OutsideQuotes);
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        if (!jsonStringList.Contains(result))
                        {
                            jsonStringList.Add(result);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            foreach (string item in jsonStringList)
            {
                tbl.Columns.Add(item);
            }
            foreach (string item in jsonStringArr)
            {
                string[] jsonStringElemnt = Regex.Split(item.Trim('{', '}'), "," + Config.OutsideQuotes);
                DataRow row = tbl.NewRow();
                foreach (string elementItem in jsonStringElemnt)
                {
                    try
                    {
                        int pos = elementItem.IndexOf(":");
                        string result = elementItem.Substring(0, pos - 1).Replace("\"", "");
                        string result1 = elementItem.Substring(pos + 1).Replace("\"", "");
                        row[result] = result1;

                    }
                    catch { }
                }
                // An empty list gives no row, so the total counts receipts only.
                if (item != "") tbl.Rows.Add(row);
            }
            return tbl;
        }
        /// <summary>
        /// Sends the GET request and reads the body to the end, closing the reader and response; it
        /// keeps nothing from the body and returns nothing.
        /// </summary>
        public void JsonStringToDataTblStock(string url)
        {
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;
            WebResponse response = request.GetResponse();
            Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseFromServer = reader.ReadToEnd();
            reader.Close();
            response.Close();


        }
        /// <summary>
        /// Clears the user list and last user, then opens the login form as a modal dialog in
        /// ChangeUserIn mode. ShowDialog blocks inside this handler until the login form closes.
        /// </summary>
        private void menuItem5_Click(object sender, System.EventArgs e)
        {
            frmMain.cFig.ListUser = new List<string>();
            frmMain.cFig.lastUser = "";
            this.Close();
            frmLogin cFrmLogin = new frmLogin();
            cFrmLogin.changeUser = LoadTruckMode.ChangeUserIn;
            cFrmLogin.ShowDialog();
        }
        /// <summary>
        /// Rereads the current list; any failure is swallowed, so the grid and total keep their
        /// last values.
        /// </summary>
        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataTable dt = JsonStringToDataShowDtgr();
                lblTotalPallet.Text = dt.Rows.Count.ToString();
                dtgr1.DataSource = dt;
                frmMain.cFig.SizeColumnsToContent(dtgr1, 3);
            }
            catch { }
        }
        /// <summary>
        /// Closes the form, just as the Close item does.
        /// </summary>
        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// The handler for the top-level Close menu item.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
