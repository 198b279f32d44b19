using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// Vibrates the device.
    /// </summary>
    public static class DDVibrator
    {
        /// <summary>
        /// Vibrates for the given milliseconds on Android; elsewhere the platform's default vibration.
        /// </summary>
        public static void Vibrate毫秒(long aMilliseconds)
        {
#if UNITY_ANDROID
            using (AndroidJavaClass tempPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject tempActivity = tempPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            using (AndroidJavaObject tempVibrator = tempActivity.Call<AndroidJavaObject>("getSystemService", "vibrator"))
            {
                tempVibrator.Call("vibrate", aMilliseconds);
            }
#else
            Handheld.Vibrate();
#endif
        }
    }
}
