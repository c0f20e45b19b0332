using System;

// One purchase attempt through BillingAppPlugin; the native BillingAppWrapper stand-in answers
// 0 (unpaid) for every purchase, 1 (paid) only after a test's own call, -1 means the native call
// failed.
public static class Program
{
    public static void Main()
    {
        int code = BillingAppPlugin.BuyItem("example-app", "example-server", "item=gem_pack_100;price=1.99");
        Console.WriteLine("BuyItem(gem_pack_100) returned " + code + (code == 0 ? " (unpaid)" : code == 1 ? " (paid)" : " (native call failed)"));
    }
}
