// Stand-in for Simple IAP System (SIS): DBManager keeps each currency's funds in PlayerPrefs (0 when
// never set); IAPManager is the billing side and answers unpaid.
using UnityEngine;

namespace SIS
{
    public static class DBManager
    {
        public static int GetFunds(string currency) { return PlayerPrefs.GetInt("SIS_funds_" + currency, 0); }
        public static void SetFunds(string currency, int amount) { PlayerPrefs.SetInt("SIS_funds_" + currency, amount); }
    }

    public static class IAPManager
    {
        public static void PurchaseProduct(string productId)
        {
            Debug.LogWarning("purchase of " + productId + " declined by the store");
        }
    }
}
