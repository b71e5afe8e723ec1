/*
 * Checks the save files a GameDataManager writes and reads in a temp folder: the encrypted
 * templates made on a first start, values kept across a second start, the move of an old save into
 * NewSaveData, and the GLSecurity round trip. The assembly attribute turns off parallel runs for
 * every test class in the assembly, since they share static engine and singleton state.
 */
using System.IO;
using System.Text;
using BrivaRix;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveDataTests
{
    static string NewDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "savetest-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    // Starts the engine on an empty scene and wakes a GameDataManager, as LoadScene does.
    static void StartGame(string dir)
    {
        Engine.AddScene("Empty", () => { });
        Engine.Boot(dir, "Empty");
        new GameObject("GameDataManager").AddComponent<GameDataManager>();
    }

    [Fact]
    public void FirstStartWritesEncryptedTemplatesAndSecondStartReadsThemBack()
    {
        string dir = NewDataFolder();
        StartGame(dir);
        // Each of the five template files is named PD, its name and .pdd, and is written
        // encrypted.
        foreach (string name in new[] { "NewSaveData", "CaCData", "GlCData", "HtCData", "HaCData" })
            Assert.True(GLSecurity.IsEncryptedByLCAES(File.ReadAllBytes(Path.Combine(dir, "PD" + name + ".pdd"))), name);
        Assert.Equal(0, GameDataManager.Shared.GetCoin());
        Assert.True(GameDataManager.Shared.isEnableBGM());

        GameDataManager.Shared.SetCoin(123);
        GameDataManager.Shared.SetEnableBGM(false);
        GameDataManager.Shared.SetCostumeData(2, ESHOPITEM.HAT, true);

        // A second start on the same folder must read back the coin, BGM and costume values set
        // above, other costumes staying false.
        StartGame(dir);
        Assert.Equal(123, GameDataManager.Shared.GetCoin());
        Assert.False(GameDataManager.Shared.isEnableBGM());
        Assert.True(GameDataManager.Shared.GetCostumeData(2, ESHOPITEM.HAT));
        Assert.False(GameDataManager.Shared.GetCostumeData(1, ESHOPITEM.HAT));
    }

    [Fact]
    public void OldSaveDataAloneIsMovedIntoNewSaveData()
    {
        string dir = NewDataFolder();
        // Tab-separated rows under a header, written encrypted as the only file in the folder.
        string old = "saveID\tsaveName\tsaveValue\n0\tBestScore\t777\n1\tCoin\t55\n2\tBGM\tOff";
        File.WriteAllBytes(Path.Combine(dir, "PDSaveData.pdd"), GLSecurity.EncryptBytesByLCAES(Encoding.UTF8.GetBytes(old)));

        StartGame(dir);
        Assert.Equal(777, GameDataManager.Shared.GetBestScore());
        Assert.Equal(55, GameDataManager.Shared.GetCoin());
        Assert.False(GameDataManager.Shared.isEnableBGM());
        // SFX, absent from the old rows, stays on.
        Assert.True(GameDataManager.Shared.isEnableSFX());

        string moved = GLManager.LoadCSVFromStorage("NewSaveData");
        Assert.Contains("0\tBestScore\t777", moved);
        // The moved file also gains rows the old one lacked, such as HairCostume at 0.
        Assert.Contains("12\tHairCostume\t0", moved);
    }

    [Fact]
    public void SecurityRoundTripsAndPlainSaveDecrypts()
    {
        byte[] plain = Encoding.UTF8.GetBytes("saveID\tsaveName\tsaveValue");
        byte[] sealedBytes = GLSecurity.EncryptBytesByLCAES(plain);
        Assert.True(GLSecurity.IsEncryptedByLCAES(sealedBytes));
        Assert.False(GLSecurity.IsEncryptedByLCAES(plain));
        Assert.Equal(plain, GLSecurity.DecryptBytesByLCAES(sealedBytes));

        StartGame(NewDataFolder());
        // The flag is static, so finally restores it for the tests that follow.
        GLManager.isEncryptWhenSave = false;
        try
        {
            Assert.True(GLManager.SaveFileToStorage("Plain", sealedBytes));
            // With encryption off, an encrypted input is written decrypted.
            Assert.Equal(plain, File.ReadAllBytes(Path.Combine(Engine.DataPath, "PDPlain.pdd")));
        }
        finally { GLManager.isEncryptWhenSave = true; }
    }
}
