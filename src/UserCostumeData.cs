/*
 * Holds the current costume ids for the cat, glasses, hat and hair, and maps each id to its
 * animator or sprite. GameDataManager fills the ids from save slots at the end of initData and
 * updates them in its costume setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
//user가 커스터마이징을 위해 바꾸는 Data
public class UserCostumeData : MonoBehaviour {

    [HideInInspector]
    public int _defaultcatCurCostumeID;
    [HideInInspector]
    public int _defaultglassCurCostumeID;
    [HideInInspector]
    public int _defaulthatCurCostumeID;
    [HideInInspector]
    public int _defaulthairCurCostumeID;

    public int _catCurCostumeID;
    public int _glassCurCostumeID;
    public int _hatCurCostumeID;
    public int _hairCurCostumeID;

    public List<RuntimeAnimatorController> _catAni;
    public List<Sprite> _glassSprite;
    public List<Sprite> _hatSprite;
    public List<Sprite> _hairSprite;

    /// <summary>
    /// The single yield lets the caller's yield return finish on the next frame.
    /// </summary>
    public IEnumerator SetCurrentCostume()
    {
        //current costume ID
        _catCurCostumeID = GameDataManager.Shared.GetCatCostumeID();
        _glassCurCostumeID = GameDataManager.Shared.GetGlassCostumeID();
        _hatCurCostumeID = GameDataManager.Shared.GetHatCostumeID();
        _hairCurCostumeID = GameDataManager.Shared.GetHairCostumeID();

        yield return null;

    }


    /// <summary>
    /// Each getter indexes its list by the current id, so each id must be a valid position in its
    /// list.
    /// </summary>
    public RuntimeAnimatorController GetCatCostume()
    {
        return _catAni[_catCurCostumeID];
    }

    public Sprite GetGlassCostume()
    {
        return _glassSprite[_glassCurCostumeID];
    }

    public Sprite GetHatCostume()
    {
        return _hatSprite[_hatCurCostumeID];
    }

    public Sprite GetHairCostume()
    {
        return _hairSprite[_hairCurCostumeID];
    }
}
