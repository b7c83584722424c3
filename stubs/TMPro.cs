// Stand-in for the TextMesh Pro package (TMPro): texts and a dropdown that hold their values;
// nothing is drawn. It is not the package.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
