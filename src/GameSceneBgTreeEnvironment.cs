using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The background: its camera goes on with the snake and places trees and grass beside the way; the ones left far
/// behind go back to the pool.
/// </summary>
public class GameSceneBgTreeEnvironment : MonoBehaviour
{
    public Transform mCamera;
    public float mSpacing = 6;
    public float mAhead = 40;
    private float mNextZ;
    private bool mIsStop;
    private readonly List<BGTree> mTrees = new List<BGTree>();

    void Update()
    {
        if (mIsStop || GamePref.sInstance.mGameState != GamePref.GameState.PlayGame)
            return;

        mCamera.Translate(Vector3.forward * GamePref.sInstance.mSnakeMoveSpeed * Time.deltaTime, Space.World);
        while (mNextZ < mCamera.position.z + mAhead)
        {
            // Trees and grass swap sides at each step.
            float tempSide = mTrees.Count % 4 == 0 ? 1 : -1;
            Place(GamePool.SpawnBGTree_背景树(this), 9 * tempSide);
            Place(GamePool.SpawnBGTree_背景草(this), -4 * tempSide);
            mNextZ += mSpacing;
        }

        for (int i = mTrees.Count - 1; i >= 0; i--)
        {
            if (mTrees[i].transform.position.z < mCamera.position.z - mAhead)
            {
                mTrees[i].Despawn();
                mTrees.RemoveAt(i);
            }
        }
    }

    private void Place(BGTree aTree, float aX)
    {
        aTree.transform.position = new Vector3(aX, 0, mNextZ);
        mTrees.Add(aTree);
    }

    /// <summary>
    /// Stops the camera and the planting, at the end of the run.
    /// </summary>
    public void CameraStop()
    {
        mIsStop = true;
    }
}
