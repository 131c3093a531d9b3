/*
 * Checks DataManager's rules directly on a reset engine, without the host. The level only rises,
 * stars are clamped to 0–3, and each life use takes 6 (60 − 6 + 2 = 56); 6 lives count as enough
 * and 0 do not. The engine state is static, so the tests run one at a time.
 */
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each on a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest() => Engine.Reset();
}

public class ProgressTests : EngineTest
{
    [Fact]
    public void Job16_Progress()
    {
        var data = DataManager.Instance;
        Assert.Equal(1, data.curLvl);
        data.UpdateCurLvl(5);
        data.UpdateCurLvl(3);
        Assert.Equal(5, data.curLvl);

        data.saveCurlvlStar(2, 7);
        Assert.Equal(3, data.GetcurlvlStar(2));
        data.saveCurlvlStar(2, -1);
        Assert.Equal(0, data.GetcurlvlStar(2));

        Assert.Equal(60, data.curLife);
        data.useLife();
        data.addLife(2);
        Assert.Equal(56, data.curLife);
        data.curLife = 6;
        Assert.True(data.isHasLife);
        data.useLife();
        Assert.False(data.isHasLife);

        Assert.False(data.iscurDay);
        data.iscurDay = true;
        Assert.True(DataManager.Instance.iscurDay);
    }
}
