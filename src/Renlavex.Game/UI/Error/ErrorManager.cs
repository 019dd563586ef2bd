/*
 * Reports a fatal error by storing the message in a static, loading the Error scene and throwing
 * so the caller stops. When that scene starts, the stored message is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

namespace Renlavex.UI
{
    public class ErrorManager : MonoBehaviour
    {
        public static string ErrorMessage { get; private set; }

        public static void Error(string message)
        {
            ErrorMessage = message;

            SceneManager.LoadScene("Error");

            // The throw ends the caller at once; the static message outlives the scene change and
            // is read by Start.
            throw new Exception(message);
        }

        void Start()
        {
            GameObject.Find("Message").GetComponent<Text>().text = ErrorMessage;
        }
    }
}
