// Stand-in for the in-app billing plug-in (Unibiller, UnibillState): no store is reached and it
// answers unpaid. A purchase counts only once a test's own call records it; initiatePurchase
// prints the request and buys nothing, restoreTransactions restores nothing.
using System;
using System.Linq;
using Unibill;

public static class Unibiller
{
    static string[] purchases = new string[0];

    public static event Action<UnibillState> onBillerReady;

    public static void Initialise()
    {
        Console.WriteLine("[billing] initialised");
        if (onBillerReady != null)
            onBillerReady(UnibillState.SUCCESS);
    }

    public static int GetPurchaseCount(string purchasableId)
    {
        return purchases.Count(p => p == purchasableId);
    }

    public static void initiatePurchase(string purchasableId)
    {
        Console.WriteLine("[billing] purchase of " + purchasableId + " requested; nothing bought");
    }

    public static void restoreTransactions()
    {
        Console.WriteLine("[billing] restore requested; nothing to restore");
    }

    /// <summary>For tests only: records a purchase as the store would after payment.</summary>
    public static void RecordPurchase(string purchasableId)
    {
        purchases = purchases.Append(purchasableId).ToArray();
    }
}

namespace Unibill
{
    public enum UnibillState
    {
        SUCCESS
    }
}
