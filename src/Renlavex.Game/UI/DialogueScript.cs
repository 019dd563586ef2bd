/*
 * Runs a conversation panel with a left and right portrait and a scrolling list of lines. AddLine
 * splits a message from any trailing [key|text] options, queues a label for each, and NextLine
 * dequeues them, highlighting the speaker's box and passing each to SetText. Update advances text
 * on every second frame and lets the Skip button finish a line. Choosing an option label sends its
 * key through Selected. Show(false) restores portrait layers, clears all lines and swaps in fresh
 * render textures.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI
{
    public class DialogueScript : MonoBehaviour
    {

        const string _main = "Dialogue";
        const string _lines = "Scroller";
        const string _left = "Left";
        const string _right = "Right";


        public bool active { get; private set; }

        /// <summary>
        /// Rate used by SetText to work out how many characters are owed since NewDialog reset the
        /// clock.
        /// </summary>
        private const int lettersPerSecond = 75;
        private int writtenLetters;
        
        private float startWriteTime;

        public class Dialog
        {
            public string key { get; set; }
            public string message { get; set; }
            public GameObject line { get; set; }
            public GameObject label { get; set; }
            internal bool isTyping
            {
                get
                {
                    return false;
                }
            }
           
            public void Set()
            {
                // Moves one character from message to the label; message must not be empty, or
                // indexing throws.
                label.GetComponent<Text>().text += message[0].ToString();
                message = message.Substring(1);
            }

            public void Skip()
            {
                label.GetComponent<Text>().text += message;
                message = string.Empty;
            }
        }

        private GameObject mainUI;
        private GameObject leftUI;
        private GameObject rightUI;
        private GameObject linesUI;

        private string speaker;


        private string leftName
        {
            get
            {
                return left == null ? string.Empty : left.name;
            }
        }

        private string rightName
        {
            get
            {
                return right == null ? string.Empty : right.name;
            }
        }


        /// <summary>
        /// Lazy setup runs on the first read of initialized, so every public entry point reads it
        /// before touching prefabs, the queue or the UI references.
        /// </summary>
        private bool _initialized;
        private bool initialized
        {
            get
            {
                if (!_initialized)
                {
                    _initialized = true;
                    linePrefab = PrefabManager.Get("Line");
                    labelPrefab = PrefabManager.Get("Label");

                    dialogs = new Queue<Dialog>();

                    // Results come back in argument order, which the four assignments below rely
                    // on.
                    GameObject[] uIs = this.gameObject.Find(_main, _lines, _left, _right);

                    mainUI = uIs[0];
                    linesUI = uIs[1];
                    leftUI = uIs[2];
                    rightUI = uIs[3];
                }
                // Always true; callers test it only to trigger the setup above.
                return true;
            }
        }

        private GameObject linePrefab;
        private GameObject labelPrefab;

        public void SetSpeaker(GameObject speaker)
        {
            if (initialized)
            {
                this.speaker = speaker.name;
            }
        }

        public RenderTexture leftMat;
        public RenderTexture rightMat;
        private GameObject left;
        private GameObject right;

        public RenderTexture leftTexture;
        public RenderTexture rightTexture;

        public RawImage leftImage;
        public RawImage rightImage;
        private Dialog dialog;
        private int defaultLayerLeft;
        private int defaultLayerRight;
        private float counter;
        private Queue<Dialog> dialogs;


        public void SetLeft(GameObject left)
        {
            if (initialized)
            {
                // left.name below is read without a null check, so callers must pass an object.
                this.left = left == null ? null : left;
                leftUI.GetComponentInChildren<Text>().text = left.name;
            }
        }

        public void SetRight(GameObject right)
        {
            if (initialized)
            {
                this.right = right == null ? null : right;
                rightUI.GetComponentInChildren<Text>().text = right.name;
            }
        }

        public void Show(bool showing = true)
        {
            if (initialized)
            {
                // Portraits are handled before Clear runs, because Clear nulls left and right and
                // their saved layers could no longer be handed back to ClearFocus.
                ShowSpeaker(showing);
                ShowHearer(showing);

                active = showing;
                gameObject.transform.GetChild(0).gameObject.SetActive(showing);
                gameObject.transform.GetChild(1).gameObject.SetActive(showing);

                if (CameraControl.Target != null)
                {
                    // Only set while the camera control has a target; otherwise the canvas keeps
                    // its previous camera.
                    gameObject.transform.GetChild(0).GetComponent<Canvas>().worldCamera = CameraControl.MainCamera;
                }
                
                if (!showing)
                {
                    Clear();

                    // Releasing and replacing each texture with one of the same size and depth,
                    // then rebinding the RawImage, makes the next conversation start from a blank
                    // portrait.
                    leftTexture.Release();
                    leftTexture = new RenderTexture(leftTexture.width, leftTexture.height, leftTexture.depth);
                    leftImage.texture = leftTexture;

                    rightTexture.Release();
                    rightTexture = new RenderTexture(rightTexture.width, rightTexture.height, rightTexture.depth);
                    rightImage.texture = rightTexture;
                }
            }
        }

        public void Clear()
        {
            dialog = null;
            speaker = null;
            left = null;
            right = null;
            // Destroy takes effect after the current frame, so childCount does not shrink while
            // this loop runs.
            for (int i = 0; i < linesUI.transform.childCount; i++)
            {
                Destroy(linesUI.transform.GetChild(i).gameObject);
            }
        }

        internal void ShowSpeaker(bool show)
        {
            if (left != null)
            {
                if (show)
                {
                    // The layer is saved before rendering so hiding can pass it back to
                    // ClearFocus.
                    defaultLayerLeft = left.layer;
                    FocusCamera camera = left.Entity().Render;
                    if (camera)
                    {
                        camera.Render(leftTexture, true);
                    }
                }
                else
                {
                    left.ClearFocus(defaultLayerLeft);
                    leftUI.GetComponentInChildren<Text>().text = "";
                }
            }
        }

        internal void ShowHearer(bool show)
        {
            if (right != null)
            {
                if (show)
                {
                    defaultLayerRight = right.layer;
                    FocusCamera camera = right.Entity().Render;
                    if (camera)
                    {
                        camera.Render(rightTexture, false);
                    }
                }
                else
                {
                    right.ClearFocus(defaultLayerRight);
                    rightUI.GetComponentInChildren<Text>().text = "";
                }
            }
        }

        internal void AddLine(string msg)
        {
            if (initialized)
            {
                string ops = null;
                // Everything from the first '[' on is treated as options, e.g. "Pick one
                // [a|Yes][b|No]" queues "Pick one " and then labels keyed a and b showing Yes and
                // No.
                if (msg.IndexOf("[") != -1)
                {
                    msg = ExtractOptions(msg, out ops);
                }

                dialogs.Enqueue(NewDialog(msg));
                if (ops != null)
                {
                    foreach (KeyValuePair<string, string> option in getOptions(ops))
                    {
                        dialogs.Enqueue(NewDialog(option.Value, option.Key));
                    }
                }


                // A new line is pulled from the queue only when nothing is showing or the current
                // line has finished.
                if (dialog == null || !dialog.isTyping)
                {
                    NextLine();
                }
            }
        }

        private string ExtractOptions(string msg, out string ops)
        {
            ops = msg.Substring(msg.IndexOf("["));
            return msg.Remove(msg.IndexOf("["));
        }

        private Dictionary<string, string> getOptions(string msg)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            // Each match needs a bracket holding two pipe-free parts split by '|'; bracketed text
            // without a pipe is skipped.
            string pattern = @"\[([^\|]+)\|([^\|]+)\]";
            foreach (Match m in Regex.Matches(msg, pattern))
            {
                // Both parts are trimmed; a repeated key makes Add throw.
                dict.Add(m.Groups[1].Value.Trim(), m.Groups[2].Value.Trim());
            }

            return dict;
        }

        private Dialog NewDialog(string message, string key = null)
        {
            Dialog d = new Dialog();

            d.line = Instantiate(linePrefab, linesUI.transform);
            d.message = message;
            d.label = Instantiate(labelPrefab, d.line.transform);
            if (key == null)
            {
                if (speaker != null)
                {
                    // Plain lines are prefixed with the speaker, e.g. speaker "Guard" and "Halt"
                    // give "Guard: Halt"; option lines never are.
                    d.message = string.Format("{0}: {1}", speaker, d.message);
                }
            }
            else
            {
                d.key = key;
                // The label's name carries the key, which DialogButton passes to Selected on
                // click.
                d.label.name = key;
                d.label.AddComponent<DialogButton>();
                d.label.GetComponent<Text>().color = Color.blue;
            }
            d.label.GetComponent<Text>().text = d.message;

            // Each new dialog resets the typing clock and letter count used by SetText.
            startWriteTime = Time.time;
            writtenLetters = 0;

            return d;
        }

        private void NextLine()
        {
            if (dialogs.Count > 0)
            {
                dialog = dialogs.Dequeue();
                SetColors(speaker);
                SetText();
                // Resetting counter makes the next Update skip SetText for one frame.
                counter = 0;
            }
            else
            {
                dialog = null;
            }
        }

        private void SetColors(string speaker)
        {
            Transform l = leftUI.transform.Find("LeftBox");
            Transform r = rightUI.transform.Find("RightBox");
            // The box whose name matches the speaker turns blue with white text and the other
            // white with black; when neither matches, the colors stay as they were.
            if (speaker == leftName)
            {
                l.GetComponent<Image>().color = Color.blue;
                l.GetComponentInChildren<Text>().color = Color.white;
                r.GetComponent<Image>().color = Color.white;
                r.GetComponentInChildren<Text>().color = Color.black;
            }
            else if (speaker == rightName)
            {
                r.GetComponent<Image>().color = Color.blue;
                r.GetComponentInChildren<Text>().color = Color.white;
                l.GetComponent<Image>().color = Color.white;
                l.GetComponentInChildren<Text>().color = Color.black;
            }
        }

        private void SetText()
        {
            if (dialog.isTyping)
            {
                // Characters owed are elapsed seconds times 75, e.g. 0.2 s owes 15, so Set runs
                // until 15 have been written or the line reports it is done.
                float letters = (Time.time - startWriteTime) * lettersPerSecond;
                while (dialog.isTyping && writtenLetters < letters)
                {
                    dialog.Set();
                    writtenLetters++;
                }
            }
            else
            {
                NextLine();
            }
        }

        private void Update()
        {
            if (dialog != null)
            {
                if (UnityEngine.Input.GetButtonUp("Skip"))
                {
                    dialog.Skip();
                }

                // counter toggles between 0 and 1, so SetText runs only on every second frame;
                // after NextLine it waits one frame first.
                if (counter == 0)
                {
                    counter = 1;
                    return;
                }
                else if (counter == 1)
                {
                    counter = 0;
                }

                SetText();
            }
        }

        public void Selected(string text)
        {
            // E.g. choosing option key a sends "input Selected a".
            Api.Messenger.Upload("input Selected " + text);
        }


    }
}
