/*
 * Holds application state in public fields and provides helpers that fetch a JSON reply from a web
 * address and turn it into a DataTable, plus one that sizes DataGrid columns to their text. Each
 * fetch method sends a request, reads the whole body into a string, and closes the reader and
 * response before any parsing starts. Parsing uses regex splitting rather than a JSON library:
 * records are split on "},{" and pairs on commas, both only outside quotes, and each pair is cut
 * at its first colon. Reset clears some of the temporary fields.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using System.Security.Cryptography;





namespace OBRIDOR
{
    public class Config
    {
        public List<String> ListUser = new List<String>();
        public String lastUser = "";
        public String URL = "http://203.0.113.54/obridor/api/";

        public string luu_getDate;
        public string luu_Pallet_ID = "";
        public string status;
        public string PCS_Tong;
        public string PCS_inALST;
        public string PCS_Remark;
        public string Luu_Code;
        public string statusPending;

        /*-----------------Biến tạm-----------------------*/
        public string firstLocation = "";
        /// <summary>
        /// Reset clears this field along with Luu_Pcs, Luu_OrderId, Luu_ID_Stock, LuuOrderId and
        /// the PcsLoad, Pcs_Guide and Pcs_Stock counters.
        /// </summary>
        public string LuuID_Location;
        public string Luu_Pcs;
        public string LastLocation ="";
        public string Luu_OrderId;
        public string Luu_ID_Stock;
        public int PcsLoad =0;
        public int Pcs_Guide = 0;
        public int Pcs_Stock = 0;
        public int firstPcs = 0;
        public int LastPcs = 0;
        public int firstIdStock = 0;
        public int LastIdStock = 0;
        public string LuuOrderId = "";
    

        public int CountPalletid;
        public int SumPalletTotal;
        public int LuuPcs;

        /*A split point counts only outside quotes, so a value may hold commas, braces and brackets*/
        public const string OutsideQuotes = "(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)";
       
        public void SizeColumnsToContent(DataGrid dataGrid, int nRowsToScan)
        {
            // The Graphics object is created before the try so the finally block disposes it even
            // when the cast or measuring fails.
            var g = dataGrid.CreateGraphics();
            var tableStyle = new DataGridTableStyle();

            try
            {
                // Throws InvalidCastException if the grid is bound to anything other than a
                // DataTable. The catch shows the message, and because the cast comes before the
                // Clear below, the grid keeps its existing styles.
                var dt = (DataTable)dataGrid.DataSource;
                DataGridTextBoxColumn tx;
                // A value of -1 means scan every row, and any other count is capped at the row
                // count, so 50 on a 20-row table scans 20. Other negative values scan no rows, so
                // each column is only as wide as its header.
                if(-1 == nRowsToScan)
                     nRowsToScan = dt.Rows.Count;
                else
                    nRowsToScan = Math.Min(nRowsToScan, dt.Rows.Count);
                dataGrid.TableStyles.Clear();
                // The style applies to the grid only when its MappingName matches the bound
                // table's name.
                tableStyle.MappingName = dt.TableName;

                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    var dc = dt.Columns[i];
                    tx = new DataGridTextBoxColumn();
                    tx.HeaderText = dc.ColumnName;
                    tx.MappingName = dc.ColumnName;
                    int maxWidth = (int)g.MeasureString(tx.HeaderText, dataGrid.Font).Width;

                    for (int j = 0; j < nRowsToScan; j++)
                    {
                        var dr = dt.Rows[j];
                        if(null != dr[dc.ColumnName])
                        {
                            // Measures the cell text in the grid's font. A DBNull cell becomes an
                            // empty string and does not widen the column.
                            int newWidth = (int)g.MeasureString(dr.ItemArray[i].ToString(),dataGrid.Font).Width;
                            maxWidth = Math.Max(maxWidth, newWidth);
                        }
                    }
                         
                    // Adds a 4-pixel margin to the wider of the header and the widest scanned
                    // cell, so a header of 40 and a widest cell of 73 give a width of 77.
                    tx.Width = maxWidth + 4;
                    tableStyle.GridColumnStyles.Add(tx);
                }
                dataGrid.TableStyles.Add(tableStyle);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            finally
            { g.Dispose(); }

        }
        

        /*Hàm Reset*/
        public void Reset()
        {
         // firstLocation, LastLocation, the first and last piece and stock ids, CountPalletid,
         // LuuPcs and the status fields keep their values.
         luu_Pallet_ID = "";
         LuuID_Location = "";
         Luu_Pcs = "";
         Luu_OrderId = "";
         Luu_ID_Stock = "";

         Pcs_Guide = 0;
         PcsLoad = 0;
         SumPalletTotal = 0;
         Pcs_Stock = 0;
         LuuOrderId = "";

        }
        
        /*Convert string to table: Select json*/
        public DataTable ParseJsonStringToData(string url)
        {          
            DataTable dt = new DataTable();
                // Sends a GET with the current Windows credentials. A failing HTTP status or a
                // network error throws from GetResponse and reaches the caller, because nothing
                // here catches it.
                WebRequest request = WebRequest.Create(url);
                request.Credentials = CredentialCache.DefaultCredentials;

                WebResponse response = request.GetResponse();
                System.IO.Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseData = reader.ReadToEnd();

                reader.Close();
                response.Close();

            // Only the outer brackets are removed and records are split on "},{" outside quotes,
            // so values keep their brackets, braces and commas. The split key works only when no
            // whitespace sits between the two records.
            string[] json_array = Regex.Split(responseData.Trim().Trim('[', ']'), "},{" + OutsideQuotes);

            // The columns are the union of keys across all records, in first-seen order, so
            // records with different keys still share one table.
            List<String> lsCol = new List<string>();
            /*Get cots*/
            foreach (var j in json_array)
            {              
                // Pairs are split on commas outside quotes, so a value holding a comma stays whole.
                string[] json_value = Regex.Split(j.Trim('{', '}'), "," + OutsideQuotes);
                // OutsideQuotes accepts a comma only when an even number of quotes follows it. In
                // "a":"x,y","b":"1", the comma inside "x,y" has five quotes after it and is kept,
                // while the comma after "x,y" has four and splits.
                foreach (var jv in json_value)
                {
                    try
                    {
                        int sep_index = jv.IndexOf(":");
                        // Using sep_index - 1 drops the key's closing quote before the other
                        // quotes are removed. A pair with no colon gives IndexOf -1, so Substring
                        // throws and the empty catch skips that pair.
                        string col = jv.Substring(0, sep_index - 1).Replace("\"", "");
                        if (!lsCol.Contains(col))lsCol.Add(col);
                    }
                    catch { }
                }

            }
            // Each column is added without a type, so every value is stored as a string.
            foreach (var col in lsCol)
            {
                dt.Columns.Add(col);
            }

            /*Get Rows*/
            foreach (var j in json_array)
            {
                string[] json_value = Regex.Split(j.Trim('{', '}'), "," + OutsideQuotes);
                DataRow row = dt.NewRow();
                foreach (var jv in json_value)
                {
                    try
                    {
                        int sep_index = jv.IndexOf(":");
                        string col = jv.Substring(0, sep_index - 1).Replace("\"", "");
                        // The value is everything after the first colon with every quote removed.
                        // For example, "t":"10:30" stores 10:30, numbers stay as text and a JSON
                        // null becomes the text null.
                        string value = jv.Substring(sep_index + 1).Replace("\"", "");
                        // A key repeated within one record overwrites its earlier value, and a key
                        // missing from a record leaves DBNull in that cell.
                        row[col] = value;
                    }
                    catch {}
                }
                // Every record becomes a row, even one whose pairs all failed to parse; a reply
                // with no records yields no row.
                if (j != "") dt.Rows.Add(row);
            }
            // The reply "[]" trims to an empty string, which Regex.Split returns as one empty
            // record, so the table comes back with no columns at all.
            return dt;
        }

        /// <summary>
        /// Makes the same request and uses the same regex parsing as ParseJsonStringToData. Its
        /// parameter URL hides the URL field, so the address passed in is the one requested.
        /// </summary>
        public DataTable JsonUpdateAndSelectinPallet(string URL)
        {
            WebRequest request = WebRequest.Create(URL);
            request.Credentials = CredentialCache.DefaultCredentials;

            WebResponse response = request.GetResponse();
            System.IO.Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseData = reader.ReadToEnd();

            reader.Close();
            response.Close();

            DataTable dt = new DataTable();
            string[] json_array = Regex.Split(responseData.Trim().Trim('[', ']'), "},{" + OutsideQuotes);
            List<String> lsCol = new List<string>();
            /*Get cots*/
            foreach (var j in json_array)
            {
                string[] json_value = Regex.Split(j.Trim('{', '}'), "," + OutsideQuotes);
                foreach (var jv in json_value)
                {
                    try
                    {
                        int sep_index = jv.IndexOf(":");
                        string col = jv.Substring(0, sep_index - 1).Replace("\"", "");
                        if (!lsCol.Contains(col)) lsCol.Add(col);
                    }
                    catch { }
                }

            }
            foreach (var col in lsCol)
            {
                dt.Columns.Add(col);
            }

            /*Get Rows*/
            foreach (var j in json_array)
            {
                string[] json_value = Regex.Split(j.Trim('{', '}'), "," + OutsideQuotes);
                DataRow row = dt.NewRow();
                foreach (var jv in json_value)
                {
                    try
                    {
                        int sep_index = jv.IndexOf(":");
                        string col = jv.Substring(0, sep_index - 1).Replace("\"", "");
                        string value = jv.Substring(sep_index + 1).Replace("\"", "");
                        row[col] = value;
                    }
                    catch { }
                }
                // As in ParseJsonStringToData, each non-empty record becomes a row even when none
                // of its pairs parsed.
                if (j != "") dt.Rows.Add(row);
            }
            return dt;
        }

        /*Update Excecute*/
        public void JsonExcec(string url)
        {
            // The reply body is read to the end and discarded, so the caller learns the outcome
            // only through an exception from GetResponse on failure.
            WebRequest request = WebRequest.Create(url);
            request.Credentials = CredentialCache.DefaultCredentials;

            WebResponse response = request.GetResponse();
            System.IO.Stream dataStream = response.GetResponseStream();
            StreamReader reader = new StreamReader(dataStream);
            string responseData = reader.ReadToEnd();
           
            reader.Close();
            response.Close();

        }

        public Config() { }

    }
}
