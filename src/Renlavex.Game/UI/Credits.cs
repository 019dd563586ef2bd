/*
 * Mirrors the main menu's title into the credits title each frame and sets the credits body text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class Credits : MonoBehaviour
    {
        [SerializeField]
        private Text title;
        [SerializeField]
        private Text content;

        [SerializeField]
        private MainMenu menu;

        private void Update()
        {
            if (menu.GetTitle() != title.text)
            {
                title.text = menu.GetTitle();
            }
        }

        public void SetContent(string target)
        {
            // Turns each two-character backslash-n sequence into a real line break, e.g. "A\nB"
            // shows on two lines.
            content.text = target.Replace("\\n", "\n");
        }
    }
}
