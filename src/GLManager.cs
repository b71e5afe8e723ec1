/*
 * Loads and saves the game's tab-separated data tables as files next to the app's persistent data
 * folder, and falls back to bundled Resources text when a file is absent. Files are encrypted with
 * GLSecurity on save when isEncryptWhenSave is set, and are decrypted on load when they carry its
 * header. LoadAllData fills the save table and four shop tables, first migrating values from the
 * old save file if only that file exists. InitializeSaveKeyList should run before any save, since
 * it fixes the columns that are written. All state is static and shared.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using BrivaRix;
using UnityEngine;


/**
	GLManager (BrivaRix Manager) Object Usage:
		- 게임에서 사용하는 데이터 관리를 위한 오브젝트입니다.
*/

public class GLManager
{
    /// <summary>
    /// Folder under Resources that holds the bundled default tables.
    /// </summary>
    private const string PATH_RESOURCE = "DataStorage/";

    private const string SHEETNAME_SAVEDATA = "SaveData";
    private const string SHEETNAME_NEWSAVEDATA = "NewSaveData";
    private const string SHEETNAME_CACDATA = "CaCData";
    private const string SHEETNAME_GLADATA = "GlCData";
    private const string SHEETNAME_HATDATA = "HtCData";
    private const string SHEETNAME_HAIRDATA = "HaCData";

    /// <summary>
    /// Read at every save; when it is false, headed input is decrypted before writing.
    /// </summary>
    public static bool isEncryptWhenSave = true; //데이터를 저장할 때 암호화를 할까요?
	/// <summary>
	/// Together with _extension, turns a sheet name into a file name: "SaveData" becomes
	/// "PDSaveData.pdd".
	/// </summary>
	private static string _prefix = "PD";//DefaultValue
	private static string _extension = ".pdd";//DefaultValue
    /// <summary>
    /// Filled only during migration; holds the rows of the old save file.
    /// </summary>
    public static List<Hashtable> prevSaveDataTableList = new List<Hashtable>(); //기존 저장됐었던 데이터
    /// <summary>
    /// Rows of the current save file, keyed by its header columns; SaveData() writes this list.
    /// </summary>
    public static List<Hashtable> saveDataTableList = new List<Hashtable>(); //최신 버젼의 데이터 (새로추가될 데이터는 여기에만 추가됨, saveName과 saveValue만 갖고 있음)

	public static List<Hashtable> CatCDataTableList = new List<Hashtable>();
	public static List<Hashtable> GlassCDataTableList = new List<Hashtable>();
	public static List<Hashtable> HatCDataTableList = new List<Hashtable>();
	public static List<Hashtable> HairCDataTableList = new List<Hashtable>();

    private const string FIRSTKEY_SAVEDATA = "saveID";
    /// <summary>
    /// Shared buffer for the text built during each save.
    /// </summary>
    private  static string tempString = string.Empty;

    //save data 관련 정렬 리스트
    private static List<string> saveKeyList;

    private GLManager()
    {
    }
	
    #region Public
    public static void LoadAllData(){
        LoadSaveData();
    }

    public static void InitializeSaveKeyList()
    {
        //save key 는 수정하면 안됨.
        saveKeyList = new List<string>();
        // Also the header text that ParseCSVToTableList looks for at the start of a line, so saved
        // files parse back.
        saveKeyList.Add(FIRSTKEY_SAVEDATA);
        saveKeyList.Add("saveName");
        saveKeyList.Add("saveValue"); 
    }
    #endregion


    #region Save Data
    private static void LoadSaveData() {
        // Migration runs only when the old file exists and the new one does not; otherwise the new
        // sheet loads from storage or Resources.
        if (CheckSaveData())
        {
            MoveSaveData();
        }
        else
        {
            LoadData(SHEETNAME_NEWSAVEDATA, out saveDataTableList, FIRSTKEY_SAVEDATA);
        }
		// The shop tables load the same way whether or not migration ran, each starting from a
		// line that begins with saveID.
		LoadData(SHEETNAME_CACDATA, out CatCDataTableList, FIRSTKEY_SAVEDATA);
		LoadData(SHEETNAME_GLADATA, out GlassCDataTableList, FIRSTKEY_SAVEDATA);
		LoadData(SHEETNAME_HATDATA, out HatCDataTableList, FIRSTKEY_SAVEDATA);
		LoadData(SHEETNAME_HAIRDATA, out HairCDataTableList, FIRSTKEY_SAVEDATA);
    }
    
    //save 포맷 변경으로 인해, 이전 저장포맷을 가져와 저장포맷에 맞게 마이그레이션 하고 이전 저장포맷을 삭제.
    private static void MoveSaveData()
    {
        // Old values are copied by row index, so the new sheet must have at least as many rows as
        // the old one. Because it is absent from storage, it comes from Resources.
        LoadData(SHEETNAME_SAVEDATA, out prevSaveDataTableList, FIRSTKEY_SAVEDATA);
        LoadData(SHEETNAME_NEWSAVEDATA, out saveDataTableList, FIRSTKEY_SAVEDATA);

        for (int i = 0; i < prevSaveDataTableList.Count; i++)
        {
            // Only saveValue moves; saveID and saveName come from the new sheet.
            saveDataTableList[i]["saveValue"] = prevSaveDataTableList[i]["saveValue"];
        }

        // Writing the merged rows creates the new file, so on the next load CheckSaveData returns
        // false and migration is skipped.
        SaveData();
    }
    
    //저장포맷 변경으로 인해, 이전 저장포맷 데이터가 남아있는지 체크.
    private static bool CheckSaveData()
    {
        string oldFile = string.Empty;
        string newFile = string.Empty;

        oldFile = LoadCSVFromStorage(SHEETNAME_SAVEDATA);
        newFile = LoadCSVFromStorage(SHEETNAME_NEWSAVEDATA);
        // True only for an old file with no new file; no files, both files, or only the new file
        // all give false.
        if (string.IsNullOrEmpty(oldFile) && string.IsNullOrEmpty(newFile))
        {
            return false;
        }
        else
        {
            if (!string.IsNullOrEmpty(oldFile) && string.IsNullOrEmpty(newFile))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

	private static void LoadData(string fileName, out List<Hashtable> csvTableList, string firstKey){
        string tableList = string.Empty;
        // Set first so the out parameter has a value on every path before parsing replaces it.
        csvTableList = null;

        //Select Data
        tableList = LoadCSVFromStorage(fileName);
        if (string.IsNullOrEmpty(tableList))
        {
            // After loading from Resources, the text is written to storage (encrypted if enabled)
            // so later loads read that copy.
            tableList = LoadFileFromResources(fileName);
            if (string.IsNullOrEmpty(tableList))
            {
                Debug.Log("GLManager.LoadForBase : Can't Read Init Data( " + fileName + " )");
            }
            //resource 안에 파일이 있을 경우, 다시 store 에다가 저장생성
            SaveCSVToStorage(fileName, tableList);
        }
        Debug.Log("tableList =" + tableList);
        // Lines before the first one that begins with firstKey are skipped, and that line becomes
        // the header.
        bool isSuccess = ParseCSVToTableList(tableList, out csvTableList, firstKey);
        Debug.Log("isSuccess = " + isSuccess);
    }
    #endregion


    #region Util
    public static string LoadCSVFromStorage(string fileName)
    {
		byte[] loadBytes = null;
		// The bytes are discarded; only the decoded text is returned.
		return LoadFileFromStorage(fileName, out loadBytes, _prefix, _extension);
    }
    
    //store 에서 loading -> 암호화 되어있는 파일일 경우 decrypt 진행
	private static string LoadFileFromStorage(string fileName, out byte[] fileBytes,  string prefix="PD", string extension=".pdd")
	{
		// "PD" + "SaveData" + ".pdd" gives "PDSaveData.pdd" inside the directory chosen by
		// GetPath.
		fileBytes = LoadToBytes (prefix + fileName + extension);
        
        if (fileBytes != null && fileBytes.Length > 0)
        {
            //암호화된 바이너리 확인
            if (GLSecurity.IsEncryptedByLCAES(fileBytes))
            {
                fileBytes = GLSecurity.DecryptBytesByLCAES(fileBytes);
            }
            string fileString = System.Text.Encoding.UTF8.GetString(fileBytes);
            return fileString;
        }
        // A missing or zero-length file returns null, which callers test with IsNullOrEmpty.
        return null;
	}
    
    //Data를 Binary로 load
    public static byte[] LoadToBytes(string filename)
    {
        string path = GetPath(filename);
        if (File.Exists(path))
        { 
            byte[] loadBytes = File.ReadAllBytes(path);
            
            return loadBytes;
        }
        return null;
    }
    
     //store 에다가 저장 -> 저장과 동시에 encrypt
	public static bool SaveCSVToStorage(string fileName, string csvString)
	{
		// Text is stored as UTF-8 to match the decoding in LoadFileFromStorage.
		return SaveFileToStorage (fileName, System.Text.Encoding.UTF8.GetBytes (csvString), _prefix, _extension);
	}
    

	public static bool SaveFileToStorage(string storagePath, byte[] csvBytes,  string prefix="PD", string extension=".pdd")
	{
       //데이터를 암호화 해서 저장할까요?
       if (isEncryptWhenSave)
       {
            // Input that already has the header is written as it is, so this method does not
            // encrypt data twice.
            if (GLSecurity.IsEncryptedByLCAES(csvBytes))
            {
				return SaveFromBytes(csvBytes, prefix + storagePath + extension);
            }
            else
            {
				return SaveFromBytes(GLSecurity.EncryptBytesByLCAES(csvBytes), prefix + storagePath + extension);
            }
       }
       else
       {
            //데이터를 평문으로 저장하는것이 필요한 경우가 있을수 있기 때문에 암호화되어있을 경우 풀어서 저장
            if (GLSecurity.IsEncryptedByLCAES(csvBytes))
            {
				// Plain mode removes the encryption from headed input, so the file on disk is
				// readable text.
				return SaveFromBytes(GLSecurity.DecryptBytesByLCAES(csvBytes), prefix+ storagePath + extension);
            }
            else
            {
				return SaveFromBytes(csvBytes, prefix + storagePath + extension);
            }
       }
	}
    
    //Data를 Binary로 SAVE
    public static bool SaveFromBytes(byte[] bytes, string filename)
    {
        string path = GetPath(filename);
        Debug.Log("GLManager.SaveFromByte : " + path);

        try
        {
            // Overwrites any existing file; I/O errors are logged and reported as false instead of
            // being thrown.
            File.WriteAllBytes(path, bytes);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }
        return true;
    }
    
    //path 확인
    public static string GetPath(string filename)
    {
        string path = Application.persistentDataPath;

        // Drops the last path segment, so files sit in the parent of persistentDataPath:
        // "/a/b/files" becomes "/a/b". A path with no '/' makes LastIndexOf return -1, and
        // Substring then throws.
        path = path.Substring(0, path.LastIndexOf('/'));
        Debug.Log ("android path = " + path);
        return Path.Combine(path, filename);
    }
    #endregion
    
    #region Resources 파일 관련 로직
    public static string LoadFileFromResources(string fileName)
    {
        byte[] csvBytes = null;
        return LoadFileFromResources(fileName, out csvBytes);
    }
    
    //resource 파일에서 읽어올수있는지 확인
    private static string LoadFileFromResources(string fileName, out byte[] csvBytes)
    {
    	csvBytes = null;
		// Resources paths take no extension: "DataStorage/SaveData".
		TextAsset csvRaw = Resources.Load (PATH_RESOURCE + fileName) as TextAsset;
        if (csvRaw == null)
		{
			return null;
		}
		
		// A missing asset and an empty asset both give null, the same as the storage loader.
		if (csvRaw.bytes == null || csvRaw.bytes.Length <= 0)
		{
			return null;
		}

        csvBytes = csvRaw.bytes;
        
        //암호화된 바이너리 확인
        if (GLSecurity.IsEncryptedByLCAES(csvBytes))
        {
            csvBytes = GLSecurity.DecryptBytesByLCAES(csvBytes);
        }

        return System.Text.Encoding.UTF8.GetString (csvBytes);
    }
    #endregion

      #region CSV Util

    //csv 파일에서 읽어온 데이터가 있을 경우 아래 메서드를 호출.
    private static bool ParseCSVToTableList(string csvText, out List<Hashtable> csvTableList, string firstColumnKey)
    {
       bool isStandAlone = true;

       csvTableList = new List<Hashtable>();

        List<string> refHashKeyList = new List<string>();

        // isStandAlone is true, so the start check passes at once only when firstColumnKey is
        // empty; otherwise lines are skipped until one starts with the key.
        bool isStartedStringForCheck = string.IsNullOrEmpty(firstColumnKey) == isStandAlone;
        // "(.+)" matches each non-empty line without its '\n', so blank lines are skipped; a
        // trailing '\r' stays and is removed from each cell below.
        MatchCollection csvMatches = Regex.Matches(csvText, "(.+)");


        int parseCount = 0;
        if (csvMatches != null && csvMatches.Count >= 1)
        {
            for (int i = 0; i < csvMatches.Count; i++)
            {
                if (!isStartedStringForCheck)
                {
                    // The key is used as a regex anchored at the start of the line, so "saveID"
                    // also matches a line that begins "saveIDx".
                    if (Regex.IsMatch(csvMatches[i].Value, "^" + firstColumnKey))
                    {
                        isStartedStringForCheck = true;
                    }
                    else
                    {
                        continue;
                    }
                }
                
                Hashtable hashtable = new Hashtable();
                // Cells are split on tabs, not commas.
                string[] csvLine = csvMatches[i].Value.Split('\t');
                
                if (csvLine != null && csvLine.Length >= 1)
                {
                    for (int j = 0; j < csvLine.Length; j++)
                    {
                        string replacedStr = Regex.Replace(csvLine[j], @"[\r\n]", string.Empty);

                        // The first accepted line supplies the header keys; each later cell is
                        // stored under the key of its column.
                        if (parseCount == 0)
                        {
                            refHashKeyList.Add(replacedStr);
                        }
                        else
                        {
                            try
                            {
                                // A cell beyond the header's width, or a duplicate header key,
                                // throws here; the error is logged and the row keeps its other
                                // cells.
                                hashtable.Add(refHashKeyList[j], replacedStr);
                            }
                            catch (Exception)
                            {
                                Debug.LogError("CSV > HashTable Error");
                            }
                        }
                    }
                }
                    
                // The header line adds no row. "saveID\tsaveName\tsaveValue\n0\tscore\t10" yields
                // one Hashtable {saveID:"0", saveName:"score", saveValue:"10"}.
                if (parseCount > 0)
                {
                    csvTableList.Add(hashtable);
                }
                
                parseCount++;
            }

            // Returns true whenever any line matched, even if the key was never found and the list
            // is empty.
            return true;
        }
        else
        {
            // Reached only when no line matched, as with empty text.
            if (!isStartedStringForCheck)
            {
                Debug.Log("LCStringParser.ParseCSVToHashtable : 파싱이ㅣ 시작되지 않았다.");
            }
            else
            {
                if (csvMatches != null && csvMatches.Count == 1)
                {
                    Debug.Log("LCStringParser.ParseCSVToHashtable : csvText is less 2.");
                }
                else
                {
                    Debug.Log("LCStringParser.ParseCSVToHashtable : csvText is null.");
                }
            }

            return false;
        }
    }
    
    //data 저장할때
    public static void SaveData()
    {
        // Columns follow saveKeyList; keys not in that list are not written to the file.
        tempString = string.Empty;
		ParseTableListToCSV(saveDataTableList, out tempString, saveKeyList);
		SaveFileToStorage (SHEETNAME_NEWSAVEDATA, System.Text.Encoding.UTF8.GetBytes (tempString), _prefix, _extension);
    }

	public static void SaveData(ESHOPITEM type)
	{
		// Each case writes one shop table to its own sheet with the same three-column key list, so
		// other columns in those tables are not written. Other enum values write nothing.
		switch(type){
		case ESHOPITEM.CAT:
			tempString = string.Empty;
			ParseTableListToCSV(CatCDataTableList, out tempString, saveKeyList);
			SaveFileToStorage (SHEETNAME_CACDATA, System.Text.Encoding.UTF8.GetBytes (tempString), _prefix, _extension);
			break;
		case ESHOPITEM.GLASS:
			tempString = string.Empty;
			ParseTableListToCSV(GlassCDataTableList, out tempString, saveKeyList);
			SaveFileToStorage (SHEETNAME_GLADATA, System.Text.Encoding.UTF8.GetBytes (tempString), _prefix, _extension);
			break;
		case ESHOPITEM.HAIR:
			tempString = string.Empty;
			ParseTableListToCSV(HairCDataTableList, out tempString, saveKeyList);
			SaveFileToStorage (SHEETNAME_HAIRDATA, System.Text.Encoding.UTF8.GetBytes (tempString), _prefix, _extension);
			break;
		case ESHOPITEM.HAT:
			tempString = string.Empty;
			ParseTableListToCSV(HatCDataTableList, out tempString, saveKeyList);
			SaveFileToStorage (SHEETNAME_HATDATA, System.Text.Encoding.UTF8.GetBytes (tempString), _prefix, _extension);
			break;
		}
	}
    
    //CSV용 텍스트로 변환해서 string 리턴
    public static bool ParseTableListToCSV(List<Hashtable> csvTableList, out string csvText, List<string> sortOrderList = null)
    {
        csvText = string.Empty;
        List<string> refHashKeyList = new List<string>();
        int keyIndex = 0;
        
        // Header row: keys joined by tabs, with no leading tab.
        if (sortOrderList != null)
        {
            foreach (string keyName in sortOrderList)
            {
                refHashKeyList.Add(keyName);
                
                if (keyIndex >= 1)
                {
                    csvText = csvText + "\t";
                }
                csvText = csvText + keyName;
                keyIndex++;
            }
        }
        else
        {
            if (csvTableList != null && csvTableList.Count > 0)
            {
                Hashtable firstHashtable = csvTableList[0];
                
                // Column order comes from Hashtable enumeration and need not match the order of
                // the loaded file.
                foreach (string keyName in firstHashtable.Keys)
                {
                    refHashKeyList.Add(keyName);
                    
                    if (keyIndex >= 1)
                    {
                        csvText = csvText + "\t";
                    }
                    csvText = csvText + keyName;
                    keyIndex++;
                }
            }
            else
            {
                Debug.Log("LCStringParser.ParseTableListToCSV : csvTableList is null or 0.");
                // With no key list and an empty table, nothing is written and the result is false.
                return false;
            }
        }
        
        foreach(Hashtable tableHashtable in csvTableList)
        {
            // A newline goes before each row, so the text has no trailing newline and parses back
            // through ParseCSVToTableList.
            csvText = csvText + "\n";
            keyIndex = 0;
            foreach(string keyName in refHashKeyList)
            {
                if (keyIndex >= 1)
                {
                    csvText = csvText + "\t";
                }

                // A missing or null value leaves an empty cell so the columns stay aligned.
                if (tableHashtable[keyName] != null)
                {
                    csvText = csvText + tableHashtable[keyName].ToString();
                }
                keyIndex++;
            }
        }
        
        Debug.Log("LCStringParser.ParseTableToCSV >>> " + csvText);
        return true;
    }
    #endregion
    
}
