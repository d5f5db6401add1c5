/*
 * Drives frmCheckin against the in-memory API that ScreenTest starts, scanning pallet and location
 * codes as a reader would and checking the labels, the receipt grid and the messages shown. The
 * tests expect the data file to hold pallet P001 with ITEM-A and 10 pieces and locations A-01 and
 * A-02. The session id (impid) ties receipts to one session, so only rows stocked under the form's
 * luu_getDate appear in the grid.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace OBRIDOR.Tests
{
    public class CheckinTests : ScreenTest
    {
        [Fact]
        public void CheckinStocksThePalletAndListsThisSessionsReceipts()
        {
            Login("OP1");
            frmCheckin form = Open(new frmCheckin());
            Scan(form, "txtBarcode", "P001");

            Assert.Equal("OP1", Text(form, "lblManv"));
            Assert.Equal("P001", Text(form, "lblbarcode"));
            Assert.Equal("Item Code: ITEM-A", Text(form, "lblCode"));
            Assert.Equal("pcs: 10", Text(form, "lblPc"));

            Scan(form, "txtlocation", "A-01");

            DataTable grid = (DataTable)form.dtgr1.DataSource;
            Assert.Equal("P001", grid.Rows[0]["PalletID"]);
            Assert.Equal("A-01", grid.Rows[0]["Location"]);
            Assert.Equal("1", Text(form, "lblTotalPallet"));
            Assert.Empty(Messages);
        }

        [Fact]
        public void ReloadListsThisSessionsReceipts()
        {
            Login("OP1");
            frmCheckin form = Open(new frmCheckin());
            // P002 is stocked with the form's own session id, so it counts as this session's
            // receipt. P003 keeps the default id and must be left out, which gives a total of 1.
            Stock("P002", "ITEM-A", 20, 2, frmMain.cFig.luu_getDate);
            Stock("P003", "ITEM-B", 12, 1);
            Click(form, "menuItem4");

            DataTable grid = (DataTable)form.dtgr1.DataSource;
            Assert.Equal("P002", grid.Rows[0]["PalletID"]);
            Assert.Equal("1", Text(form, "lblTotalPallet"));
        }

        [Fact]
        public void UnknownPalletUnknownLocationStockedPalletAndFailedCallsAreRefused()
        {
            Login("OP1");
            // Stocking P002 before the form opens makes its later check-in a duplicate.
            Stock("P002", "ITEM-A", 20, 1);
            frmCheckin form = Open(new frmCheckin());
            // The scans map to the expected messages in order: P999 gives the first and the A-01
            // after it the check-in failure; Z-99 gives the location refusal and P002 the
            // duplicate; P001 and A-02 add none.
            Scan(form, "txtBarcode", "P999");
            Scan(form, "txtlocation", "A-01");
            Scan(form, "txtBarcode", "P001");
            Scan(form, "txtlocation", "Z-99");
            Scan(form, "txtBarcode", "P002");
            Scan(form, "txtlocation", "A-02");
            // With the server stopped, the next lookup fails, and the form is expected to report
            // it as an invalid pallet.
            Api.Stop();
            Scan(form, "txtBarcode", "P001");

            Assert.Equal(new[] { "PalletId invalid", "Check in not success", "Location invalid", "PalletId already exists", "PalletId invalid" }, Messages);
            Assert.Equal("", Text(form, "txtBarcode"));
            // The grid is expected never to be bound, since none of these scans completes a
            // check-in.
            Assert.Null(form.dtgr1.DataSource);
        }
    }
}
