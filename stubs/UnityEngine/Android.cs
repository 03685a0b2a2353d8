// Stand-in for the Android device: the current activity answers the getters with the values the
// host has set and throws where none is set; its billing and ad parts answer as a service with no
// money, through messages to GameSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static Dictionary<string, object> m_Answers = new Dictionary<string, object>();   // 宿主设置的应答

        public T Call<T>(string methodName, params object[] args)
        {
            if (!m_Answers.ContainsKey(methodName)) throw new Exception("no device: " + methodName);
            return (T)Convert.ChangeType(m_Answers[methodName], typeof(T));
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android: " + methodName + "(" + string.Join(",", args) + ")");
            GameObject system = GameObject.Find("GameSystem");
            if (methodName == "Pay") system.SendMessage("OnPayFinish", "1");
            else if (methodName == "Order") system.SendMessage("OrderBack", "0," + args[0]);
            else if (methodName == "Exchange") system.SendMessage("ExchangeBack", "0");
            else if (methodName == "PlayAds") system.SendMessage("OnCloseAdvertising", "");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static AndroidJavaObject s_Activity = new AndroidJavaObject();

        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return (T)(object)(fieldName == "currentActivity" ? s_Activity : null); }
    }
}
