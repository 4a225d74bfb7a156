// Part of the stand-in for the Unity engine: the game's Android activity (the Java side of the scripts' plug-in calls), answering from settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// What AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic("currentActivity") wraps.
    /// It answers queries from settings (environment variables, plain defaults):
    /// ANDROID_VERSION_NAME (1.7), ANDROID_VERSION_CODE (9), ANDROID_CHANNEL_ID (Shenbao),
    /// ANDROID_MOBILE_TYPE (1), ANDROID_MUSIC_ENABLED (1), ANDROID_SHOW_ALL_SHARE (false); and after
    /// Init it sends ServerControl its config "idg;secret;url;dbEnv" from SERVER_IDG, SERVER_SECRET,
    /// SERVER_CONTROL_URL and SERVER_DB_ENV (defaults: the placeholders of ServerControl, PRD).
    /// Answers go as Java's UnitySendMessage does: delivered at the start of the next frame.
    /// </summary>
    public class AndroidActivity
    {
        /// <summary>Billing answers success only when a test sets this; otherwise a carrier failure (unpaid).</summary>
        public static bool BillingSucceeds;
        /// <summary>Every call the scripts made on the activity, as "Name(arg, ...)".</summary>
        public static readonly List<string> Calls = new List<string>();

        private static AndroidActivity current;
        private string receiverName;
        private string receiveMethod;

        internal static AndroidActivity Current
        {
            get { return current ?? (current = new AndroidActivity()); }
        }

        /// <summary>Java's UnityPlayer.UnitySendMessage: GameObject.Find(objectName).SendMessage(methodName, message) next frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.javaMessages.Enqueue(new string[] { objectName, methodName, message });
        }

        internal static void Record(string name, object[] args)
        {
            Calls.Add(name + "(" + string.Join(", ", args) + ")");
        }

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        #region Billing
        /// <summary>Keeps who receives purchase answers, then sends ServerControl its config.</summary>
        public void Init(string objectName, string method)
        {
            receiverName = objectName;
            receiveMethod = method;
            UnitySendMessage("ServerControl", "CallBackJava", Setting("SERVER_IDG", "YOUR_APP_ID") + ";"
                + Setting("SERVER_SECRET", "YOUR_SECRET_KEY") + ";"
                + Setting("SERVER_CONTROL_URL", "http://api.example/1.6/manager_channel_name.php") + ";"
                + Setting("SERVER_DB_ENV", "PRD"));
        }

        /// <summary>Answers "SUCCESS;0;id" when BillingSucceeds, else the carrier failure "FAIL;-2;id".</summary>
        public void Billing(string id)
        {
            if (receiverName != null)
                UnitySendMessage(receiverName, receiveMethod, (BillingSucceeds ? "SUCCESS;0;" : "FAIL;-2;") + id);
        }

        public void Billing(string id, int count)
        {
            Billing(id);
        }

        public void SetPayChannelID(int payChannel)
        {
        }
        #endregion

        #region Queries
        public int isMusicEnabled()
        {
            return int.Parse(Setting("ANDROID_MUSIC_ENABLED", "1"));
        }

        public int GetMobileType()
        {
            return int.Parse(Setting("ANDROID_MOBILE_TYPE", "1"));
        }

        public string GetVersionName()
        {
            return Setting("ANDROID_VERSION_NAME", "1.7");
        }

        public int GetVersionCode()
        {
            return int.Parse(Setting("ANDROID_VERSION_CODE", "9"));
        }

        public string GetChannelID()
        {
            return Setting("ANDROID_CHANNEL_ID", "Shenbao");
        }

        public bool ShowAllShare()
        {
            return bool.Parse(Setting("ANDROID_SHOW_ALL_SHARE", "false"));
        }
        #endregion

        #region Screens of the Java side (recorded only, but Exit)
        /// <summary>A channel with no exit screen of its own hands back to the game's exit prompt.</summary>
        public void Exit()
        {
            UnitySendMessage("InitPanel", "DefaultExit", "");
        }

        public void More()
        {
        }

        public void ShowBaiduPause()
        {
        }

        public void BZLoading()
        {
        }

        public void YKLoading()
        {
        }

        public void ChangeNum()
        {
        }

        public void InitWebView(string objectName, string method)
        {
        }

        public void OpenURL(string url)
        {
        }
        #endregion

        #region Share: each answers FinishPanelLogic.OnSharedCallback on the finish panel
        public void ShareWeixin()
        {
            Shared();
        }

        public void ShareWeixinCIRCLE()
        {
            Shared();
        }

        public void ShareQQZone()
        {
            Shared();
        }

        public void ShareSina()
        {
            Shared();
        }

        public void ShareTencentWB()
        {
            Shared();
        }

        private void Shared()
        {
            UnitySendMessage("FinishPanel", "OnSharedCallback", "SUCCESS");
        }
        #endregion
    }
}
