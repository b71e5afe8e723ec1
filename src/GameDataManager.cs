/*
 * Loads the game's CSV tables and acts as the access point for saved player data. The first
 * instance to wake becomes the Shared singleton, survives scene loads, and has GLManager build and
 * load its save tables. The getters and setters here read and write string values in
 * GLManager.saveDataTableList by fixed slot number, and most setters save at once with
 * GLManager.SaveData. The initData coroutine parses the config, pattern, stage, shop and boy
 * tables into the public dictionaries and lists, reading each shop item's unlock flag from the
 * save tables, so those tables must be loaded before it runs. The stage and pattern lookups then
 * serve play from those lists, and LastStage switches stage picking to random late stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameDataManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance's Awake; later instances destroy themselves, so this stays the one
    /// live copy.
    /// </summary>
    public static GameDataManager Shared;

    public bool RunTimeFirst;//세이브 데이터 초기화될때
    public bool UserRestart;
    /// <summary>
    /// Set by GetNextStage once play moves past the final stage. While it is true,
    /// GetRandomPatternSeqByStage draws from random stages at index 32 and up. Nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool LastStage;
    public TextAsset configTextData;
    public TextAsset patternTextData;
    public TextAsset stageTextData;
    public TextAsset _catTextData;
    public TextAsset _glassTextData;
    public TextAsset _hatTextData;
    public TextAsset _hairTextData;
    public TextAsset _boyTextData;

    /// <summary>
    /// Gets the costume ids passed to the SetXCostumeID methods, and is asked to load its current
    /// costumes at the end of initData.
    /// </summary>
    public UserCostumeData _userCostumeData;

    /// <summary>
    /// Filled by initData from the config table, with the first column as key and the second as
    /// value; read through GetConfigValue.
    /// </summary>
    public Dictionary<string, string> configDic = new Dictionary<string, string>();
    /// <summary>
    /// Maps the number parsed from each pattern column header to that pattern's list of left/right
    /// block lines; GetPattern hands out copies.
    /// </summary>
    public Dictionary<int, List<BlockLine>> patternDic = new Dictionary<int, List<BlockLine>>();
    public Dictionary<int, List<BlockLine>> feverPatternDic = new Dictionary<int, List<BlockLine>>();

    /// <summary>
    /// One entry per stage row of the stage table, in file order. A stage's position in this list
    /// is the index that GetNextStage and GetRandomPatternSeqByStage work with.
    /// </summary>
    public List<StageData> stageList = new List<StageData>();
    /// <summary>
    /// Shop rows for each costume kind, in table order. PurchaseCat indexes catList by item id, so
    /// cat ids are expected to match their positions.
    /// </summary>
    public List<ShopItemData> catList = new List<ShopItemData>();
    public List<ShopItemData> glassList = new List<ShopItemData>();
    public List<ShopItemData> hatList = new List<ShopItemData>();
    public List<ShopItemData> hairList = new List<ShopItemData>();
    public List<ShopBoy> boyList = new List<ShopBoy>();

    private void Awake()
    {
        // The first instance keeps itself across scene loads and loads the save tables once. A
        // duplicate from a reloaded scene only destroys its own object, so the save data is not
        // loaded again over the live copy.
        if (Shared == null)
        {
            DontDestroyOnLoad(gameObject);
            Shared = this;

            GLManager.InitializeSaveKeyList();
            GLManager.LoadAllData();
        }
        else if (Shared != this)
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Marks a shop item unlocked or locked by writing "On" or "Off" into that kind's save table
    /// under the item id, then saves that kind's table. A type outside the four cases writes
    /// nothing but still calls SaveData(type).
    /// </summary>
    public void SetCostumeData(int ID, ESHOPITEM type, bool value)
    {
        switch (type)
        {
            case ESHOPITEM.CAT:
                GLManager.CatCDataTableList[ID]["saveValue"] = (value) ? "On" : "Off";
                Debug.Log("asdf");
                break;
            case ESHOPITEM.GLASS:
                GLManager.GlassCDataTableList[ID]["saveValue"] = (value) ? "On" : "Off";
                break;
            case ESHOPITEM.HAIR:
                GLManager.HairCDataTableList[ID]["saveValue"] = (value) ? "On" : "Off";
                break;
            case ESHOPITEM.HAT:
                GLManager.HatCDataTableList[ID]["saveValue"] = (value) ? "On" : "Off";
                break;
        }

        GLManager.SaveData(type);
    }
    /// <summary>
    /// Reads the flag written by SetCostumeData. Only the exact string "On" counts as unlocked, so
    /// any other stored value, and the empty default for a type outside the switch, gives false.
    /// </summary>
    public bool GetCostumeData(int ID, ESHOPITEM type)
    {
        string res = string.Empty;
        switch (type)
        {
            case ESHOPITEM.CAT:
                res = (string)GLManager.CatCDataTableList[ID]["saveValue"];
                break;
            case ESHOPITEM.GLASS:
                res = (string)GLManager.GlassCDataTableList[ID]["saveValue"];
                break;
            case ESHOPITEM.HAIR:
                res = (string)GLManager.HairCDataTableList[ID]["saveValue"];
                break;
            case ESHOPITEM.HAT:
                res = (string)GLManager.HatCDataTableList[ID]["saveValue"];
                break;
        }

        return res == "On";
    }


    /// <summary>
    /// The four current-costume ids live in save slots 9 to 12 as strings, and Convert.ToInt32
    /// parses them; for example, "3" gives 3.
    /// </summary>
    public int GetCatCostumeID()
    {
        return System.Convert.ToInt32(GLManager.saveDataTableList[9]["saveValue"] );
    }

    public int GetGlassCostumeID()
    {
        return System.Convert.ToInt32(GLManager.saveDataTableList[10]["saveValue"] );
    }

    public int GetHatCostumeID()
    {
        return System.Convert.ToInt32(GLManager.saveDataTableList[11]["saveValue"] );
    }

    public int GetHairCostumeID()
    {
        return System.Convert.ToInt32(GLManager.saveDataTableList[12]["saveValue"]);
    }

    /// <summary>
    /// Each costume setter updates the in-memory id on _userCostumeData and the matching save slot
    /// together, then saves, so the shown costume and the saved one agree. The id is stored as its
    /// decimal string, so 2 becomes "2".
    /// </summary>
    public void SetCatCostumeID(int id)
    {
        _userCostumeData._catCurCostumeID = id;
        GLManager.saveDataTableList[9]["saveValue"] = string.Empty + id;
        GLManager.SaveData();
    }

    public void SetGlassCostumeID(int id)
    {
        _userCostumeData._glassCurCostumeID = id;
        GLManager.saveDataTableList[10]["saveValue"] = string.Empty + id;
        GLManager.SaveData();
    }

    public void SetHatCostumeID(int id)
    {
        _userCostumeData._hatCurCostumeID = id;
        GLManager.saveDataTableList[11]["saveValue"] = string.Empty + id;
        GLManager.SaveData();
    }

    public void SetHairCostumeID(int id)
    {
        _userCostumeData._hairCurCostumeID = id;
        GLManager.saveDataTableList[12]["saveValue"] = string.Empty + id;
        GLManager.SaveData();
    }

    /// <summary>
    /// Coins are kept in slot 1 as a string and saved at once; GetCoin parses them back.
    /// </summary>
    public void SetCoin(int coin)
    {
        GLManager.saveDataTableList[1]["saveValue"] = string.Empty+coin;
        GLManager.SaveData();
    }

    public int GetCoin()
    {
        return Convert.ToInt32(GLManager.saveDataTableList[1]["saveValue"]);
    }

    /// <summary>
    /// Slot 0 holds the best score. This overwrites it without comparing, so the caller decides
    /// whether the new score is higher.
    /// </summary>
    public void SetBestScore(int bestScore)
    {
        GLManager.saveDataTableList[0]["saveValue"] = string.Empty + bestScore;
        GLManager.SaveData();
    }

    public int GetBestScore()
    {
        return Convert.ToInt32(GLManager.saveDataTableList[0]["saveValue"]);
    }

    /// <summary>
    /// Slots 2, 3 and 4 hold the BGM, SFX and rate switches as "On" or "Off". The isEnable methods
    /// below treat anything but "On" as off.
    /// </summary>
    public void SetEnableBGM(bool enable)
    {
        GLManager.saveDataTableList[2]["saveValue"] = (enable) ? "On" : "Off";
        GLManager.SaveData();
    }

    public void SetEnableSFX(bool enable)
    {
        GLManager.saveDataTableList[3]["saveValue"] = (enable) ? "On" : "Off";
        GLManager.SaveData();
    }

    public void SetEnableRate(bool enable)
    {
        GLManager.saveDataTableList[4]["saveValue"] = (enable) ? "On" : "Off";
        GLManager.SaveData();
    }
    /// <summary>
    /// Reads slot 5, adds one, writes it back and saves; for example, "7" is read as 7 and stored
    /// back as "8".
    /// </summary>
    public void DeadCountPlus()
    {
        int deadcount = Convert.ToInt32(GLManager.saveDataTableList[5]["saveValue"]);
        deadcount += 1;
        GLManager.saveDataTableList[5]["saveValue"] = string.Empty + deadcount;
        Debug.Log(deadcount);
        GLManager.SaveData();
    }
    public int GetDeadCount() 
    {
        return Convert.ToInt32(GLManager.saveDataTableList[5]["saveValue"]);
    }

    /// <summary>
    /// Same read-increment-write on slot 8, then save.
    /// </summary>
    public void RecordCountPlus()
    {
        int Recordcount = Convert.ToInt32(GLManager.saveDataTableList[8]["saveValue"]);
        Recordcount += 1;
        GLManager.saveDataTableList[8]["saveValue"] = string.Empty + Recordcount;
        Debug.Log(Recordcount);
        GLManager.SaveData();
    }
    public int GetRecordCount()
    {
        return Convert.ToInt32(GLManager.saveDataTableList[8]["saveValue"]);
    }

    /// <summary>
    /// Same read-increment-write on slot 6, which ResetconDeadCount sets back to "0".
    /// </summary>
    public void conDeadCountPlus()
    {
        int deadcount = Convert.ToInt32(GLManager.saveDataTableList[6]["saveValue"]);
        deadcount += 1;
        GLManager.saveDataTableList[6]["saveValue"] = string.Empty + deadcount;
        Debug.Log(deadcount);
        GLManager.SaveData();
    }

    public int GetconDeadCount()
    {
        return Convert.ToInt32(GLManager.saveDataTableList[6]["saveValue"]);
    }
    
    /// <summary>
    /// Sets slot 6 to "0" in memory; unlike the other setters, it does not call GLManager.SaveData
    /// itself.
    /// </summary>
    public void ResetconDeadCount()
    {
        GLManager.saveDataTableList[6]["saveValue"] = "0" ;
    }


    public bool isEnableBGM()
    {
        string isEnableBGM = (string)GLManager.saveDataTableList[2]["saveValue"];
        return isEnableBGM == "On";
    }

    public bool isEnableSFX()
    {
        string isEnableSFX = (string)GLManager.saveDataTableList[3]["saveValue"];
        return isEnableSFX == "On";
    }

    public bool isEnableRate()
    {
        string isEnableRate = (string)GLManager.saveDataTableList[4]["saveValue"];
        return isEnableRate == "On";
    }

    /// <summary>
    /// Parses each assigned table in a fixed order, skipping any that are unassigned, and finally
    /// waits for the costume data to load. CSVReader.SplitCsvGrid returns a grid indexed [column,
    /// row]. Each loop stops one short of the grid's length in that dimension, so the last column
    /// or row index is never read.
    /// </summary>
    public IEnumerator initData()
    {
        //Config Data
        if (configTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(configTextData.text);
            // Reads rows 0 up to the second-to-last, header included; with a 5-row grid that is
            // rows 0 to 3. A row whose key or value cell is null is skipped.
            int rowCount = rawData.GetLength(1) - 1;
            for (int i = 0; i < rowCount; ++i)
            {
                bool keyIsNull = rawData[0, i] == null;
                bool valueIsNull = rawData[1, i] == null;
                if (!(keyIsNull || valueIsNull))
                {
                    // Dictionary.Add throws on a repeated key, so each config key must appear only
                    // once. Because configDic is not cleared here, running initData a second time
                    // throws on the first key.
                    configDic.Add(rawData[0, i], rawData[1, i]);
                }
            }
        }

        //Pattern Data
        if (patternTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(patternTextData.text);
            // Pattern columns come in left/right pairs. With a grid 5 columns wide, columnCount is
            // 4 and i takes the values 0 and 2, reading the pairs (0,1) and (2,3).
            int columnCount = rawData.GetLength(0) - 1;
            for (int i = 0; i < columnCount - 1; i += 2)
            {
                // The header cell in row 0 of the left column holds the pattern number after its
                // first four characters. That number becomes the key, and a repeated number
                // replaces the earlier list.
                int patternIndex = Convert.ToInt32(rawData[i, 0].Substring(4));
                patternDic[patternIndex] = new List<BlockLine>();

                bool isValid = true;
                int j = 1;
                // Reads rows from 1 downward, one BlockLine per row, and stops at the first row
                // where either cell is null. That row is not added, so a null in row 1 leaves an
                // empty list.
                do
                {
                    bool leftBlockIsNull = rawData[i, j] == null;
                    bool rightBlockIsNull = rawData[i + 1, j] == null;

                    isValid = !(leftBlockIsNull || rightBlockIsNull);
                    if (isValid)
                    {
                        int leftBlockType = Convert.ToInt32(rawData[i, j]);
                        int rightBlockType = Convert.ToInt32(rawData[i + 1, j]);

                        patternDic[patternIndex].Add(new BlockLine(leftBlockType, rightBlockType));
                    }
                    ++j;
                } while (isValid);
            }
        }

        //Stage Data
        if (stageTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(stageTextData.text);
            // Rows 1 to the second-to-last are stages, and column 0 holds each stage's speed.
            // Columns 1 up to the second-to-last hold that stage's pattern sequences.
            int columnCount = rawData.GetLength(0) - 1;
            int rowCount = rawData.GetLength(1) - 1;
            for (int i = 1; i < rowCount; ++i)
            {
                float speed = Convert.ToSingle(rawData[0, i]);
                StageData stageData = new StageData(speed);
                for (int j = 1; j < columnCount; ++j)
                {
                    string patternName = rawData[j, 0];
                    // The column header holds the sequence index after its first seven characters.
                    int patternIndex = Convert.ToInt32(patternName.Substring(7));
                    
                    string patternString = rawData[j, i];
                    // Each cell is a comma-separated list of pattern ids; for example, "2,5,-2"
                    // becomes [2, 5, -2]. An empty cell splits into one empty string, which
                    // Convert.ToInt32 cannot parse, so each cell needs at least one id.
                    string [] patterns = patternString.Split(','); 
                    stageData.patternSeq[patternIndex] = new List<int>();

                    foreach(string pattern in patterns)
                    {
                        int patternType = Convert.ToInt32(pattern);
                        stageData.patternSeq[patternIndex].Add(patternType);
                    }
                }

                stageList.Add(stageData);
            }
        }

        //CatData
        if (_catTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(_catTextData.text);
            int rowCount = rawData.GetLength(1) - 1;
            // Row 0 is the header. Each later row becomes one ShopItemData built from columns 0 to
            // 4, with its unlocked flag read from the save table by id. The glass, hair and hat
            // blocks below read the same columns.
            for (int i = 1; i < rowCount; ++i)
            {
                ShopItemData shopitem = new ShopItemData();
                shopitem._id = System.Convert.ToInt32(rawData[0, i]);
                shopitem._name = rawData[1, i];
                shopitem._fileName = rawData[2, i];
                shopitem._coinPrice = System.Convert.ToInt32(rawData[3, i]);
                shopitem._inAppPirce = System.Convert.ToInt32(rawData[4, i]);
                shopitem._isUnLocked = GetCostumeData(shopitem._id, ESHOPITEM.CAT);
                shopitem._type = ESHOPITEM.CAT;
                catList.Add(shopitem);
            }
        }

        //glassData
        if (_glassTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(_glassTextData.text);
            int rowCount = rawData.GetLength(1) - 1;
            for (int i = 1; i < rowCount; ++i)
            {
                ShopItemData shopitem = new ShopItemData();
                shopitem._id = System.Convert.ToInt32(rawData[0, i]);
                shopitem._name = rawData[1, i];
                shopitem._fileName = rawData[2, i];
                shopitem._coinPrice = System.Convert.ToInt32(rawData[3, i]);
                shopitem._inAppPirce = System.Convert.ToInt32(rawData[4, i]);
                shopitem._isUnLocked = GetCostumeData(shopitem._id, ESHOPITEM.GLASS);
                shopitem._type = ESHOPITEM.GLASS;
                glassList.Add(shopitem);
            }
        }

        //hairList
        if (_hairTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(_hairTextData.text);
            int rowCount = rawData.GetLength(1) - 1;
            for (int i = 1; i < rowCount; ++i)
            {
                ShopItemData shopitem = new ShopItemData();
                shopitem._id = System.Convert.ToInt32(rawData[0, i]);
                shopitem._name = rawData[1, i];
                shopitem._fileName = rawData[2, i];
                shopitem._coinPrice = System.Convert.ToInt32(rawData[3, i]);
                shopitem._inAppPirce = System.Convert.ToInt32(rawData[4, i]);
                shopitem._isUnLocked = GetCostumeData(shopitem._id, ESHOPITEM.HAIR);
                shopitem._type = ESHOPITEM.HAIR;
                hairList.Add(shopitem);
            }
        }

        //hatList
        if (_hatTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(_hatTextData.text);
            int rowCount = rawData.GetLength(1) - 1;
            for (int i = 1; i < rowCount; ++i)
            {
                ShopItemData shopitem = new ShopItemData();
                shopitem._id = System.Convert.ToInt32(rawData[0, i]);
                shopitem._name = rawData[1, i];
                shopitem._fileName = rawData[2, i];
                shopitem._coinPrice = System.Convert.ToInt32(rawData[3, i]);
                shopitem._inAppPirce = System.Convert.ToInt32(rawData[4, i]);
                shopitem._isUnLocked = GetCostumeData(shopitem._id, ESHOPITEM.HAT);
                shopitem._type = ESHOPITEM.HAT;
                hatList.Add(shopitem);
            }
        }
        //boyList
        if (_boyTextData)
        {
            string[,] rawData = CSVReader.SplitCsvGrid(_boyTextData.text);
            int rowCount = rawData.GetLength(1) - 1;
            // Only columns 1 and 2 are read; column 0 is ignored.
            for (int i = 1; i < rowCount; ++i)
            {
                ShopBoy shopboy = new ShopBoy();
                shopboy._textCondition = System.Convert.ToInt32(rawData[1, i]);
                shopboy._textContents = rawData[2, i];
                boyList.Add(shopboy);
            }
        }
        // Waits for the costume component to pull the current costume ids from the save slots, so
        // they are set by the time initData completes.
        yield return StartCoroutine(_userCostumeData.SetCurrentCostume());
        yield return null;
    }

    /// <summary>
    /// Returns null for a missing key rather than throwing.
    /// </summary>
    public  string GetConfigValue(string key)
    {
        if(configDic.ContainsKey(key))
        {
            return configDic[key];
        }

        return null;
    }

    /// <summary>
    /// Normally returns a random sequence from the given stage itself. Once LastStage is set, the
    /// given stage is ignored and another is drawn with Random.Range(32, Count), whose upper bound
    /// is exclusive; with 40 stages, the pick is one of indices 32 to 39.
    /// </summary>
    public List<int> GetRandomPatternSeqByStage(StageData stageData)
    {
        int index = stageList.IndexOf(stageData);
        int generateStage;
        if (LastStage)
        {
            generateStage = UnityEngine.Random.Range(32, stageList.Count);
        }
        else generateStage = index;

        Debug.Log(generateStage);
        return stageList[generateStage].GetRandomPattern();
    }

    private void Swap(ref int a, ref int b)
    {
        int temp = a;
        a = b;
        b = temp;
    }

    /// <summary>
    /// Returns a new list holding the stored lines, or null if the id is unknown. For a negative id
    /// that is present, each line is read out, has its left and right swapped, and is stored back
    /// into the new list, giving the mirrored form of that pattern.
    /// </summary>
    public List<BlockLine> GetPattern(int id)
    {
        List<BlockLine> patternLineList = null;
        if(patternDic.ContainsKey(id))
        {
            patternLineList = new List<BlockLine>(patternDic[id]);
            if(id < 0)
            {
                for(int i = 0; i < patternLineList.Count; ++i)
                {
                    BlockLine block = patternLineList[i];
                    Swap(ref block.left, ref block.right);
                    patternLineList[i] = block;
                }
            }
        }

        return patternLineList;
    }

    /// <summary>
    /// Does the same lookup and mirroring as GetPattern, but against feverPatternDic.
    /// </summary>
    public List<BlockLine> GetFeverPattern(int id)
    {
        List<BlockLine> patternLineList = null;
        if (feverPatternDic.ContainsKey(id))
        {
            patternLineList = new List<BlockLine>(feverPatternDic[id]);
            if (id < 0)
            {
                for (int i = 0; i < patternLineList.Count; ++i)
                {
                    BlockLine block = patternLineList[i];
                    Swap(ref block.left, ref block.right);
                    patternLineList[i] = block;
                }
            }
        }

        return patternLineList;
    }

    /// <summary>
    /// Scans every stage for the highest speed; an empty list gives 0.
    /// </summary>
    public double GetMaxMoveSpeed()
    {
        double maxMoveSpeed = 0;
        if(stageList.Count > 0)
        {
            maxMoveSpeed = stageList[0].speed;
        }

        foreach(StageData stageData in stageList)
        {
            double speed = stageData.speed;
            if(maxMoveSpeed < speed)
            {
                maxMoveSpeed = speed;
            }
        }

        return maxMoveSpeed;
    }

    /// <summary>
    /// Seeded with the first stage's speed, because a seed of 0 would be lower than every positive
    /// speed; an empty list returns 0.
    /// </summary>
    public double GetMinMoveSpeed()
    {
        double minMoveSpeed = 0;
        if (stageList.Count > 0)
        {
            minMoveSpeed = stageList[0].speed;
        }

        foreach (StageData stageData in stageList)
        {
            double speed = stageData.speed;
            if (minMoveSpeed > speed)
            {
                minMoveSpeed = speed;
            }
        }

        return minMoveSpeed;
    }

    /// <summary>
    /// Both this and GetLastStage throw ArgumentOutOfRangeException if no stages are loaded.
    /// </summary>
    public StageData GetFirstStage()
    {
        return stageList[0];
    }

    public StageData GetLastStage()
    {
        return stageList[stageList.Count - 1];
    }

    /// <summary>
    /// Takes the number after the last '.' of the store sku as the cat id, so a sku ending ".4"
    /// unlocks id 4. That number is used both as a catList position and as the save-table id.
    /// </summary>
    public void PurchaseCat(string sku)
    {
        string [] skuSplit = sku.Split('.');

        int lastIndex = skuSplit.Length - 1;
        Debug.Log(skuSplit[lastIndex]);
        catList[System.Convert.ToInt32(skuSplit[lastIndex])]._isUnLocked = true;
        SetCostumeData(System.Convert.ToInt32(skuSplit[lastIndex]), ESHOPITEM.CAT, true);
    }


    /// <summary>
    /// Past the final stage, it stays on the given stage and sets LastStage. A stage not in the
    /// list gives IndexOf -1, so the first stage is returned.
    /// </summary>
    public StageData GetNextStage(StageData stageData)
    {
        int nextIndex = stageList.IndexOf(stageData) + 1;
        if(stageList.Count <= nextIndex)
        {
            LastStage = true;
            return stageData;
        }

        return stageList[nextIndex];
    }

    /// <summary>
    /// Reads the "spacePerBlock" config entry as a float. If the key is missing, GetConfigValue
    /// returns null and Convert.ToSingle turns that into 0.
    /// </summary>
    public float GetSpacePerBlock()
    {
        return Convert.ToSingle(GetConfigValue("spacePerBlock"));
    }
}
