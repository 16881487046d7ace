using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    [Fact]
    public void BootShowsLoadingThenHandsOnToTheCover()
    {
        GameHost host = new GameHost();
        host.Boot();
        Assert.Equal("opening", Application.loadedLevelName);
        host.Wait(1f);
        Assert.True(UIManager.instance.IsPanelActive("LogoMAIN"));
        Assert.False(UIManager.instance.IsPanelActive("Panel_LOADING"));
    }
}

public class MendTests
{
    [Fact]
    public void PetLevelEightKeepsItsSaveKeyBesideMaxLevel()
    {
        Assert.Equal(8, (int)PetLevel.MaxLevel);
        Assert.Equal("petLevel8", System.Enum.GetName(typeof(PetLevel), 8));
    }
}
