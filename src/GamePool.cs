/*
 * Extension methods that wrap the DDPool object pool in named shortcuts. Despawn hands any
 * component's or object's transform back to the pool, and the audio helpers spawn pooled
 * AudioSources by a fixed key. The effect and element helpers spawn into the scene of the calling
 * component, taken from its gameObject.scene, then fetch the needed component from the spawned
 * object. Each spawn helper returns whatever that component lookup yields, so callers get null
 * when the pooled prefab lacks the component.
 */
using RENLAVO;
using UnityEngine;

public static class GamePool
{
    /// <summary>
    /// Both overloads go through the transform, so despawning a component returns its whole
    /// GameObject to the pool, not just that component.
    /// </summary>
    public static void Despawn(this Component aComponent) 
        => DDPool.Despawn(aComponent.transform);
    public static void Despawn(this GameObject aGameObject) 
        => DDPool.Despawn(aGameObject.transform);

    /// <summary>
    /// Music is started by its pool key, but StopMusic takes no key, so the stop call is not tied
    /// to this particular track.
    /// </summary>
    public static void PlayBackGroundAudio背景音乐()=> DDPool.PlayMusic("PlayAudio_背景音乐", true,true);
    public static void StopBackGroundAudio背景音乐() => DDPool.StopMusic();





    #region 播放特定音乐；
    /// <summary>
    /// The receiver is never read in these audio helpers. Unlike the effect helpers, they pass no
    /// scene, and each key is the method's suffix with PlayAudio_ in front of it.
    /// </summary>
    public static AudioSource SpawnPlayAudio_按钮声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_按钮声音");
    public static AudioSource SpawnPlayAudio_吃到油箱的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_吃到油箱的声音");
    public static AudioSource SpawnPlayAudio_吃到食物的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_吃到食物的声音");
    public static AudioSource SpawnPlayAudio_吃到金币的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_吃到金币的声音");
    public static AudioSource SpawnPlayAudio_吃到加速的buff的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_吃到加速的buff的声音");
    public static AudioSource SpawnPlayAudio_撞到不可消除的的障碍的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_撞到不可消除的的障碍的声音");
    public static AudioSource SpawnPlayAudio_撞到可消除的的障碍的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_撞到可消除的的障碍的声音");
    public static AudioSource SpawnPlayAudio_撞到动态障碍触发器的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_撞到动态障碍触发器的声音");
    public static AudioSource SpawnPlayAudio_失败的声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_失败的声音");
    public static AudioSource SpawnPlayAudio_跳(this Component aComponent) => DDPool.SpawnAS("PlayAudio_跳");
    public static AudioSource SpawnPlayAudio_没有油的警报声音(this Component aComponent) => DDPool.SpawnAS("PlayAudio_没有油的警报声音");
    #endregion




    #region 特效;
    /// <summary>
    /// Tints one pooled explosion by reading the renderer's current property block, overriding only
    /// _Color and writing the block back. The shared material stays untouched, so other pooled
    /// copies keep their own colors. Reading the block first keeps any other per-renderer overrides
    /// already on it.
    /// </summary>
    public static ParticleSystem Spawn_碎块粒子(this Component aComponent,Color color)
    {
        var ps = DDPool.SpawnPS(aComponent.gameObject.scene,"Fx/FX_Explosion");
        var renderer = ps.GetComponent<Renderer>();
        MaterialPropertyBlock matPropertyBlock = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(matPropertyBlock);
        matPropertyBlock.SetColor("_Color", color);
        renderer.SetPropertyBlock(matPropertyBlock);
        return ps;
    }
    public static ParticleSystem Spawn_金币闪烁(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"psflash");
    }
    public static ParticleSystem Spawn_蛇身粒子(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"M_3D_PickItem_02");
    }
    public static ParticleSystem Spawn_吃到绿色电池(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"M_2D_Recovery_01");
    }
    public static ParticleSystem Spawn_吃到红色电池(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"Ps/trail_effect");
    }
    public static ParticleSystem Spawn_每个身体播放的粒子(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"2D_Charge_01");
    }
    public static ParticleSystem Spawn_绿色花火粒子(this Component aComponent)
    {
        return DDPool.SpawnPS(aComponent.gameObject.scene,"SpikyBlastGreen");
    }
    #endregion


    #region MapRegion;

    /// <summary>
    /// Loads from the MapRegions/ folder by name; for example, name Forest resolves to
    /// MapRegions/Forest. It returns null when the spawned object has no MapRegion, so callers must
    /// check the result.
    /// </summary>
    public static MapRegion SpawnMapRegion_地图区域(this Component aComponent,string name)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapRegions/"+name);
        var region = go.GetComponent<MapRegion>();
        if (region == null) return null;
        return region;
    } 
    #endregion


    #region UIelement;

    public static wUIGold SpawnUIGold_ui金币(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"UIGold");
        return go.GetComponent<wUIGold>();
    }


    /// <summary>
    /// Green and red batteries share the Map_el_Baterry component and differ only in their prefab
    /// path.
    /// </summary>
    public static Map_el_Baterry SpawnGreenBaterry_绿电池(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapElements/GreenBaterry");
        return go.GetComponent<Map_el_Baterry>();
    }

    public static Map_el_Baterry SpawnRedBaterry_红电池(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapElements/RedBaterry");
        return go.GetComponent<Map_el_Baterry>();
    }


    public static Map_el_Food SpawnFood_食物(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene, "MapElements/Food");
        return go.GetComponent<Map_el_Food>();
    }



    public static Map_el_MoveObstacleTrigger SpawnMot_动态障碍触发器(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapElements/Map_el_MoveObstacleTrigger");
        return go.GetComponent<Map_el_MoveObstacleTrigger>();
    }


    /// <summary>
    /// This returns a drop trigger, even though it shares the SpawnMot prefix with the move-trigger
    /// helper above.
    /// </summary>
    public static Map_el_DropObstacleTrigger SpawnMot_掉落障碍触发器(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapElements/Map_el_DropObstacleTrigger");
        return go.GetComponent<Map_el_DropObstacleTrigger>();
    }

    public static Map_el_MoveObstacle SpawnMo_动态障碍(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene,"MapElements/Map_el_MoveObstacle");
        return go.GetComponent<Map_el_MoveObstacle>();
    }


    public static Map_el_StaticObstacleCube SpawnCube_静态障碍Cube(this Component aComponent)
    {
        var go = DDPool.SpawnGO(aComponent.gameObject.scene, "MapElements/Map_el_StaticObstacleCube");
        return go.GetComponent<Map_el_StaticObstacleCube>();
    }


    public static BGTree SpawnBGTree_背景树(this Component aComponent)
    {
        // Integer Random.Range excludes its upper bound, so this picks Tree1 to Tree19; for
        // example, a roll of 7 gives Tree/Tree7.
        var randomValue = UnityEngine.Random.Range(1, 20);
        var go = DDPool.SpawnGO(aComponent.gameObject.scene, "Tree/Tree" + randomValue);
        return go.GetComponent<BGTree>();
    }
    
    public static BGTree SpawnBGTree_背景草(this Component aComponent)
    {
        // With bounds 1 and 3 the same rule yields only grass1 or grass2, and the result is read
        // as BGTree just like the trees.
        var randomValue = UnityEngine.Random.Range(1, 3);
        var go = DDPool.SpawnGO(aComponent.gameObject.scene, "Tree/grass" + randomValue);
        return go.GetComponent<BGTree>();
    }

    #endregion



}
