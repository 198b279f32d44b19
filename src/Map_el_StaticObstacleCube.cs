using RENLAVO;
using UnityEngine;

/// <summary>
/// One cube of a breakable obstacle.
/// </summary>
public class Map_el_StaticObstacleCube : MonoBehaviour
{
    public Map_el_StaticObstacle ms;

    /// <summary>
    /// The explosion, in the cube's own colour, where it is.
    /// </summary>
    public void PlayParticleCubeBoom()
    {
        this.Spawn_碎块粒子(GetComponent<Renderer>().material.color).transform.position = transform.position;
    }

    /// <summary>
    /// The broken cube's reward, at random: one coin, or one energy (a green drum's 10 oil, up to 100).
    /// </summary>
    public void Func_获得一个金币或者一个能量()
    {
        if (Random.Range(0, 2) == 0)
        {
            GamePref.sInstance.mCoinCount += 1;
            DDEvent.SendEvent(GameEventType.ChangeCoin_修改金币的个数, null);
            this.SpawnUIGold_ui金币();
        }
        else
        {
            GamePref.sInstance.mOilMassNumber = Mathf.Min(GamePref.sInstance.mOilMassNumber + 10, 100);
        }
    }
}
