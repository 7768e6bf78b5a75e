using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A <c>DemoInventory</c> is a monobehaviour fulfilling purchased
    /// products for testing iOS/tvOS StoreKit
    /// </summary>
    [AddComponentMenu("")]    // Make menu invisible to user.
    public class DemoInventory : MonoBehaviour
    {
        public void Fulfill (string productId)
        {
            // Only "100.gold.coins" is rewarded; any other id, null included, is just logged.
            switch (productId) {
                case "100.gold.coins":
                    Debug.Log ("You Got Money!");
                    break;
                default:
                    Debug.Log (string.Format ("Unrecognized productId \"{0}\"", productId));
                    break;
            }
        }
    }
}
