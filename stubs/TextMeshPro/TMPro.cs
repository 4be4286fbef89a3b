// Stand-in for TextMesh Pro (TMPro): the text components (TMP_Text, TextMeshPro in the world,
// TextMeshProUGUI on a canvas) and TMP_Dropdown's selected value. `screen` prints the text, and for a
// dropdown the index of its selected option.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public virtual string text { get; set; } = "";
        protected internal override string ScreenText() => text;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public int value { get; set; }
        protected internal override string ScreenText() => value.ToString();
    }
}
