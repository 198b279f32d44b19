using System;
using UnityEngine;

namespace RENLAVO
{
    internal class DDPlatformUtil
    {
        public static bool HasPackage(string packageName)
        {
            bool result;
#if UNITY_ANDROID
            using (var utilClass = new AndroidJavaClass("dd.util.DDPlatformUtil"))
            {
                result = utilClass.CallStatic<bool>("HasPackage", packageName);
            }
#else
            result = false;
#endif
            return result;
        }

        public static bool StartPackage(string packageName,
            string mainActivity = "com.unity3d.player.UnityPlayerActivity")
        {
            bool result;
#if UNITY_ANDROID
            using (var utilClass = new AndroidJavaClass("dd.util.DDPlatformUtil"))
            {
                result = utilClass.CallStatic<bool>("StartPackage", packageName, mainActivity);
            }
#else
            result = false;
#endif
            return result;
        }

        public static void MoveUnityAppToBack()
        {
#if UNITY_ANDROID
            using (var utilClass = new AndroidJavaClass("dd.util.DDPlatformUtil"))
            {
                utilClass.CallStatic("MoveUnityAppToBack");
            }
#endif
        }

        public static bool HasSchema(string schemaName)
        {
            return false;
        }

        public static bool OpenSchema(string schemaName)
        {
            return false;
        }



        public static string GetAdmobDeviceID()
        {
            try
            {
                #if UNITY_ANDROID
                using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var act = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        using (var resolver = act.Call<AndroidJavaObject>("getContentResolver"))
                        using (var secureClass = new AndroidJavaClass("android.provider.Settings$Secure"))
                        {
                            string str = secureClass.GetStatic<string>("ANDROID_ID");
                            string phoneID = secureClass.CallStatic<string>("getString", new object[]
                            {
                                resolver,
                                str
                            });

                            return phoneID;
                        }
                    }
                }
                #else
                    return string.Empty;
                #endif
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
