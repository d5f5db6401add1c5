using System.Windows.Forms;
using Xunit;

namespace OBRIDOR.Tests
{
    public class TransferTests : ScreenTest
    {
        [Fact]
        public void PalletIsMovedToTheScannedLocation()
        {
            Login("OP1");
            // Location id 1 is expected to be A-01, as the label check below shows.
            Stock("P001", "ITEM-A", 10, 1);
            frmTransfer form = Open(new frmTransfer());
            Scan(form, "textBox1", "P001");

            Assert.Equal("PalletId: P001", Text(form, "lblfCode"));
            Assert.Equal("Item Code: ITEM-A", Text(form, "lblfPcs"));
            Assert.Equal("Quantity: 10", Text(form, "lblfLocation"));
            Assert.Equal("Location: A-01", Text(form, "lblLCode"));

            Scan(form, "textBox2", "B-01");
            Assert.Equal("Do you want to Set new location: B-01", Messages[0]);
            Assert.Equal("Change location success !B-01", Text(form, "lblStatus"));

            // Scanning the pallet again reads its location back from the API, which proves the
            // move was stored.
            Scan(form, "textBox1", "P001");
            Assert.Equal("Location: B-01", Text(form, "lblLCode"));
        }

        [Fact]
        public void PiecesOfOneCodeAreGroupedFromSourceToTarget()
        {
            Login("OP1");
            Stock("P001", "ITEM-A", 10, 1);
            // Source A-01 holds 10 and target A-02 holds 20. Moving 4 leaves A-01 at 6 and A-02 at
            // 24, which the rescans below read back.
            Stock("P002", "ITEM-A", 20, 2);
            frmTransfer form = Open(new frmTransfer());
            // Under Mono only a tap or CheckState raises CheckStateChanged, which turns on code mode.
            Field<CheckBox>(form, "chkintegrant").CheckState = CheckState.Checked;
            Scan(form, "txtCode", "ITEM-A");
            Scan(form, "txtpcs", "4");
            Scan(form, "textBox2", "A-01");
            Assert.Equal("PCS: 10", Text(form, "lblfPcs"));
            Scan(form, "textBox2", "A-02");

            // The target label still shows the count read before the move; the 24 only appears
            // when A-02 is scanned again as a source.
            Assert.Equal("PCS: 20", Text(form, "lblLPcs"));
            Assert.Equal(new[] { "Do you want to group Pcs in Code: ITEM-A" }, Messages);
            Assert.Equal("Group Pcs Success", Text(form, "lblStatus"));

            // The next scan is a new source; Clear drops it, so the scan after is a source again.
            Scan(form, "txtCode", "ITEM-A");
            Scan(form, "textBox2", "A-01");
            Assert.Equal("PCS: 6", Text(form, "lblfPcs"));
            Click(form, "menuItem4");
            Scan(form, "txtCode", "ITEM-A");
            Scan(form, "textBox2", "A-02");
            Assert.Equal("PCS: 24", Text(form, "lblfPcs"));

            // An unknown source location is refused, not taken for the last one scanned.
            Click(form, "menuItem4");
            Scan(form, "txtCode", "ITEM-A");
            Scan(form, "textBox2", "Z-99");
            Assert.Equal("Location invalid", Messages[1]);
            Assert.Equal("Loc:A-02", Text(form, "lblfLocation"));
        }
    }
}
