#if DEBUG_MENU

using Cysharp.Threading.Tasks;

namespace DebugMenu
{
    public class MasterData : Menu
    {
        private DebugItem _masterEnv;
        private DebugItem _masterVer;
        protected override void Awake()
        {
            base.Awake();
            // Passes an empty environment, so the download does not pick a specific one.
            var download = new DebugListItem("MasterDataの取更新をチェックする", false, (_) => { DownloadMasterData(string.Empty); });
            var apply = new DebugListItem("ダウンロードしたMasterDataをロードして反映する", false, _ =>
            {
                GR.TableUtil.Instance.Apply();
            });
            var resetvers = new DebugListItem("MasterDataVersionをリセットする", false, _ =>
            {
                GR.TableUtil.Instance.ResetVersion();
            });
            var destroy = new DebugListItem("ダウンロードファイルの破棄", false, _ =>
            {
                GR.TableUtil.Instance.DeleteFiles();
            });

            _items.Add(download);
            _items.Add(apply);
            _items.Add(resetvers);
            _items.Add(destroy);

            // Header rows start with empty text and are filled by the UpdateText calls.
            _masterEnv = new DebugItem("", EnumFont.Normaltext16PixcelLineSpacing16Stroke, false) { IsHeader = true };
            _masterVer = new DebugItem("", EnumFont.Normaltext16PixcelLineSpacing16Stroke, false) { IsHeader = true };
            // The chosen environment takes effect only after a restart, as the label says.
            _masterEnv.UpdateText($"現在の設定値: {DebugService.MasterEnv}， 再起動後に適用");
        }

        public override void Show()
        {
            base.Show();
        }

        private void SetMasterEnv()
        {
            _masterEnv.UpdateText($"現在の設定値: {DebugService.MasterEnv}, 再起動後に適用");
        }

        private void SetMasterVersion()
        {
            // Shows the user's current master version as reported by GetVersions.
            _masterVer.UpdateText($"ユーザーのMaster Version: {GetVersions()}");
        }

        private void DownloadMasterData(string env)
        {
            StartCoroutine(GR.TableUtil.Instance.Download());
        }

        private string GetVersions()
        {
            return GR.TableUtil.Instance.GetVersions();
        }
    }
}
#endif
