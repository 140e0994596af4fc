// Stand-in for the in-app billing library (Xamarin.InAppBilling): the store answers unpaid. A purchase
// ends cancelled and a look-up finds nothing, unless a test marks a product owned (MarkOwnedByTest).
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.App;
using Android.Content;

namespace Xamarin.InAppBilling
{
    public static class ItemType
    {
        public const string Product = "inapp";
    }

    public class Purchase
    {
        public string ProductId { get; set; }
    }

    public class InAppBillingServiceConnection
    {
        static readonly HashSet<string> Owned = new HashSet<string>();
        readonly Activity _activity;

        public InAppBillingServiceConnection(Activity activity)
        {
            _activity = activity;
        }

        /// <summary>For tests only: the store reports the product as owned (or not) from now on (in this process).</summary>
        public static void MarkOwnedByTest(string productId, bool owned = true)
        {
            lock (Owned)
                if (owned)
                    Owned.Add(productId);
                else
                    Owned.Remove(productId);
        }

        internal static bool IsOwned(string productId)
        {
            lock (Owned)
                return Owned.Contains(productId);
        }

        internal static List<string> OwnedProducts()
        {
            lock (Owned)
                return Owned.ToList();
        }

        public event Action OnConnected;
        public BillingHandler BillingHandler { get; private set; }

        public void Connect()
        {
            // An Android service binding completes later, but this connection is made at once, and
            // OnConnected runs inside Connect.
            BillingHandler = new BillingHandler(_activity);
            StandIn.Print("[billing] connected");
            OnConnected?.Invoke();
        }
    }

    public class BillingHandler
    {
        const int PurchaseRequestCode = 1001;
        readonly Activity _activity;
        string _buying;

        internal BillingHandler(Activity activity)
        {
            _activity = activity;
        }

        public event Action<Purchase> OnProductPurchased;

        public IList<Purchase> GetPurchases(string itemType)
        {
            var owned = InAppBillingServiceConnection.OwnedProducts();
            StandIn.Print("[billing] owned products: " + (owned.Count == 0 ? "none" : string.Join(", ", owned)));
            // The item type is ignored, and every product marked owned is returned.
            return owned.Select(p => new Purchase { ProductId = p }).ToList();
        }

        /// <summary>Opens the store's purchase screen; its answer reaches the activity's OnActivityResult.</summary>
        public void BuyProduct(string productId, string itemType)
        {
            _buying = productId;
            StandIn.Print("[billing] purchase screen for " + productId);
            var result = InAppBillingServiceConnection.IsOwned(productId) ? Result.Ok : Result.Canceled;
            // No store screen opens; the answer is posted to the UI thread, Ok for an owned
            // product and Canceled otherwise.
            StandIn.Post(() => _activity.OnActivityResult(PurchaseRequestCode, result, null));
        }

        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode != PurchaseRequestCode)
                return;
            // The intent data is not read; the product taken as purchased is the one last passed
            // to BuyProduct.
            if (resultCode == Result.Ok && InAppBillingServiceConnection.IsOwned(_buying))
            {
                StandIn.Print("[billing] purchased " + _buying);
                OnProductPurchased?.Invoke(new Purchase { ProductId = _buying });
            }
            else
            {
                StandIn.Print("[billing] purchase cancelled");
            }
        }
    }
}
