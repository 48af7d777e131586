// Stand-in for the app store's billing: nothing is bought, so every product answers unpaid.
using System.Collections.Generic;
using UnityEngine.StandIn;

public static class Purchasing
{
    static readonly HashSet<string> receipts = new HashSet<string>();

    static Purchasing() { Engine.Resetting += receipts.Clear; }

    public static bool HasReceipt(string productId) => receipts.Contains(productId);

    /// <summary>Only a test's own call may record a purchase.</summary>
    internal static void GrantForTest(string productId) => receipts.Add(productId);
}
