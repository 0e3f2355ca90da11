/*
 * Shows the about text from the payment SDK each time the view is enabled; the close button and
 * the back press both close it by name.
 */
using UnityEngine;


public class AboutView : BaseTweenView {
		public const string Name = "AboutView";

        public UILabel content;

        void OnEnable()
        {
            content.text = PaymentManager.instance.paymentSdk.getAbout();
        }

        public void OnClose()
        {
            UIManager.CloseView(Name);
        }

        protected override void OnBack()
        {
            OnClose();
        }
}
