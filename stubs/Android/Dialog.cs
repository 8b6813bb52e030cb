// Stand-in for com.gardero.dialogboxforunity.Dialog, the Java plugin that shows the game's native
// Android dialogs (progress, exit confirmation, rate-before-you-go, share chooser) and writes the
// pro-version key file. The device's user answers the open dialog by a button's text (answer);
// every answer first sends clickPlay to NativeListener, then the button's message. Dialogs may be
// opened from a worker thread (the game's Dialog class), so the shared state is locked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using android.app;
using UnityEngine;

namespace com.gardero.dialogboxforunity
{
    public class Dialog
    {
        private const string Listener = "NativeListener";

        /// <summary>Button texts of the rate-before-you-go dialog (showAndroidDialog).</summary>
        public const string RateButton = "rate";
        public const string ExitButton = "exit";
        public const string CancelButton = "cancel";

        private const string RateQuestion = "Do you enjoy Hunter? Please rate it before you go.";

        private class Shown
        {
            public string Title;
            public string[] Buttons;
            public Action<int> OnAnswer;
        }

        private static readonly object gate = new object();

        // Alert dialogs stack as on the device: a newer one covers the older, and answering the
        // top one uncovers the next.
        private static readonly List<Shown> dialogs = new List<Shown>();

        // The progress dialog has no buttons and is closed only by hideProgressDialog.
        private static bool progressShown;

        /// <summary>
        /// Title of the dialog the user sees on top, or null when no dialog waits for an answer.
        /// </summary>
        public static string openDialog
        {
            get
            {
                lock (gate)
                {
                    return dialogs.Count == 0 ? null : dialogs[dialogs.Count - 1].Title;
                }
            }
        }

        /// <summary>Whether a progress dialog is on screen.</summary>
        public static bool progressShowing
        {
            get
            {
                lock (gate)
                {
                    return progressShown;
                }
            }
        }

        // A new run of the player starts with no dialog.
        internal static void Reset()
        {
            lock (gate)
            {
                dialogs.Clear();
                progressShown = false;
            }
        }

        /// <summary>
        /// The user presses the button with this text on the dialog on top (exact text, else the
        /// same text in any case). False when no dialog is open or it has no such button.
        /// </summary>
        public static bool answer(string buttonText)
        {
            Shown shown;
            int index;
            lock (gate)
            {
                if (dialogs.Count == 0 || buttonText == null)
                {
                    return false;
                }
                shown = dialogs[dialogs.Count - 1];
                string wanted = buttonText.Trim();
                index = Array.FindIndex(shown.Buttons, b => b == wanted);
                if (index < 0)
                {
                    index = Array.FindIndex(shown.Buttons, b => string.Equals(b, wanted, StringComparison.OrdinalIgnoreCase));
                }
                if (index < 0)
                {
                    return false;
                }
                dialogs.RemoveAt(dialogs.Count - 1);
                Engine.Print("dialog: answered \"" + shown.Buttons[index] + "\"");
            }
            Send("clickPlay");
            shown.OnAnswer(index);
            return true;
        }

        public static int showProgressDialog(Activity activity)
        {
            lock (gate)
            {
                progressShown = true;
                Engine.Print("dialog: progress");
            }
            return 0;
        }

        public static int showMessageProgressDialog(Activity activity, string text)
        {
            lock (gate)
            {
                progressShown = true;
                Engine.Print("dialog: progress \"" + text + "\"");
            }
            return 0;
        }

        public static int hideProgressDialog()
        {
            lock (gate)
            {
                if (progressShown)
                {
                    progressShown = false;
                    Engine.Print("dialog: progress closed");
                }
            }
            return 0;
        }

        public static int hideProgressDialog(Activity activity)
        {
            return hideProgressDialog();
        }

        /// <summary>
        /// The exit confirmation: yes sends exitTask, no just closes it.
        /// </summary>
        public static int showDoYouWantToExitDialog(Activity activity, string question, string yes, string no)
        {
            Open(question, new[] { yes, no }, index =>
            {
                if (index == 0)
                {
                    Send("exitTask");
                }
            });
            return 0;
        }

        /// <summary>
        /// The menu's rate-before-you-go dialog: rate sends saveGameHasBeenRatedTask, exit sends
        /// callExitButtonRun, cancel just closes it.
        /// </summary>
        public static int showAndroidDialog(Activity activity)
        {
            Open(RateQuestion, new[] { RateButton, ExitButton, CancelButton }, index =>
            {
                if (index == 0)
                {
                    Send("saveGameHasBeenRatedTask");
                }
                else if (index == 1)
                {
                    Send("callExitButtonRun");
                }
            });
            return 0;
        }

        /// <summary>
        /// Offline (no network interface of this machine is up): shows the no-connection message and
        /// returns 0. Online: writes the picture to path and opens the chooser titled shareUsing
        /// (leaderboard sends showLeaderboardTask, socialNetworks shares the message, score and
        /// picture), and returns 1.
        /// </summary>
        public static int checkConnectionAndShare(Activity activity, string internet, string checkconnection,
                                                  string shareUsing, string leaderboard, string socialNetworks,
                                                  string share, int score, string message, string path, byte[] bytes)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                Engine.Print("dialog: message \"" + internet + "\" \"" + checkconnection + "\"");
                return 0;
            }
            File.WriteAllBytes(path, bytes);
            Open(shareUsing, new[] { leaderboard, socialNetworks }, index =>
            {
                if (index == 0)
                {
                    Send("showLeaderboardTask");
                }
                else
                {
                    Engine.Print("share: \"" + share + "\" message \"" + message + "\" score " + score + " picture " + path);
                }
            });
            return 1;
        }

        /// <summary>
        /// Writes the key file at path only when purchased is true, then tells the game whether the
        /// key file exists (initProVersion "true" or "false"). Never writes a key otherwise.
        /// </summary>
        public static int createProFile(Activity activity, string path, string folder, string app, string file, bool purchased)
        {
            if (purchased)
            {
                File.WriteAllText(path, app + " pro\n");
            }
            bool exists = File.Exists(path);
            Send("initProVersion", exists ? "true" : "false");
            return exists ? 1 : 0;
        }

        private static void Open(string title, string[] buttons, Action<int> onAnswer)
        {
            Shown shown = new Shown();
            shown.Title = title;
            shown.Buttons = buttons;
            shown.OnAnswer = onAnswer;
            lock (gate)
            {
                dialogs.Add(shown);
                string line = "dialog: \"" + title + "\"";
                foreach (string button in buttons)
                {
                    line += " [" + button + "]";
                }
                Engine.Print(line);
            }
        }

        private static void Send(string method)
        {
            Send(method, "");
        }

        private static void Send(string method, string message)
        {
            com.unity3d.player.UnityPlayer.UnitySendMessage(Listener, method, message);
        }
    }
}
