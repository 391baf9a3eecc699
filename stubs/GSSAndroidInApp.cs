// Stand-in for the GSS Android in-app billing plug-in. There is no store here: every purchase answers
// unpaid, so PurchaseSuccessful is never called.
using System;

namespace GSSAndroidInApp
{
    public interface IinAppPurchaseEvents {
        void PurchaseSuccessful(string id);
    }

    public static class AndroidInAppPurchases {
        public static void PurchaseItem(string id, IinAppPurchaseEvents listener)
        {
            Console.WriteLine("[store] " + id + ": not paid");
        }
    }
}
