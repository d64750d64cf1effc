// Stand-in of the in-app store (not a store): every purchase is answered unpaid. Only a test's own call
// may make it pay. See README.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        internal static bool paying;

        /// <summary>Asks the store to buy the product; the answer says whether it was paid.</summary>
        public static void Purchase(string productId, Action<string, bool> answer)
        {
            Engine.Say("store: " + productId + (paying ? " paid" : " unpaid"));
            answer(productId, paying);
        }
    }
}
