/*
 * Loading screen. Start begins loading the main scene asynchronously with activation held back.
 * Each Update moves the bar image toward the load progress by a small step. Once the bar is nearly
 * full and at least three seconds have passed since the first Update, the scene is activated.
 */
using RENLAVO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RENLAVO
{
    public class GameStoveAI : MonoBehaviour
    {
        private enum ProgressStatus
        {
            Updating,
            Done
        }

        public Transform mGameStove;

        public Transform mProgressBar;

        private AsyncOperation ao;


        private float mProgressPercent;


        private ProgressStatus mProgressStatus;

        private float mTime = -1;

        void Awake()
        {
            DDScreenShotNew.FirstCallFromScene(gameObject.scene);
        }

        private void Start()
        {
            ao = SceneManager.LoadSceneAsync("main");
            ao.allowSceneActivation = false;
        }


        private void Update()
        {
            if (mProgressStatus == ProgressStatus.Done)
                return;


            if (mTime == -1)
                mTime = Time.realtimeSinceStartup;

            mProgressPercent = ao.progress;


            var img = mProgressBar.GetComponent<Image>();
            var fillAmount = img.fillAmount;


            // Unity's progress stops at 0.9 while activation is held, so the fill is scaled by 0.9
            // to compare with it, and the write below scales it back. For example, a fill of 0.5
            // becomes 0.45; with progress 0.9 it steps to 0.46, which is written back as about
            // 0.511.
            fillAmount /= 100f / 90f;

            if (fillAmount >= 0.89f && ao.allowSceneActivation == false)
            {
                mProgressStatus = ProgressStatus.Done;
                // For example, 1.2 s elapsed schedules activation 1.8 s later. In either case,
                // Done stops further Updates.
                if (Time.realtimeSinceStartup - mTime > 3.0f)
                {
                    ao.allowSceneActivation = true;
                }
                else
                {
                    DDDelay.DelayCall(3.0f - (Time.realtimeSinceStartup - mTime), () =>
                    {
                        ao.allowSceneActivation = true;
                    });
                }
            }


            if (fillAmount < mProgressPercent)
            {
                var tempValue = fillAmount + 0.01f;
                tempValue *= 100f / 90f;

                if (tempValue > 1)
                    tempValue = 1;

                img.fillAmount = tempValue;
            }
        }
    }
}
