/*
 * Unit tests for smaller game tools: string encoding, the item list string, volume-gated sounds,
 * logging, the asset bundle cache, prefab layout records, localization, and the special-user flag.
 * Several tests call `Host.Reset()` to start from empty records, and those that change static
 * flags restore them.
 */
using UnityEngine;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void MD5CodeDecodesWhatItEncodes()
    {
        foreach (string text in new[] { "Start level 12", "第1关开始" })
        {
            string code = MD5Code.Encode(text);
            Assert.NotEqual(text, code);
            Assert.Equal(text, MD5Code.Decode(code));
        }
    }

    [Fact]
    public void ItemListHoldsRoleLevelsAndOwnedItems()
    {
        // Starts from empty records, so the list holds only the coins and role level added here.
        Host.Reset();
        GameRecordUtil.AddCurrency(UICurrencyType.Coin, 100);
        GameRecordUtil.AddRoleLevel(3, 2);
        // Each entry is a currency type's int value, an underscore and a count. Entries are joined
        // by commas with none at the end, in this order: coin, then the three hero types.
        Assert.Equal((int)UICurrencyType.Coin + "_100," + (int)UICurrencyType.HeroXD + "_1,"
            + (int)UICurrencyType.HeroXE + "_2," + (int)UICurrencyType.HeroGTQ + "_0", GameTools.getItemList());
    }

    [Fact]
    public void StoneAndTreeSoundsFollowTheVolumes()
    {
        GameHost host = new GameHost();
        Host.Reset();
        AudioClip sound = Resources.Load<AudioClip>("sound/btnclick");
        GameObject stone = new GameObject("stone");
        AudioSource stoneAudio = stone.AddComponent<AudioSource>();
        TweenPosition tween = stone.AddComponent<TweenPosition>();
        tween.style = UITweener.Style.PingPong;
        tween.to = new Vector3(0, 10, 0);
        stone.AddComponent<UpDownStone>().sound = sound;
        GameObject tree = new GameObject("tree");
        // The tree stays inactive until its Rigidbody, AudioSource and TreeFall are all in place,
        // so its behaviour starts with every part present.
        tree.SetActive(false);
        tree.AddComponent<Rigidbody>();
        AudioSource treeAudio = tree.AddComponent<AudioSource>();
        tree.AddComponent<TreeFall>().sound = sound;
        tree.SetActive(true);
        Collider ground = new GameObject("ground").AddComponent<Collider>();

        // With both volumes at 0, neither the stone's movement nor the tree's fall onto the ground
        // collider plays a sound.
        GameRecordUtil.MusicVolumn = 0;
        GameRecordUtil.EffectVolumn = 0;
        host.Wait(2.2f);
        tree.SendMessage("OnTriggerEnter", ground, SendMessageOptions.RequireReceiver);
        Assert.False(stoneAudio.isPlaying);
        Assert.False(treeAudio.isPlaying);

        // With the volumes at 1, both sources play, and the stone uses the clip it was given.
        GameRecordUtil.MusicVolumn = 1;
        GameRecordUtil.EffectVolumn = 1;
        host.Wait(2f);
        tree.SendMessage("OnTriggerEnter", ground, SendMessageOptions.RequireReceiver);
        Assert.True(stoneAudio.isPlaying);
        Assert.Same(sound, stoneAudio.clip);
        Assert.True(treeAudio.isPlaying);
    }

    [Fact]
    public void WDebugLogsOnlyWhenAllowed()
    {
        using (TestGame game = new TestGame())
        {
            // Arguments are joined with "+_+" in the logged line.
            WDebug.WLog("tools", 33);
            Assert.Contains("tools+_+33", game.Log);
            WDebug.AllowLog = false;
            WDebug.WLog("hidden line");
            Assert.DoesNotContain("hidden line", game.Log);
        }
    }

    [Fact]
    public void AssetBundleManagerCachesAndUnloads()
    {
        AssetBundle bundle = new AssetBundle();
        AssetBundle found;
        AssetBundleManager.addAssetBundle("bundle/a", bundle);
        Assert.True(AssetBundleManager.getAssetBundle("bundle/a", out found));
        Assert.Same(bundle, found);
        // Unloading with true also drops the entry from the cache, so the later lookup fails.
        AssetBundleManager.Unload("bundle/a", true);
        Assert.False(AssetBundleManager.getAssetBundle("bundle/a", out found));
    }

    [Fact]
    public void PrefabByIdKeepsItsLayoutThroughARecord()
    {
        Host.Reset();
        new GameObject("DoRecord").AddComponent<DoRecord>();
        // The table is rebuilt from scratch. It has a prefab for ID 1 and none for ID 2.
        PrefabManager.Intance.DeleteData();
        PrefabManager.Intance.RecordData();
        Assert.Null(PrefabManager.Intance.GetPrefabByPrefabID(2));
        GameObject box = Object.Instantiate(PrefabManager.Intance.GetPrefabByPrefabID(1).prefab);
        Transform part = box.transform.GetChild(0);
        RecordInfo info = box.GetComponent<RecordInfo>();
        info.Serialized(7);
        box.transform.position = new Vector3(1, 2, 3);
        part.position = new Vector3(4, 5, 6);
        part.localScale = new Vector3(2, 2, 2);

        // Recorded after the moves, so the data holds the new root position and the child's
        // position and scale.
        RecordData data = info.Serialized(7);
        box.transform.position = Vector3.zero;
        part.localPosition = Vector3.zero;
        part.localScale = Vector3.one;
        info.Deserialize(data);

        Assert.Equal(1, data.prefabId);
        Assert.Equal(new Vector3(1, 2, 3), box.transform.position);
        Assert.Equal(new Vector3(4, 5, 6), part.position);
        Assert.Equal(new Vector3(2, 2, 2), part.localScale);

        // children added after the record have none: later restores still find the others
        new GameObject("added").transform.parent = box.transform;
        new GameObject("added2").transform.parent = box.transform;
        // Children added after the record have no entry. Two restores in a row still match the
        // original child and put it back.
        info.Deserialize(data);
        part.localPosition = Vector3.zero;
        info.Deserialize(data);
        Assert.Equal(new Vector3(4, 5, 6), part.position);

        // grandchildren of different parents each get their own place back
        Transform a = new GameObject("a").transform, b = new GameObject("b").transform;
        Transform a0 = new GameObject("a0").transform, b0 = new GameObject("b0").transform;
        a.parent = b.parent = box.transform;
        a0.parent = a;
        b0.parent = b;
        a0.position = new Vector3(1, 0, 0);
        b0.position = new Vector3(2, 0, 0);
        // Re-recorded with a nested layout, so each grandchild is stored under its own parent
        // rather than by a shared index.
        data = info.Serialized(8);
        a0.position = b0.position = Vector3.zero;
        info.Deserialize(data);
        Assert.Equal(new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0) }, new[] { a0.position, b0.position });
    }

    [Fact]
    public void LocalizeConfigGivesEnglishAndChinese()
    {
        LocalizeConfig config = new GameObject("local").AddComponent<LocalizeConfig>();
        config.localizations = new[] { new LocalString(), new LocalString { key = "start", english = "Start", chinese = "开始" } };
        // Index 0 is an empty entry, and Get returns the English and Chinese text of the entry at
        // that index.
        Assert.Equal(new[] { "Start", "开始" }, config.Get(1));
    }

    [Fact]
    public void TextDataSetsSpecialUserOffAndroid()
    {
        GameObject test = new GameObject("TextData");
        test.SetActive(false);
        // The flag is set while the object is inactive, so activation is what copies it into the
        // static `UIManager.isSpecialUser`.
        test.AddComponent<TextData>().isSpecialUser = true;
        UIManager.isSpecialUser = false;
        try
        {
            test.SetActive(true);
            Assert.True(UIManager.isSpecialUser);
        }
        finally
        {
            // Reset in finally so that a failure here does not leave the static flag on for other
            // tests.
            UIManager.isSpecialUser = false;
        }
    }
}
