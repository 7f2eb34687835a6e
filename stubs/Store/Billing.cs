// Stand-in for the app store's billing service (the in-app purchase of the full game). It answers
// unpaid and refuses every purchase request; only a test's own call to SetPaidForTest marks the
// game as bought.
using System;

namespace Store
{
    public static class Billing
    {
        static bool paid;

        public static bool IsPaid
        {
            get { return paid; }
        }

        // Refused here: the result is false unless already paid.
        public static void Purchase(Action<bool> onResult)
        {
            if (onResult != null) onResult(paid);
        }

        // For tests only.
        public static void SetPaidForTest(bool value)
        {
            paid = value;
        }
    }
}
