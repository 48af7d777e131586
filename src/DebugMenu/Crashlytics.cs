#if DEBUG_MENU

using Firebase.Crashlytics;

namespace DebugMenu {
    /// <summary>
    /// Debug menu page with a single entry that triggers a test crash report for Crashlytics.
    /// </summary>
    public class Crashlytics : Menu {
        protected override void Awake() {
            base.Awake();
            var send = new DebugListItem("クラッシュテスト送信", false, _ => {
                SendTestCrash();
            });

            _items.Add(send);
        }

        public override void Show() {
            base.Show();
        }

        private void SendTestCrash() {
            Firebase.Crashlytics.Crashlytics.LogException(new System.Exception("Test crash from the debug menu"));
        }
    }
}
#endif
