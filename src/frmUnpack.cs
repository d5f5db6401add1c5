/*
 * Drives a handheld unpack screen that moves a scanned pallet's stock to new locations item by
 * item, through HTTP calls to PHP endpoints under frmMain.cFig.URL. The pallet id entered on the
 * first tab is checked and its planned quantity saved. The second tab then loops through item
 * code, quantity and location, booking each part against that plan. The steps pass state through
 * frmMain.cFig fields (pallet id, plan, running sum, location id, pallet count), so they must run
 * in that order. Finish unlocks only when the booked sum equals the plan, and a successful Finish
 * returns the form to the first tab.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;  
using System.IO;
using System.Data;  
using System.Windows.Forms;
using System.Drawing;

namespace OBRIDOR
{
    public class frmUnpack : Form
    {
        /// <summary>
        /// Controls created in InitializeComponent: menuItem2 is the top-level Finish item, and
        /// menuItem3 and menuItem4 are Close and Logout under menuItem1.
        /// </summary>
        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        /// <summary>
        /// tabPage1 holds the pallet id entry and its information labels; tabPage2 holds the item
        /// code, quantity and location entries.
        /// </summary>
        private TabControl TabControl;
        private TabPage tabPage1;
        private TextBox txtpalletId;
        private Label label1;
        private TabPage tabPage2;
        private TextBox txtLocation;
        private TextBox txtQuanty;
        private TextBox txtCode;
        private Label label4;
        private Label label3;
        private Label label2;
        private MenuItem menuItem3;
        private MenuItem menuItem4;
        private Label lblDatetime;
        private Label lblQuanty;
        private Label lblCode;
        private Label lblPallet;
        private Label lblItemCode;
        /// <summary>
        /// Shows booked against planned pieces as "booked|planned", for example "60|100", refreshed
        /// from the server sum after each booking.
        /// </summary>
        private Label lblcQuanty;
        private Label lblQty;
        private Label lblLocation;
        private Label lblStatus;
        private Label label5;
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
      
        /// <summary>
        /// Starts as ChangeUserUnpack and can only be replaced through the write-only changeUser
        /// property.
        /// </summary>
        private LoadTruckMode  ChangeUser = LoadTruckMode.ChangeUserUnpack;

        public  LoadTruckMode changeUser{set { ChangeUser = value; }}

        /// <summary>
        /// The controls exist only after InitializeComponent has run, so nothing may touch them
        /// before this call.
        /// </summary>
        public frmUnpack()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Finish starts disabled and the running sum starts at zero, so a pallet must be scanned
        /// and fully booked before Finish can be used.
        /// </summary>
        private void frmUnpack_Load(object sender, EventArgs e)
        {
             
            menuItem2.Enabled = false;
            txtpalletId.Text = "";
            txtpalletId.Focus();
            frmMain.cFig.SumPalletTotal  =0;
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Logout empties the shared user list and last user, closes this form, then shows the
        /// login dialog in ChangeUserUnpack mode; ShowDialog blocks until that dialog closes.
        /// </summary>
        private void menuItem4_Click(object sender, EventArgs e)
        {
            frmMain.cFig.ListUser = new List<string>();
            frmMain.cFig.lastUser = "";
            this.Close();
            frmLogin F = new frmLogin();
            F.changeUser = LoadTruckMode.ChangeUserUnpack;
            F.ShowDialog();
        }

        private void tabPage1_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Enter submits the pallet id. Only when the pallet check returns cC &gt; 0 are
        /// the planned quantity (PCS_Tong) and pallet id stored for the booking and Finish steps.
        /// </summary>
        private void txtpalletId_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            // Only Enter runs the check; other keys are typed into the box as usual.
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    // Asks the server whether this pallet may be unpacked; the answer is the cC
                    // value in the first returned row.
                    string url = frmMain.cFig.URL + "SelectIntblPalletExistStatus.php?Palletid=" + Uri.EscapeDataString(txtpalletId.Text);
                    DataTable dtb = frmMain.cFig.ParseJsonStringToData(url);
                    // An empty result shows nothing and leaves the form as it is.
                    if (dtb.Rows.Count > 0 && dtb != null)
                    {
                        // cC arrives as text; a non-numeric or missing value throws and lands in
                        // the catch below, which shows the same message as a refused pallet.
                        int ii = Convert.ToInt32(dtb.Rows[0]["cC"].ToString());
                        if(ii > 0)
                        {
                            lblPallet.Text = "PalletId: " + dtb.Rows[0]["PalletID"].ToString();
                            lblCode.Text = "Item Code: " + dtb.Rows[0]["Code"].ToString();
                            lblQuanty.Text = "Quantity: " + dtb.Rows[0]["PCS"].ToString();
                            lblDatetime.Text = "Datetime: " + dtb.Rows[0]["DatetimeCreate"].ToString();
                            frmMain.cFig.PCS_Tong = dtb.Rows[0]["PCS"].ToString();
                            frmMain.cFig.luu_Pallet_ID = dtb.Rows[0]["PalletID"].ToString();
                            // The location move is requested as soon as the pallet passes the
                            // check, before any item is booked, and its own cC says whether the
                            // move worked.
                            string url1 = frmMain.cFig.URL + "UpdateLocation.php?Pallet="+Uri.EscapeDataString(txtpalletId.Text);
                            dtb = frmMain.cFig.ParseJsonStringToData(url1);
                            if(Convert.ToInt32(dtb.Rows[0]["cC"].ToString()) > 0)
                            {
                                lblStatus.Text = "Move Location Success";
                                // Locking the box keeps the pallet id fixed, because the later
                                // steps read txtpalletId again for their queries.
                                txtpalletId.Enabled = false;
                                txtCode.Text = "";
                                // Switches to the second tab so item entry starts with the code
                                // box.
                                TabControl.SelectedIndex = TabControl.TabPages.IndexOf(tabPage2);
                                txtCode.Focus();
                            }
                            else
                            {
                                MessageBox.Show("Move Location not Success");
                            }
                            dtb.Dispose();
                        }
                        else
                        {
                            MessageBox.Show("PalletId Unpack Error!");
                            txtpalletId.Text = "";
                            txtpalletId.Focus();
                        }
                    }
                }
                catch
                {
                    MessageBox.Show("PalletId Unpack Error!");
                }
            }
        }
        /// <summary>
        /// Clicking the second tab page restarts entry: the running sum goes back to zero and all
        /// three boxes are emptied.
        /// </summary>
        private void tabPage2_Click(object sender, EventArgs e)
        {
            frmMain.cFig.SumPalletTotal = 0;
            txtCode.Text = "";
            txtQuanty.Text = "";
            txtLocation.Text = "";
            txtCode.Focus();
        }

        /// <summary>
        /// Finish sends two requests in order: FinishPallet must return cC &gt; 0 before
        /// FinishPallet_DeleteStock is sent, and the form resets only when that second call returns
        /// cC == 0. Any other cC from the second call leaves the form unchanged, with no message.
        /// </summary>
        private void menuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                string url = frmMain.cFig.URL + "FinishPallet.php?Pallet="+ frmMain.cFig.luu_Pallet_ID + "&impid="+ frmMain.cFig.luu_getDate;
                DataTable dtb = frmMain.cFig.JsonUpdateAndSelectinPallet(url);
                if (Convert.ToInt32(dtb.Rows[0]["cC"].ToString()) > 0)
                {
                    string url1 = frmMain.cFig.URL + "FinishPallet_DeleteStock.php?Pallet=" +frmMain.cFig.luu_Pallet_ID+"&impid="+ frmMain.cFig.luu_getDate;
                    dtb = frmMain.cFig.JsonUpdateAndSelectinPallet(url1);
                    if(Convert.ToInt32(dtb.Rows[0]["cC"].ToString()) == 0)
                    {
                        // The reset clears the shown pallet, re-enables the four inputs locked
                        // during booking, empties the plan and disables Finish again, so the next
                        // pallet starts over on the first tab.
                        lblPallet.Text = "PalletId: .....";
                        lblCode.Text = "Item Code: .....";
                        lblQuanty.Text = "Quantity: .....";
                        lblDatetime.Text = "Datetime: .....";
                        lblStatus.Text = "Finish palletID Success!";
                        lblcQuanty.Text = "00|00";
                        txtCode.Text = "";
                        txtpalletId.Enabled = true;
                        txtCode.Enabled = true;
                        txtQuanty.Enabled = true;
                        txtLocation.Enabled = true;
                        frmMain.cFig.SumPalletTotal = 0;
                        frmMain.cFig.PCS_Tong = "";
                        menuItem2.Enabled = false;
                        TabControl.SelectedIndex = TabControl.TabPages.IndexOf(tabPage1);
                        txtpalletId.Text = "";
                        txtpalletId.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Finish Not success!");
                }
            }
            catch
            {
                MessageBox.Show("Finish not success");
               
            }
        }

        /// <summary>
        /// Item code step: the first space-separated token is kept and shown in upper case, but the
        /// query sends that token as typed. For input "ab12 xyz" the box shows "AB12" and the
        /// server is asked for Code=ab12.
        /// </summary>
        private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    if (txtCode.Text != "")
                    {
                        String[] codeParts = txtCode.Text.Split(' ');
                        if (codeParts.Length > 0)
                        {
                            txtCode.Text = codeParts[0].ToUpper();
                            // The pallet id still comes from the locked txtpalletId box.
                            string url = frmMain.cFig.URL + "CheckCode_palletInStockUnpack.php?PalletId=" + Uri.EscapeDataString(txtpalletId.Text) + "&Code=" + Uri.EscapeDataString(codeParts[0]);
                            DataTable dtb = frmMain.cFig.ParseJsonStringToData(url);
                            if (dtb.Rows.Count > 0)
                            {
                                if(Convert.ToInt32(dtb.Rows[0]["cC"].ToString()) > 0)
                                {
                                    // The progress label restarts at zero against the plan, for
                                    // example "0|100", before the quantity is typed.
                                    lblcQuanty.Text = "0" + "|" + frmMain.cFig.PCS_Tong;
                                    txtQuanty.Text = "";
                                    txtQuanty.Focus();
                                }
                                else
                                {
                                    MessageBox.Show("Item Code invalid !");
                                    txtCode.Text = "";
                                    txtCode.Focus();
                                }
                            }
                            else
                                MessageBox.Show("Check ItemCode not success");
                           
                        }
                    }
                    else
                        MessageBox.Show("Item Code is null");
                }
                catch (Exception)
                {
                    MessageBox.Show("Check ItemCode not success");
                }

            }
            
        }

        /// <summary>
        /// Reads CheckDupInStock for the pallet and stores its cC in frmMain.cFig.CountPalletid;
        /// the location step goes on only when that count is exactly 1. The JSON is split by hand,
        /// so the parser needs a flat array of objects whose values contain no commas, braces,
        /// brackets or colons that would break the split.
        /// </summary>
        public DataTable JsonStringToDataCheckpallet()
        {
            string url = frmMain.cFig.URL + "CheckDupInStock.php?palletid="+Uri.EscapeDataString(txtpalletId.Text);

            // Sends the request with the current Windows credentials; GetResponse is synchronous,
            // so the form waits until the server answers.
            WebRequest wrGETURL = WebRequest.Create(url);
            wrGETURL.Credentials = CredentialCache.DefaultCredentials;

            WebResponse response = wrGETURL.GetResponse();
            Stream objStream = response.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream);
            string outPutString = objReader.ReadToEnd();
            objReader.Close();
            response.Close();

            DataTable dtb = new DataTable();
            //Regex of the object delimiter :
            string[] allTables = Regex.Split(outPutString.Replace("[", "")
                    .Replace("]", ""), "},{");
            List<string> Columns = new List<string>();
            foreach (string table in allTables)
            {
                string[] columnsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                foreach (string column in columnsInTable)
                {
                    try
                    {
                        // The key is the text before the first colon minus its last character: for
                        // "cC":"1" idx is 4, and Substring(0, 3) gives "cC before the quotes are
                        // stripped. A piece with no colon gives a negative length, throws, and is
                        // skipped.
                        int idx = column.IndexOf(":");
                        string columnName = column.Substring(0, idx - 1).Replace("\"", "");
                        if (!Columns.Contains(columnName))
                            Columns.Add(columnName);
                    }
                    catch
                    {

                    }

                }
            }
            // The columns are the union of keys over all objects in the order first seen, so a row
            // that lacks a key holds DBNull there.
            foreach (string columnName in Columns)
            {
                dtb.Columns.Add(columnName);
            }

            foreach (string table in allTables)
            {
                string[] rowsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                DataRow dataRow = dtb.NewRow();
                foreach (string rowdata in rowsInTable)
                {
                    try
                    {
                        int idx = rowdata.IndexOf(":");
                        string rowColumnName = rowdata.Substring(0, idx - 1).Replace("\"", "");
                        // The value is everything after the first colon with its quotes removed,
                        // so "1" becomes 1, still stored as a string.
                        string rowColumnData = rowdata.Substring(idx + 1).Replace("\"", "");
                        dataRow[rowColumnName] = rowColumnData;
                    }
                    catch
                    {

                    }
                }
                // Each object adds one row, even when none of its pairs parsed, so an empty body
                // still gives a single row with no columns.
                dtb.Rows.Add(dataRow);

            }
            // Each row overwrites CountPalletid, so with several rows the last row's cC wins; a
            // missing or non-numeric cC sets it to -1 and shows a message for that row.
            for (int i = 0; i < dtb.Rows.Count; i++)
            {
                try
                {
                    string CC = dtb.Rows[i]["cC"].ToString();
                    frmMain.cFig.CountPalletid = Convert.ToInt32(CC);
                }
                catch
                {
                    frmMain.cFig.CountPalletid = -1;
                    MessageBox.Show("PalletId invalid");
                }
            }
            return dtb;
        }

         private void txtCode_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same fetch-and-split routine as JsonStringToDataCheckpallet, but for any URL and with no
        /// cC handling; the caller reads the returned rows itself.
        /// </summary>
        public  DataTable JsonStringUpdateLocation(string url)
        {
            WebRequest wrGETURL = WebRequest.Create(url);
            wrGETURL.Credentials = CredentialCache.DefaultCredentials;

            WebResponse response = wrGETURL.GetResponse();
            Stream objStream = response.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream);
            string outPutString = objReader.ReadToEnd();
            objReader.Close();
            response.Close();

            DataTable dtb = new DataTable();
            //Regex of the object delimiter :
            string[] allTables = Regex.Split(outPutString.Replace("[", "")
                    .Replace("]", ""), "},{");
            List<string> Columns = new List<string>();
            foreach (string table in allTables)
            {
                string[] columnsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                foreach (string column in columnsInTable)
                {
                    try
                    {
                        int idx = column.IndexOf(":");
                        string columnName = column.Substring(0, idx - 1).Replace("\"", "");
                        if (!Columns.Contains(columnName))
                            Columns.Add(columnName);
                    }
                    catch
                    {

                    }

                }
            }
            foreach (string columnName in Columns)
            {
                dtb.Columns.Add(columnName);
            }

            foreach (string table in allTables)
            {
                string[] rowsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                DataRow dataRow = dtb.NewRow();
                foreach (string rowdata in rowsInTable)
                {
                    try
                    {
                        int idx = rowdata.IndexOf(":");
                        string rowColumnName = rowdata.Substring(0, idx - 1).Replace("\"", "");
                        string rowColumnData = rowdata.Substring(idx + 1).Replace("\"", "");
                        dataRow[rowColumnName] = rowColumnData;
                    }
                    catch
                    {

                    }
                }
                dtb.Rows.Add(dataRow);

            }
            return dtb;
        }
        /// <summary>
        /// Quantity is only checked for being non-empty here. It is parsed as a number later, in
        /// the location step, where a non-number falls into a catch that shows a message.
        /// </summary>
        private void txtQuanty_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // A blank box shows a message and the step stops; any other text moves on to the
                // location box.
                if (txtQuanty.Text != "" && txtQuanty.Text != null)
                {
                    txtLocation.Text = "";
                    txtLocation.Focus();
                }
                else
                    MessageBox.Show("Quantity is null");
            }
        }
    
        /// <summary>
        /// Booking step: it resolves the location id, requires the pallet count to be exactly 1,
        /// reloads the server's booked sum for this pallet and code, adds the typed quantity, and
        /// books it only if the total stays within the plan.
        /// </summary>
        private void txtLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                try
                {
                    if (txtLocation.Text != "")
                    {
                        string url = frmMain.cFig.URL + "Selecttbllocation.php?Location=" + Uri.EscapeDataString(txtLocation.Text);
                        DataTable dtb = frmMain.cFig.ParseJsonStringToData(url);
                        // An unknown location returns no rows, and the box is cleared for a new
                        // scan without a message.
                        if (dtb.Rows.Count > 0)
                        {
                            frmMain.cFig.LuuID_Location = dtb.Rows[0]["ID_Location"].ToString();
                            // Its return value is ignored; only the CountPalletid it writes is
                            // used.
                            JsonStringToDataCheckpallet();
                            if (frmMain.cFig.CountPalletid == 1)
                            {
                                // Reloading the sum from the server makes the limit check count
                                // the stored bookings, so parts booked earlier for the same pallet
                                // and code are included.
                                string urlSum = frmMain.cFig.URL + "CheckSumPcsInStock.php?palletid="+Uri.EscapeDataString(txtpalletId.Text)+"&Code="+Uri.EscapeDataString(txtCode.Text);
                                DataTable dtbSum = frmMain.cFig.ParseJsonStringToData(urlSum);
                                try
                                {
                                    if (dtbSum.Rows.Count > 0)
                                    {
                                        // cC == 0 means nothing is booked yet, and sPcs is not
                                        // read.
                                        if(Convert.ToInt32(dtbSum.Rows[0]["cC"].ToString()) == 0)
                                        {
                                            frmMain.cFig.SumPalletTotal = 0;
                                        }
                                        else
                                        {
                                            frmMain.cFig.SumPalletTotal = Convert.ToInt32(dtbSum.Rows[0]["sPcs"].ToString());
                                        }
                                    }
                                    else
                                    {
                                        frmMain.cFig.SumPalletTotal = 0;
                                    }
                                }
                                catch
                                {
                                    MessageBox.Show("Check sum not success");
                                    return;
                                } 
                                // The URL is built before the checks; ListUser[0] throws when the
                                // user list is empty, which reaches the outer catch and only
                                // clears the location box.
                                string url1 = frmMain.cFig.URL + "InsertImportStockUnpack.php?Note=" + frmMain.cFig.luu_Pallet_ID + "&Location=" + Uri.EscapeDataString(frmMain.cFig.LuuID_Location) +
                                    "&Code=" + Uri.EscapeDataString(txtCode.Text) + "&impid=" + frmMain.cFig.luu_getDate + "&Pcs=" + Uri.EscapeDataString(txtQuanty.Text) + "&User=" + Uri.EscapeDataString(frmMain.cFig.ListUser[0]);
                                try
                                {
                                    lblLocation.Text = "Location: " + txtLocation.Text;
                                    // Worked case with a plan of 100 and a server sum of 60:
                                    // typing 30 gives 90, which passes and is booked; typing 50
                                    // gives 110, which is refused below. A non-numeric quantity
                                    // throws here and shows "Insert not success".
                                    frmMain.cFig.SumPalletTotal = frmMain.cFig.SumPalletTotal + Convert.ToInt32(txtQuanty.Text);
                                    // Shows the would-be total against the plan, for example
                                    // "90|100", before the limit check.
                                    MessageBox.Show(frmMain.cFig.SumPalletTotal + "|" + frmMain.cFig.PCS_Tong);
                                    if (frmMain.cFig.SumPalletTotal <= Convert.ToInt32(frmMain.cFig.PCS_Tong))
                                    {
                                        dtb = frmMain.cFig.ParseJsonStringToData(url1);
                                        if (Convert.ToInt32(dtb.Rows[0]["cC"].ToString()) > 0)
                                        {
                                            lblcQuanty.Text = dtb.Rows[0]["sPcs"].ToString() + "|" + frmMain.cFig.PCS_Tong;
                                            lblItemCode.Text = "Item Code: " + txtCode.Text;
                                            lblQty.Text = "Quantity: " + txtQuanty.Text;
                                            // After a booking the server's sPcs replaces the local
                                            // total, so the label and the sum follow what was
                                            // stored.
                                            frmMain.cFig.SumPalletTotal =Convert.ToInt32( dtb.Rows[0]["sPcs"].ToString());

                                            txtLocation.Text = "";
                                            txtQuanty.Text = "";
                                            txtQuanty.Focus();
                                            // Reaching the plan exactly locks code, quantity and
                                            // location and enables Finish; below the plan the loop
                                            // continues with the same code.
                                            if (Convert.ToInt32(dtb.Rows[0]["sPcs"].ToString()) == Convert.ToInt32(frmMain.cFig.PCS_Tong))
                                            {
                                                menuItem2.Enabled = true;
                                                txtQuanty.Enabled = false;
                                                txtLocation.Enabled = false;
                                                txtCode.Enabled = false;
                                            }
                                        }
                                        dtb.Dispose();
                                    }
                                    else
                                    {
                                        // On refusal the rejected amount is taken off again,
                                        // which restores the pre-insert server sum.
                                        frmMain.cFig.SumPalletTotal = frmMain.cFig.SumPalletTotal - Convert.ToInt32(txtQuanty.Text);
                                        MessageBox.Show("The number is larger than the plan");
                                        txtQuanty.Focus();
                                    }
                                }
                                catch
                                {
                                    MessageBox.Show("Insert not success");
                                }
                            }
                            else
                            {
                                MessageBox.Show("PalletId invalid");
                            }
                            
                        }
                        else
                        {
                            txtLocation.Text = "";
                            txtLocation.Focus();
                        }
                        
                    }
                    else
                    {
                        MessageBox.Show("Location is Null");
                    }
                }
                catch (Exception)
                {
                    // Any other failure, including a failed request, just clears the location box
                    // for a new scan.
                    txtLocation.Text = "";
                    txtLocation.Focus();
                }
            }
        }

        /// <summary>
        /// Looks up a location by name with the same hand-written parser and stores its ID_Location
        /// in frmMain.cFig.LuuID_Location; a null name is sent as empty text. A result without
        /// ID_Location shows "Location invalid" and leaves the stored id as it was.
        /// </summary>
        private void JsonCheckId_Location(string Loca)
        {
            string url = frmMain.cFig.URL + "Selecttbllocation.php?Location="+Uri.EscapeDataString(Loca ?? "");


            WebRequest wrGETURL = WebRequest.Create(url);
            wrGETURL.Credentials = CredentialCache.DefaultCredentials;

            WebResponse response = wrGETURL.GetResponse();
            Stream objStream = response.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream);
            string outPutString = objReader.ReadToEnd();
            objReader.Close();
            response.Close();

            DataTable dtb = new DataTable();
            //Regex of the object delimiter :
            string[] allTables = Regex.Split(outPutString.Replace("[", "")
                    .Replace("]", ""), "},{");
            List<string> Columns = new List<string>();
            foreach (string table in allTables)
            {
                string[] columnsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                foreach (string column in columnsInTable)
                {
                    try
                    {
                        int idx = column.IndexOf(":");
                        string columnName = column.Substring(0, idx - 1).Replace("\"", "");
                        if (!Columns.Contains(columnName))
                            Columns.Add(columnName);
                    }
                    catch
                    {

                    }

                }
            }
            foreach (string columnName in Columns)
            {
                dtb.Columns.Add(columnName);
            }

            foreach (string table in allTables)
            {
                string[] rowsInTable =
                    Regex.Split(table.Replace("{", "")
                    .Replace("}", ""), ",");
                DataRow dataRow = dtb.NewRow();
                foreach (string rowdata in rowsInTable)
                {
                    try
                    {
                        int idx = rowdata.IndexOf(":");
                        string rowColumnName = rowdata.Substring(0, idx - 1).Replace("\"", "");
                        string rowColumnData = rowdata.Substring(idx + 1).Replace("\"", "");
                        dataRow[rowColumnName] = rowColumnData;
                    }
                    catch
                    {

                    }
                }
                dtb.Rows.Add(dataRow);

            }
            try
            {

                string Name_id = dtb.Rows[0]["ID_Location"].ToString();
                frmMain.cFig.LuuID_Location = Name_id;
            }
            catch
            {
                MessageBox.Show("Location invalid");
            }
        }

        /// <summary>
        /// Each entry box empties itself whenever it gains focus, so leaving a box and coming back
        /// discards what was typed.
        /// </summary>
        private void txtQuanty_GotFocus(object sender, EventArgs e)
        {
            txtQuanty.Text = "";
        }

        private void txtLocation_GotFocus(object sender, EventArgs e)
        {
            txtLocation.Text = "";
        }

        private void txtpalletId_GotFocus(object sender, EventArgs e)
        {
            txtpalletId.Text = "";
        }

        /// <summary>
        /// Releases the designer component container, then lets the base form release itself.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        /// <summary>
        /// Creates the controls, puts the pallet entry on tabPage1 and the booking entries on
        /// tabPage2, and wires the form, menu, tab and text box handlers, including Finish, Close
        /// and Logout.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDatetime = new System.Windows.Forms.Label();
            this.lblQuanty = new System.Windows.Forms.Label();
            this.lblCode = new System.Windows.Forms.Label();
            this.lblPallet = new System.Windows.Forms.Label();
            this.txtpalletId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.lblcQuanty = new System.Windows.Forms.Label();
            this.lblQty = new System.Windows.Forms.Label();
            this.lblLocation = new System.Windows.Forms.Label();
            this.lblItemCode = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.txtQuanty = new System.Windows.Forms.TextBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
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
            this.menuItem1.Text = "Menu";
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Close";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Logout";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Finish";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // TabControl
            // 
            this.TabControl.Controls.Add(this.tabPage1);
            this.TabControl.Controls.Add(this.tabPage2);
            this.TabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControl.Location = new System.Drawing.Point(0, 0);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(240, 268);
            this.TabControl.TabIndex = 9;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.lblStatus);
            this.tabPage1.Controls.Add(this.lblDatetime);
            this.tabPage1.Controls.Add(this.lblQuanty);
            this.tabPage1.Controls.Add(this.lblCode);
            this.tabPage1.Controls.Add(this.lblPallet);
            this.tabPage1.Controls.Add(this.txtpalletId);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(240, 245);
            this.tabPage1.Text = "Pallet Transfer";
            this.tabPage1.Click += new System.EventHandler(this.tabPage1_Click);
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(192)));
            this.label5.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(2, 52);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(237, 20);
            this.label5.Text = "INFOMATION";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.ForeColor = System.Drawing.Color.Red;
            this.lblStatus.Location = new System.Drawing.Point(8, 184);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(225, 20);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDatetime
            // 
            this.lblDatetime.Location = new System.Drawing.Point(8, 160);
            this.lblDatetime.Name = "lblDatetime";
            this.lblDatetime.Size = new System.Drawing.Size(216, 20);
            this.lblDatetime.Text = "Datetime:...";
            // 
            // lblQuanty
            // 
            this.lblQuanty.Location = new System.Drawing.Point(8, 136);
            this.lblQuanty.Name = "lblQuanty";
            this.lblQuanty.Size = new System.Drawing.Size(216, 20);
            this.lblQuanty.Text = "Pallet Quanty: ...";
            // 
            // lblCode
            // 
            this.lblCode.Location = new System.Drawing.Point(8, 112);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(216, 20);
            this.lblCode.Text = "Item Code: ...";
            // 
            // lblPallet
            // 
            this.lblPallet.Location = new System.Drawing.Point(8, 88);
            this.lblPallet.Name = "lblPallet";
            this.lblPallet.Size = new System.Drawing.Size(216, 20);
            this.lblPallet.Text = "PalletId: ....";
            // 
            // txtpalletId
            // 
            this.txtpalletId.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtpalletId.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.txtpalletId.Location = new System.Drawing.Point(80, 19);
            this.txtpalletId.Name = "txtpalletId";
            this.txtpalletId.Size = new System.Drawing.Size(146, 26);
            this.txtpalletId.TabIndex = 12;
            this.txtpalletId.Text = ".......";
            this.txtpalletId.GotFocus += new System.EventHandler(this.txtpalletId_GotFocus);
            this.txtpalletId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtpalletId_KeyPress);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(4, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 20);
            this.label1.Text = "Pallet Id:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.lblcQuanty);
            this.tabPage2.Controls.Add(this.lblQty);
            this.tabPage2.Controls.Add(this.lblLocation);
            this.tabPage2.Controls.Add(this.lblItemCode);
            this.tabPage2.Controls.Add(this.txtLocation);
            this.tabPage2.Controls.Add(this.txtQuanty);
            this.tabPage2.Controls.Add(this.txtCode);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(232, 242);
            this.tabPage2.Text = "Set Location";
            this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // lblcQuanty
            // 
            this.lblcQuanty.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblcQuanty.ForeColor = System.Drawing.Color.Red;
            this.lblcQuanty.Location = new System.Drawing.Point(63, 183);
            this.lblcQuanty.Name = "lblcQuanty";
            this.lblcQuanty.Size = new System.Drawing.Size(137, 26);
            this.lblcQuanty.Text = "00";
            this.lblcQuanty.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblQty
            // 
            this.lblQty.Location = new System.Drawing.Point(8, 151);
            this.lblQty.Name = "lblQty";
            this.lblQty.Size = new System.Drawing.Size(225, 20);
            this.lblQty.Text = "Quanty:....";
            // 
            // lblLocation
            // 
            this.lblLocation.Location = new System.Drawing.Point(8, 127);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(225, 20);
            this.lblLocation.Text = "Location:....";
            // 
            // lblItemCode
            // 
            this.lblItemCode.Location = new System.Drawing.Point(8, 103);
            this.lblItemCode.Name = "lblItemCode";
            this.lblItemCode.Size = new System.Drawing.Size(225, 20);
            this.lblItemCode.Text = "Item Code:....";
            // 
            // txtLocation
            // 
            this.txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtLocation.Location = new System.Drawing.Point(77, 62);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(156, 21);
            this.txtLocation.TabIndex = 21;
            this.txtLocation.GotFocus += new System.EventHandler(this.txtLocation_GotFocus);
            this.txtLocation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLocation_KeyPress);
            // 
            // txtQuanty
            // 
            this.txtQuanty.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtQuanty.Location = new System.Drawing.Point(77, 34);
            this.txtQuanty.Name = "txtQuanty";
            this.txtQuanty.Size = new System.Drawing.Size(156, 21);
            this.txtQuanty.TabIndex = 20;
            this.txtQuanty.GotFocus += new System.EventHandler(this.txtQuanty_GotFocus);
            this.txtQuanty.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuanty_KeyPress);
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtCode.Location = new System.Drawing.Point(78, 7);
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(155, 21);
            this.txtCode.TabIndex = 19;
            this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
            this.txtCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCode_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(4, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 20);
            this.label4.Text = "Location:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 20);
            this.label3.Text = "Quanty:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 20);
            this.label2.Text = "Item Code:";
            // 
            // frmUnpack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.TabControl);
            this.Menu = this.mainMenu1;
            this.Name = "frmUnpack";
            this.Text = "Unpack Pallet";
            this.Load += new System.EventHandler(this.frmUnpack_Load);
            this.TabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
   
    }
}
