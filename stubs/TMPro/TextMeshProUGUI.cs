// Stand-in for TextMesh Pro's UI text: holds the text a player would see.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        public string text { get; set; } = "";
    }
}
