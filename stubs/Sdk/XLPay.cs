// Stand-in for the XLPay billing SDK (Alipay and WeChat Pay): a payment is answered at the next
// frame, unpaid (the player cancels); only a test's own call may set another answer.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace XLPay
{
    public class Pay
    {
        public enum PayResult { Success, Cancel, Dealing, Error }

        public delegate void PayCallback(PayResult result, int errorCode);

        /// <summary>The answer every payment gets: unpaid unless a test sets another.</summary>
        internal static PayResult answer = PayResult.Cancel;

        static Pay()
        {
            UnityEngine.PlayerLoop.onReset += () => answer = PayResult.Cancel;
        }

        public static void aliPay(string appScheme, string orderString, PayCallback callback) { Start("alipay", orderString, callback); }

        public static void wxPay(string appId, string orderString, PayCallback callback) { Start("wxpay", orderString, callback); }

        private static void Start(string method, string order, PayCallback callback)
        {
            PayResult result = answer;
            SdkTimer.Print("[pay] " + method + " order " + order);
            SdkTimer.After(0, () =>
            {
                SdkTimer.Print("[pay] " + method + " answers " + result);
                callback(result, result == PayResult.Success ? 0 : -1);
            });
        }
    }
}
