using CalveNor.Shared.Data;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace CalveNor.Shared.Utils
{
    internal class ApplicationUtil
    {
        internal static void SafeQuit()
        {
            // 안전적으로 유니티 어플리케이션 종료
            Application.Quit();
        }

        internal static void CheckInternetConnection(Action<bool> callback)
        {
            ManagerCoroutine.StartCoroutine(Definitions.MANAGER_COROUTINE_POPUP, CheckInternetConnectionCo(callback));
        }

        private static IEnumerator CheckInternetConnectionCo(Action<bool> callback)
        {
            // 인터넷 연결 상태 확인
            using (UnityWebRequest www = UnityWebRequest.Get("https://www.google.com"))
            {
                www.timeout = 3;

                yield return www.SendWebRequest();

                callback(www.result == UnityWebRequest.Result.Success);
            }
        }

        internal static int GetAndroidSDKVersion()
        {
#if UNITY_ANDROID
            using (AndroidJavaClass buildClass = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                return buildClass.GetStatic<int>("SDK_INT");
            }
#else
            return 0;
#endif
        }
    }
}
