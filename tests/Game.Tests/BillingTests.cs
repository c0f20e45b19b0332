using System.Runtime.InteropServices;
using Xunit;

// BillingAppPlugin.BuyItem through the native BillingAppWrapper stand-in: unpaid unless the
// test itself sets the next purchase paid.
public class BillingTests
{
    [DllImport("BillingAppWrapper", CallingConvention = CallingConvention.Cdecl)]
    private static extern void BillingTest_SetNextPurchasePaid();

    [Fact]
    public void BuyItemAnswersUnpaidUnlessTheTestSetsAPurchase()
    {
        Assert.Equal(0, BillingAppPlugin.BuyItem("app", "server", "item=gem_pack"));

        BillingTest_SetNextPurchasePaid();
        Assert.Equal(1, BillingAppPlugin.BuyItem("app", "server", "item=gem_pack"));
        Assert.Equal(0, BillingAppPlugin.BuyItem("app", "server", "item=gem_pack"));
    }
}
