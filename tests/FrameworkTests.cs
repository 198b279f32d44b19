// Tests of the RENLAVO framework's rules: delayed calls, the pool, scene loading and the platform helpers.
using System.Collections.Generic;
using RENLAVO;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    /// <summary>
    /// Two calls are queued: one by key for 0.5 s, and one bound to a component that is destroyed
    /// before it is due. 20 frames stay short of the half second and 30 pass it. Only the keyed
    /// call runs, so destroying the owner drops its bound call.
    /// </summary>
    [Fact]
    public void DelayedCallsWaitTheirTimeAndDropWithTheirComponent()
    {
        GameWorld.Start("Empty");
        var tempRan = new List<string>();
        DDDelay.DelayCall("key", 0.5f, () => tempRan.Add("key"));
        var tempOwner = new GameObject("Owner").AddComponent<DDTouchSingle>();
        tempOwner.DelayCall(0.1f, () => tempRan.Add("bound"));
        Object.Destroy(tempOwner.gameObject);

        GameWorld.Step(20);
        Assert.True(DDDelay.DelayContains("key"));
        Assert.Empty(tempRan);
        GameWorld.Step(10);
        Assert.False(DDDelay.DelayContains("key"));
        Assert.Equal(new List<string> { "key" }, tempRan);
    }

    /// <summary>
    /// A despawned instance is deactivated. The next spawn of the same path hands it back,
    /// reactivated, while a spawn with none despawned builds a new one.
    /// </summary>
    [Fact]
    public void PoolReusesDespawnedInstance()
    {
        GameWorld.Start("Empty");
        Resources.RegisterPrefab("Test/PoolItem", aRoot => aRoot.AddComponent<BoxCollider>());
        var tempScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        var tempFirst = DDPool.SpawnGO(tempScene, "Test/PoolItem");
        DDPool.Despawn(tempFirst.transform);
        Assert.False(tempFirst.activeSelf);

        var tempAgain = DDPool.SpawnGO(tempScene, "Test/PoolItem");
        Assert.Same(tempFirst, tempAgain);
        Assert.True(tempAgain.activeSelf);
        Assert.NotSame(tempAgain, DDPool.SpawnGO(tempScene, "Test/PoolItem"));
    }

    [Fact]
    public void PushSceneKeepsTheScenesBelowAndLoadRootReplacesThem()
    {
        GameWorld.Start("Empty");
        DDLoadLevel.PushScene("Failed");
        // PushScene loads over the active scene and LoadRoot unloads every scene for the new one;
        // each shows in the scene list only after a frame is stepped.
        GameWorld.Step(1);
        Assert.Equal(new List<string> { "Empty", "Failed" }, GameWorld.Scenes());
        DDLoadLevel.LoadRoot("Other");
        GameWorld.Step(1);
        Assert.Equal(new List<string> { "Other" }, GameWorld.Scenes());
    }

    [Fact]
    public void PlatformHelpersAnswerNoOffAndroid()
    {
        // Off Android the package helpers answer false and the device ID comes back as
        // string.Empty.
        Assert.False(DDPlatformUtil.HasPackage("any.package"));
        Assert.False(DDPlatformUtil.StartPackage("any.package"));
        Assert.Equal(string.Empty, DDPlatformUtil.GetAdmobDeviceID());
    }
}
