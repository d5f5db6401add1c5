/*
 * Drives the unpack screen as an operator would, scanning the pallet, then the item code, then
 * quantity and location pairs, and checks labels, the selected tab, the finish menu and the
 * recorded messages. One test finishes a pallet in two parts; the other checks that bad input is
 * refused.
 */
using System.Windows.Forms;
using Xunit;

namespace OBRIDOR.Tests
{
    public class UnpackTests : ScreenTest
    {
        [Fact]
        public void PalletIsUnpackedUpToThePlanAndFinished()
        {
            Login("OP1");
            Stock("P003", "ITEM-B", 12, 1);
            frmUnpack form = Open(new frmUnpack());
            TabControl tabs = Field<TabControl>(form, "TabControl");
            MenuItem finish = Field<MenuItem>(form, "menuItem2");
            Scan(form, "txtpalletId", "P003");

            Assert.Equal("PalletId: P003", Text(form, "lblPallet"));
            Assert.Equal("Quantity: 12", Text(form, "lblQuanty"));
            Assert.Equal("Move Location Success", Text(form, "lblStatus"));
            Assert.Equal(1, tabs.SelectedIndex);

            Scan(form, "txtCode", "ITEM-B");
            // Scanning the item code shows counted|planned, starting at zero counted.
            Assert.Equal("0|12", Text(form, "lblcQuanty"));
            Scan(form, "txtQuanty", "5");
            Scan(form, "txtLocation", "A-02");
            Assert.Equal("5|12", Text(form, "lblcQuanty"));
            // Finish stays off at 5 of 12 placed; the second scan of 7 brings the count to 12 and
            // enables it.
            Assert.False(finish.Enabled);
            Scan(form, "txtQuanty", "7");
            Scan(form, "txtLocation", "B-01");
            Assert.Equal("12|12", Text(form, "lblcQuanty"));
            Assert.True(finish.Enabled);

            Click(form, "menuItem2");
            Assert.Equal("Finish palletID Success!", Text(form, "lblStatus"));
            Assert.Equal("00|00", Text(form, "lblcQuanty"));
            Assert.Equal(0, tabs.SelectedIndex);
            Assert.False(finish.Enabled);

            // Finished and no longer in stock, so it can't be unpacked again.
            Scan(form, "txtpalletId", "P003");
            // Messages recorded only the count after each location scan and the final error, not
            // the item-code count or finish status.
            Assert.Equal(new[] { "5|12", "12|12", "PalletId Unpack Error!" }, Messages);
        }

        [Fact]
        public void UnknownItemCodeAndQuantityPastThePlanAreRefused()
        {
            Login("OP1");
            Stock("P004", "ITEM-C", 6, 1);
            frmUnpack form = Open(new frmUnpack());
            Scan(form, "txtpalletId", "P004");
            Scan(form, "txtCode", "ITEM-X");
            Scan(form, "txtCode", "ITEM-C");
            Scan(form, "txtQuanty", "7");
            Scan(form, "txtLocation", "A-02");

            // The over-plan scan first reports the would-be total 7|6, then refuses it, so the
            // count stays 0|6.
            Assert.Equal(new[] { "Item Code invalid !", "7|6", "The number is larger than the plan" }, Messages);
            Assert.Equal("0|6", Text(form, "lblcQuanty"));
        }
    }
}
