/*
 * Boots the game through GameHost and follows its scenes and panels. After one second the
 * "opening" scene shows the cover (LogoMAIN) and hint with no loading panel. Tapping the cover
 * loads "main UI" with the role and menu panels, and the menu's back leads to the cover again.
 * Tests run one at a time because they share static state such as Application.loadedLevelName and
 * UIManager.instance.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    [Fact]
    public void BootShowsLoadingThenTheCoverWhoseTapLeadsIn()
    {
        GameHost host = new GameHost();
        host.Boot();
        Assert.Equal("opening", Application.loadedLevelName);
        host.Wait(1f);
        Assert.True(UIManager.instance.IsPanelActive("LogoMAIN"));
        Assert.True(UIManager.instance.IsPanelActive("HintPanel"));
        Assert.False(UIManager.instance.IsPanelActive("Panel_LOADING"));

        // The round trip is made twice, so the path must work again after a return to the cover.
        for (int i = 0; i < 2; i++)
        {
            host.Execute("click LogoMAIN OnClick");
            host.Wait(1f);
            Assert.Equal("main UI", Application.loadedLevelName);
            Assert.True(UIManager.instance.IsPanelActive("Role_Panel"));
            Assert.True(UIManager.instance.IsPanelActive("PublicMenuPanel"));
            Assert.False(UIManager.instance.IsPanelActive("LogoMAIN"));
            Assert.False(UIManager.instance.IsPanelActive("HintPanel"));
            Assert.False(UIManager.instance.IsPanelActive("Panel_LOADING"));

            host.Execute("click PublicMenuPanel OnBack");
            host.Wait(1f);
            Assert.True(UIManager.instance.IsPanelActive("LogoMAIN"));
            Assert.False(UIManager.instance.IsPanelActive("Role_Panel"));
            Assert.False(UIManager.instance.IsPanelActive("PublicMenuPanel"));
        }
    }
}

public class MendTests
{
    [Fact]
    public void PetLevelEightKeepsItsSaveKeyBesideMaxLevel()
    {
        Assert.Equal(8, (int)PetLevel.MaxLevel);
        // Enum.GetName gives one name per value, so this asserts that petLevel8, not MaxLevel, is
        // the name given for 8.
        Assert.Equal("petLevel8", System.Enum.GetName(typeof(PetLevel), 8));
    }
}
