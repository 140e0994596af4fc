/*
 * Tracks ownership of the single premium product through the InAppBillingServiceConnection made in
 * Connect. Once the connection is up, a purchase handler is attached and the owned purchases are
 * checked, so premium bought earlier is picked up at every start. Restore repeats that check.
 * BuyProduct starts a store purchase, and the activity has to pass its results to HandleBilling
 * for the purchase handler to run. Every path that finds premium ends in SetPremium.
 */
using System.Linq;
using Android.App;
using Android.Content;
using EventAggregatorPortable;
using Xamarin.InAppBilling;

namespace Elvelin.MyFarm.Droid.InAppBilling
{
    /// <summary>
    /// Buys and restores the premium version through the store. This is the only place that sets
    /// GlobalSettings.PremiumVersion, and only when the store reports premium owned.
    /// </summary>
    public class InAppBillingService
    {
        public const string PremiumProductId = "premium_version";

        private readonly Activity _activity;
        private InAppBillingServiceConnection _connection;

        public InAppBillingService(Activity activity)
        {
            _activity = activity;
        }

        public void Connect()
        {
            _connection = new InAppBillingServiceConnection(_activity);
            _connection.OnConnected += () =>
            {
                _connection.BillingHandler.OnProductPurchased += purchase =>
                {
                    if (purchase.ProductId == PremiumProductId)
                    {
                        SetPremium();
                    }
                };
                LookUpPurchases();
            };
            _connection.Connect();
        }

        public void BuyProduct()
        {
            // Connect must have finished connecting before this is called, because until then
            // _connection or its BillingHandler is null.
            _connection.BillingHandler.BuyProduct(PremiumProductId, ItemType.Product);
        }

        public void Restore()
        {
            LookUpPurchases();
        }

        public void HandleBilling(int requestCode, Result resultCode, Intent data)
        {
            // The null-conditional calls ignore results that arrive before Connect has run or
            // before the handler exists.
            _connection?.BillingHandler?.HandleActivityResult(requestCode, resultCode, data);
        }

        private void LookUpPurchases()
        {
            if (_connection.BillingHandler.GetPurchases(ItemType.Product).Any(p => p.ProductId == PremiumProductId))
            {
                SetPremium();
            }
        }

        private static void SetPremium()
        {
            GlobalSettings.PremiumVersion = true;
            EventAggregator.Instance.PublishEvent(new GlobalSettingsChanged());
            // SetPremium runs again each time premium is found, so an owner can receive these
            // events more than once.
            EventAggregator.Instance.PublishEvent(new BuyPremiumRequest(BuyPremiumEnum.PremiumBought));
        }
    }
}
