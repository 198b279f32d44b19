using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One node of the snake's body. Each step it records its pose; a node with a leader first takes the pose its
/// leader had mFollowDelay records ago, so the body trails the head along the same path.
/// </summary>
public class SnakeFollow : MonoBehaviour
{
    public SnakeFollow mLeader;
    public int mFollowDelay = 5;
    private readonly List<Vector3> mPositions = new List<Vector3>();
    private readonly List<Quaternion> mRotations = new List<Quaternion>();

    /// <summary>
    /// Follows the leader's recorded pose, then records this node's own.
    /// </summary>
    public void RecordFollow()
    {
        if (mLeader != null && mLeader.mPositions.Count > 0)
        {
            int tempIndex = Mathf.Max(0, mLeader.mPositions.Count - 1 - mFollowDelay);
            transform.position = mLeader.mPositions[tempIndex];
            transform.rotation = mLeader.mRotations[tempIndex];
        }

        mPositions.Add(transform.position);
        mRotations.Add(transform.rotation);
        if (mPositions.Count > mFollowDelay + 1)
        {
            mPositions.RemoveAt(0);
            mRotations.RemoveAt(0);
        }
    }

    /// <summary>
    /// Makes a new node that follows this one, listed right after this node's body; a node that followed this
    /// one follows the new node instead.
    /// </summary>
    public void CreatFollowSnake()
    {
        var tempNode = new GameObject("SnakeBody");
        tempNode.transform.parent = transform.parent;
        tempNode.transform.position = transform.position;
        tempNode.transform.rotation = transform.rotation;
        var tempFollow = tempNode.AddComponent<SnakeFollow>();
        tempFollow.mLeader = this;
        tempFollow.mFollowDelay = mFollowDelay;

        var tempBody = new GameObject("Body");
        tempBody.transform.parent = tempNode.transform;
        tempBody.transform.localPosition = Vector3.zero;
        tempBody.AddComponent<MeshRenderer>();

        List<GameObject> tempSnake = transform.parent.GetComponent<SnakeParent>().GetSnake();
        int tempIndex = tempSnake.FindIndex(aBody => aBody.transform.parent == transform);
        if (tempIndex + 1 < tempSnake.Count)
        {
            tempSnake[tempIndex + 1].transform.parent.GetComponent<SnakeFollow>().mLeader = tempFollow;
        }

        tempSnake.Insert(tempIndex + 1, tempBody);
    }
}
