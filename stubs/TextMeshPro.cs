// Stand-in for TextMesh Pro's text and input field: they hold their text; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
    }

    public class TMP_InputField : Selectable
    {
        public string text = "";
    }
}
