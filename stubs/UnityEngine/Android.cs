// Stand-in for Unity's Java bridge and the game's Android side (not rebuilt, nor its ad network): the
// activity prints each call. A rewarded video (GameVideo1) counts as watched to its end: like the
// Android side, it sends AdSuccessCallBack with the same argument to the object named AndroidObj on
// the next frame. Version answers SetVersion there with the store channel named by the setting
// ANDROID_CHANNEL (default Other).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();

        public void Call(string methodName, params object[] args)
        {
            Debug.Log($"Android: {methodName}({string.Join(", ", args)})");
            if (methodName == "GameVideo1") Engine.Later(() => Send("AdSuccessCallBack", args[0]));
            if (methodName == "Version") Engine.Later(() => Send("SetVersion", Environment.GetEnvironmentVariable("ANDROID_CHANNEL") ?? "Other"));
        }

        static void Send(string methodName, object value)
        {
            var target = GameObject.Find("AndroidObj");
            if (target == null) Debug.Log($"Android: no object AndroidObj for {methodName}");
            else target.SendMessage(methodName, value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
