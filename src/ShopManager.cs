/*
 * Runs a costume shop screen with four categories (cat, glasses, hat, hair), where the player can
 * browse, buy with coins and equip items. Awake reads coins, equipped ids and unlock flags from
 * GameDataManager.Shared, fills the ShopObject lists, positions each scroll panel and counts
 * unlocked items. Setting _eShopState runs SetShowItem, which saves the browsed picks of other
 * categories through the Check*Unlock methods and swaps tabs. Setting _centerObject runs
 * SetCenterItemInfo, which refreshes price, buttons and preview. Hat and hair share one head slot,
 * and whenever one of their stored ids is set the other is written as 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference assigned in Awake; it stays null until this component's Awake has run.
    /// </summary>
    static ShopManager       instance = null;
    public static ShopManager _instance
    {
        get { return instance; }
    }
    /// <summary>
    /// Local copy of the coin balance; purchases subtract from it and write it back with SetCoin.
    /// </summary>
    public  int              _currentCoin;
    public UILabel           _showCoin;

    public UILabel           _showUserCostume;
    public UILabel           _showAllCostume;

    public UILabel           _showShopBoy;
    public UISprite          _showShopBoySprite;
    public UISprite          _showUnLocked;

    /// <summary>
    /// Indexed 0 cat, 1 glass, 2 hat, 3 hair, the same order as _itemSprite and the first four
    /// _buttonSprite entries.
    /// </summary>
    public List<UIPanel>     _scroll;
    public List<UISprite>    _itemSprite;
    /// <summary>
    /// Entries 0 to 3 are the category tabs, 4 is the action button whose sprite turns gray when
    /// coins are short, and 5 is shown only while a locked cat item is centered.
    /// </summary>
    public List<UIButton>    _buttonSprite;

    public ShopObject        _currentCat;
    public ShopObject        _currentGlass;
    /// <summary>
    /// Shared by hat and hair; its _type decides which stored id it is saved to.
    /// </summary>
    public ShopObject        _currentHead;

    /// <summary>
    /// BUY while the centered item is locked, PLAY once it is unlocked.
    /// </summary>
    public ShopManager.EBUTTON _buttonState;
    public ESHOPITEM         _eShopState
    {
        get { return eShopState; }
        set
        {
            // SetShowItem works only from its parameter, so it runs before the backing field
            // changes.
            SetShowItem(value);
            eShopState = value;
        }
    }
    private ESHOPITEM        eShopState;

    public UILabel          _itemText;
    public UILabel          _itemCoinPrice;
    public UILabel          _itemInAppPrice;

    public UICenterOnChild       _currentCap;

    public GameObject        _shareButton;
    public GameObject        _shareObject;

    /// <summary>
    /// Scroll panels start from these values and shift 70 units per item id.
    /// </summary>
    private Vector3          _firstScrollVector = new Vector3(280.0f,-80.0f,0.0f);
    /// <summary>
    /// A Vector3 is assigned to a Vector2 here; the implicit conversion drops z.
    /// </summary>
    private Vector2          _firstScrollOffset = new Vector3(-280.0f,0.0f,0.0f);
    /// <summary>
    /// The code indexes these lists by item _id and by position in the shared data lists, so entry
    /// i must hold the item with id i.
    /// </summary>
    public List<ShopObject>  _catItem;
    public List<ShopObject>  _hatItem;
    public List<ShopObject>  _glassItem;
    public List<ShopObject>  _hairItem;
    /// <summary>
    /// Each entry only gets the "UI_Shop_None" sprite in Awake and is never bound to data.
    /// </summary>
    public List<ShopObject>  _noneItem;

    [SerializeField]
    private ShopObject      centerObject;

    public ShopObject       _centerObject
    {
        get { return centerObject; }
        set
        {
            // Runs before the field is assigned, so inside SetCenterItemInfo _centerObject still
            // returns the previous center item.
            SetCenterItemInfo(value);
            centerObject = value;
        }
    }


    /// <summary>
    /// Total excludes entry 0 of each list, matching the i != 0 skip when unlocked items are
    /// counted; lists of 5, 4, 3 and 6 give 4 + 3 + 2 + 5 = 14.
    /// </summary>
    public int _maxCostumeCount;
    public int _curCostumeCount;

    public Animator _shopBoyAni;
    public Animator _shopBoyCommentAni;

    public bool      _showShareState;
    // Use this for initialization
    void Awake()
    {
        _showShareState = false;
        instance = this;
        _curCostumeCount = 0;
        _maxCostumeCount = 0;

        // Added to the glass, hat and hair ids below; at 0 it leaves the scroll positions
        // depending on the ids alone.
        int InappReset = 0;

        _currentCoin = GameDataManager.Shared.GetCoin();

        _maxCostumeCount = GameDataManager.Shared.catList.Count  -1+
                           GameDataManager.Shared.hatList.Count  -1+
                           GameDataManager.Shared.hairList.Count -1+
                           GameDataManager.Shared.glassList.Count-1;



        // Clip offset and panel position move by the same amount in opposite directions, so the
        // panel opens scrolled to the equipped item; cat id 2 gives clipOffset.x = -280 + 140 =
        // -140 and localPosition.x = 280 - 140 = 140.
        _scroll[0].clipOffset = new Vector2(_firstScrollOffset.x + (GameDataManager.Shared._userCostumeData._catCurCostumeID) * 70.0f, _firstScrollOffset.y);
        _scroll[0].gameObject.transform.localPosition = new Vector3(_firstScrollVector.x - (GameDataManager.Shared._userCostumeData._catCurCostumeID) * 70.0f, _scroll[0].gameObject.transform.localPosition.y, _firstScrollVector.z);

        _scroll[1].clipOffset = new Vector2(_firstScrollOffset.x + (GameDataManager.Shared._userCostumeData._glassCurCostumeID+InappReset) * 70.0f, _firstScrollOffset.y);
        _scroll[1].gameObject.transform.localPosition = new Vector3(_firstScrollVector.x - (GameDataManager.Shared._userCostumeData._glassCurCostumeID+InappReset) * 70.0f, _scroll[1].gameObject.transform.localPosition.y, _firstScrollVector.z);

        _scroll[2].clipOffset = new Vector2(_firstScrollOffset.x + (GameDataManager.Shared._userCostumeData._hatCurCostumeID+InappReset) * 70.0f, _firstScrollOffset.y);
        _scroll[2].gameObject.transform.localPosition = new Vector3(_firstScrollVector.x - (GameDataManager.Shared._userCostumeData._hatCurCostumeID+InappReset) * 70.0f, _scroll[2].gameObject.transform.localPosition.y, _firstScrollVector.z);

        _scroll[3].clipOffset = new Vector2(_firstScrollOffset.x + (GameDataManager.Shared._userCostumeData._hairCurCostumeID+InappReset) * 70.0f, _firstScrollOffset.y);
        _scroll[3].gameObject.transform.localPosition = new Vector3(_firstScrollVector.x - (GameDataManager.Shared._userCostumeData._hairCurCostumeID+InappReset) * 70.0f, _scroll[3].gameObject.transform.localPosition.y, _firstScrollVector.z);

        

        // Each list must have at least as many ShopObjects as its data list has entries, otherwise
        // indexing throws; entry 0 is never counted as owned.
        for (int i = 0; i < GameDataManager.Shared.catList.Count ; ++i)
        {
            _catItem[i].SetItem (GameDataManager.Shared.catList[i]);
            if (GameDataManager.Shared.catList[i]._isUnLocked && i != 0 )
            {
                _curCostumeCount ++;
            }

        }

        for (int i = 0; i < GameDataManager.Shared.hatList.Count; ++i)
        {
            _hatItem[i].SetItem(GameDataManager.Shared.hatList[i]);
            if (GameDataManager.Shared.hatList[i]._isUnLocked && i != 0)
            {
                _curCostumeCount++;
            }
        }

        for (int i = 0; i < GameDataManager.Shared.hairList.Count; ++i)
        {
            _hairItem[i].SetItem(GameDataManager.Shared.hairList[i]);
            if (GameDataManager.Shared.hairList[i]._isUnLocked && i != 0 )
            {
                _curCostumeCount++;
            }
        }

        for (int i = 0; i < GameDataManager.Shared.glassList.Count; ++i)
        {
            _glassItem[i].SetItem(GameDataManager.Shared.glassList[i]);
            if (GameDataManager.Shared.glassList[i]._isUnLocked && i != 0)
            {
                _curCostumeCount++;
            }
        }

        for (int i = 0; i <  _noneItem.Count; ++i)
        {
            _noneItem[i]._item.spriteName = "UI_Shop_None";
        }

        _showCoin.text = _currentCoin.ToString();
        _showAllCostume.text = _maxCostumeCount.ToString();
        _showUserCostume.text = _curCostumeCount.ToString();



        // Preview shows the equipped items; when a hat is equipped the hair preview falls back to
        // hair entry 0, otherwise the hat preview falls back to hat entry 0.
        _itemSprite[0].spriteName = _catItem[GameDataManager.Shared._userCostumeData._catCurCostumeID]._fileName;
        _itemSprite[1].spriteName = _glassItem[GameDataManager.Shared._userCostumeData._glassCurCostumeID]._fileName;
        if (GameDataManager.Shared._userCostumeData._hatCurCostumeID != 0)
        {
            _itemSprite[2].spriteName = _hatItem[GameDataManager.Shared._userCostumeData._hatCurCostumeID ]._fileName;
            _itemSprite[3].spriteName = _hairItem[0]._fileName;
        }
        else
        {
            _itemSprite[2].spriteName = _hatItem[0]._fileName;
            _itemSprite[3].spriteName = _hairItem[GameDataManager.Shared._userCostumeData._hairCurCostumeID]._fileName;
        }

        // Goes through the property, so SetShowItem(CAT) runs here and opens the cat tab.
        _eShopState = ESHOPITEM.CAT;
        // Teal (43, 255, 207) marks the equipped or just-bought item throughout this class, white
        // an unlocked one and gray (177) a locked one.
        _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f );

        _shopBoyAni.enabled = true;

        // Replaces the tab comment (condition 1) shown by SetShowItem just above.
        ShowShopBoyComment(0);
    }

    void Update()
    {
        // Escape or K leaves the shop by loading "TestScene".
        if( Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.K) )
            Application.LoadLevel("TestScene");
    }

	/// <summary>
	/// Called from the _centerObject setter whenever a new item reaches the center; it sets the
	/// action button and share state from the lock flag, then updates the preview for the current
	/// category.
	/// </summary>
	void SetCenterItemInfo(ShopObject currentObj)
    {
        // Unlocked items switch to PLAY, show the share button and unlocked mark and hide the coin
        // price.
        if (currentObj._isUnLocked)
        {
            _buttonState = EBUTTON.PLAY;
            _shareButton.SetActive(true);
            _itemCoinPrice.gameObject.SetActive(false);
            _showUnLocked.gameObject.SetActive(true);
            _buttonSprite[4].hoverSprite = "UI_BTN_BG12";
            _buttonSprite[4].normalSprite = "UI_BTN_BG12";
            
        }
        else
        {
            // Locked items switch to BUY and also close the share panel, resetting _showShareState
            // so ShowShareObject next opens it.
            _buttonState = EBUTTON.BUY;
            _shareButton.GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
            _shareButton.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";
            _shareObject.SetActive(false);
            _showShareState = false;
            _shareButton.SetActive(false);
            _itemCoinPrice.gameObject.SetActive(true);
            _showUnLocked.gameObject.SetActive(false);
            // Button turns gray when coins fall short, e.g. 100 coins against a price of 150.
            if (_currentCoin < currentObj._coinPrice)
            {
                _buttonSprite[4].hoverSprite = "UI_BTN_BG12_Gray";
                _buttonSprite[4].normalSprite = "UI_BTN_BG12_Gray"; 
            }
            else
            {
                _buttonSprite[4].hoverSprite = "UI_BTN_BG12";
                _buttonSprite[4].normalSprite = "UI_BTN_BG12";
           }
            
        }

		// 현재 옷 중앙 1개만 보여주도록 셋팅
		if(_centerObject!=null)
		{
			_centerObject._item.gameObject.SetActive(true);

            // Cat
	    	if(_eShopState == ESHOPITEM.CAT)
	    	{
	    		// The browsed cat is kept in _currentCat so CheckCatUnlock and CheckAllUnlocked
	    		// can save it later.
	    		_currentCat = currentObj;
				_itemSprite[0].spriteName = currentObj._fileName;

                // Unlike the other categories there is no id != 0 test here, so cat id 0 can show
                // teal when equipped.
                if (currentObj._id == GameDataManager.Shared._userCostumeData._catCurCostumeID)
                {
                    _buttonSprite[5].gameObject.SetActive(false);
                    _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);
                }
                else if (currentObj._isUnLocked)
                {
                    _itemText.color = new Color(255f / 255.0f, 255f / 255.0f, 255f / 255.0f);
                    _buttonSprite[5].gameObject.SetActive(false);
                }
                else
                {
                    // Button 5 appears only for a locked cat.
                    _buttonSprite[5].gameObject.SetActive(true);
                    _itemText.color = new Color(177.0f / 255.0f, 177.0f / 255.0f, 177.0f / 255.0f);
                }

	    	}

	    	if(_eShopState == ESHOPITEM.GLASS)
	    	{
	    		_currentGlass = currentObj;
	    		_itemSprite[1].spriteName = currentObj._fileName;

                // Id 0 never gets teal in this category.
                if (currentObj._id == GameDataManager.Shared._userCostumeData._glassCurCostumeID && currentObj._id != 0)
                {
                    _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);
                }
                else if (currentObj._isUnLocked)
                {
                    _itemText.color = new Color(255f / 255.0f, 255f / 255.0f, 255f / 255.0f);
                }
                else
                {
                    _itemText.color = new Color(177.0f / 255.0f, 177.0f / 255.0f, 177.0f / 255.0f);
                }
	    	}

	    	// Hat and hair form an if / else-if pair and both write _currentHead, so the head slot
	    	// always holds the last browsed hat or hair.
	    	if(_eShopState == ESHOPITEM.HAT)
	    	{
	    		_currentHead = currentObj;
				_itemSprite[2].spriteName = currentObj._fileName;

                if (currentObj._id == GameDataManager.Shared._userCostumeData._hatCurCostumeID && currentObj._id != 0)
                {
                    _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);
                }
                else if (currentObj._isUnLocked)
                {
                    _itemText.color = new Color(255f / 255.0f, 255f / 255.0f, 255f / 255.0f);
                }
                else
                {
                    _itemText.color = new Color(177.0f / 255.0f, 177.0f / 255.0f, 177.0f / 255.0f);
                }
	    	}
	    	else if(_eShopState == ESHOPITEM.HAIR)
	    	{
	    		_currentHead = currentObj;
	    		_itemSprite[3].spriteName = currentObj._fileName;
                Debug.Log("F");

                if (currentObj._id == GameDataManager.Shared._userCostumeData._hairCurCostumeID && currentObj._id != 0)
                {
                    _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);
                }
                else if (currentObj._isUnLocked)
                {
                    _itemText.color = new Color(255f / 255.0f, 255f / 255.0f, 255f / 255.0f);
                }
                else
                {
                    _itemText.color = new Color(177.0f / 255.0f, 177.0f / 255.0f, 177.0f / 255.0f);
                }
	    	}

	    } 
		
        // Name and price labels are set in every case, even when the price label is hidden.
        _itemText.text = currentObj._name;
        _itemCoinPrice.text = currentObj._coinPrice.ToString();

		currentObj._item.gameObject.SetActive(false);
	}

	/// <summary>
	/// Spends coins on the centered item in the current category; with too few coins it only shows
	/// comment 5 and returns, otherwise e.g. 120 coins and a price of 80 leave 40, which is saved.
	/// </summary>
	public void BuyCurrentItem()
	{
        if (_currentCoin < _centerObject._coinPrice)
        {
            ShowShopBoyComment(5);
            return;
        }

		_currentCoin -= _centerObject._coinPrice;

		GameDataManager.Shared.SetCoin(_currentCoin);
        _showCoin.text = _currentCoin.ToString();



		// Unlock is saved through GameDataManager before the local flags are changed below.
		GameDataManager.Shared.SetCostumeData(_centerObject._id, _eShopState, true);
        
		// centerObject 의 위치에 따른 구입 -> 옷에 대한 정보는 centerObject 에 존재
		switch(_eShopState)
		{
			case ESHOPITEM.CAT:
            ShowShopBoyComment(6);
			// Both the ShopObject and the shared list entry are flagged: SetCenterItemInfo reads
			// the ShopObject, and Awake reads the shared list.
			_catItem[_centerObject._id]._isUnLocked = true;
            GameDataManager.Shared.catList[_centerObject._id]._isUnLocked = true;


			break;
			case ESHOPITEM.GLASS:
            // Cat purchases use comment 6, every other category uses 7.
            ShowShopBoyComment(7);
			_glassItem[_centerObject._id]._isUnLocked = true;
            GameDataManager.Shared.glassList[_centerObject._id]._isUnLocked = true;
			break;
			case ESHOPITEM.HAT:
            ShowShopBoyComment(7);
			_hatItem[_centerObject._id]._isUnLocked = true;
            GameDataManager.Shared.hatList[_centerObject._id]._isUnLocked = true;

			break;
			case ESHOPITEM.HAIR:
            ShowShopBoyComment(7);
			_hairItem[_centerObject._id]._isUnLocked = true;
            GameDataManager.Shared.hairList[_centerObject._id]._isUnLocked = true;

			break;
        }

        ShopSoundManager.Shared.PlaySFXSound(ShopSoundManager.eSFX.E_SFX_BUY);


        ///Setting
        _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);

        // Mirrors the unlocked branch of SetCenterItemInfo, and also counts the new item and hides
        // button 5.
        _itemCoinPrice.gameObject.SetActive(false);
        _showUnLocked.gameObject.SetActive(true);
        _curCostumeCount ++;
        _showUserCostume.text = _curCostumeCount.ToString();
        _shareButton.SetActive(true);
        _buttonSprite[4].hoverSprite = "UI_BTN_BG12";
        _buttonSprite[4].normalSprite = "UI_BTN_BG12";
        _buttonSprite[5].gameObject.SetActive(false);
        _buttonState = EBUTTON.PLAY;
    }
    /// <summary>
    /// Unlocks the centered item as a cat without spending coins; _centerObject must be a cat item,
    /// since its id indexes the cat lists.
    /// </summary>
    public void RestoreCatItem()
    {

        _catItem[_centerObject._id]._isUnLocked = true;
        GameDataManager.Shared.catList[_centerObject._id]._isUnLocked = true;
        GameDataManager.Shared.SetCostumeData(_centerObject._id, ESHOPITEM.CAT, true);

        ///Setting
        _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);

        _itemCoinPrice.gameObject.SetActive(false);
        _showUnLocked.gameObject.SetActive(true);
        _curCostumeCount++;
        _showUserCostume.text = _curCostumeCount.ToString();
        _shareButton.SetActive(true);
        _buttonSprite[4].hoverSprite = "UI_BTN_BG12";
        _buttonSprite[4].normalSprite = "UI_BTN_BG12";
        _buttonSprite[5].gameObject.SetActive(false);
        _buttonState = EBUTTON.PLAY;
    }
    /// <summary>
    /// Shows a random line from GameDataManager.Shared.boyList whose _textCondition equals
    /// condition: 0 at start, 1 to 4 per tab, 5 for too few coins, 6 for a cat purchase, 7 for
    /// other purchases.
    /// </summary>
    public   void ShowShopBoyComment(int condition)
    {
        // Condition picks the shop boy sprite and text colour; every value except 5, 6 and 7 uses
        // the normal look.
        if (condition == 5)
        {
            _showShopBoySprite.spriteName = "UI_Shop_Boy_Crying";
            _showShopBoy.color = new Color(255f / 255.0f, 41f / 255.0f, 255f / 255.0f);
        }
        else if( condition == 6 || condition ==7 )
        {
            _showShopBoySprite.spriteName = "UI_Shop_Boy_Buy";
            _showShopBoy.color = new Color(43f / 255.0f, 255f / 255.0f, 207f / 255.0f);
        }
        else
        {
            _showShopBoySprite.spriteName = "UI_Shop_Boy_Normal";
            _showShopBoy.color = new Color(177f / 255.0f, 177f / 255.0f, 177f / 255.0f);
        }

        // Rebind resets the animator so the birth animation restarts even if it is already
        // playing.
        _shopBoyCommentAni.Rebind();
        _shopBoyCommentAni.Play("ShopBoyCommentBirth");

        List<ShopBoy> tmpBoy = new List<ShopBoy>();
        for (int i = 0; i < GameDataManager.Shared.boyList.Count ;i++)
        {
            if (GameDataManager.Shared.boyList[i]._textCondition == condition )
            {
                tmpBoy.Add(GameDataManager.Shared.boyList[i]);
            }
        }

        int rangeMin = 0;
        int rangeMax = tmpBoy.Count;

        // Random.Range with ints excludes the maximum, so the index lies in 0 to count - 1; if no
        // line matches, count is 0 and tmpBoy[0] throws.
        int randNum = Random.Range(rangeMin, rangeMax);

        _showShopBoy.text = tmpBoy[randNum]._textContents;

        tmpBoy.Clear();
    }


    /// <summary>
    /// Unlocks the cat whose index is the last dot-separated part of sku, e.g. "x.y.3" gives cat 3;
    /// a non-numeric last part makes Convert.ToInt32 throw.
    /// </summary>
    public void PurchaseCat(string sku)
    {
        string[] idStr = sku.Split('.');
        int strSize = idStr.Length;
        Debug.Log(idStr[strSize - 1]);
        _catItem[System.Convert.ToInt32(idStr[strSize-1])]._isUnLocked = true;

        GameDataManager.Shared.catList[System.Convert.ToInt32(idStr[strSize - 1])]._isUnLocked = true;
        GameDataManager.Shared.SetCostumeData(System.Convert.ToInt32(idStr[strSize - 1]), ESHOPITEM.CAT, true);



        ///Setting
        _itemText.color = new Color(43.0f / 255.0f, 255.0f / 255.0f, 207.0f / 255.0f);

        _itemCoinPrice.gameObject.SetActive(false);
        _showUnLocked.gameObject.SetActive(true);
        _curCostumeCount++;
        _showUserCostume.text = _curCostumeCount.ToString();
        _shareButton.SetActive(true);
        _buttonSprite[4].hoverSprite = "UI_BTN_BG12";
        _buttonSprite[4].normalSprite = "UI_BTN_BG12";
        _buttonSprite[5].gameObject.SetActive(false);
        _buttonState = EBUTTON.PLAY;
    }

    /// <summary>
    /// Commits the browsed picks as the equipped costume: each browsed item that is still locked
    /// falls back to the equipped one, and a null pick leaves its stored id unchanged. The ids are
    /// then saved through the Set*CostumeID calls, and the method returns true in every case.
    /// </summary>
    public bool CheckAllUnlocked()
    {
        if (_currentCat == null)
        {
            Debug.Log("Didnt Selected");
        }
        else if (_currentCat._isUnLocked == false)
        {
            _currentCat = _catItem[GameDataManager.Shared._userCostumeData._catCurCostumeID];
        }

        if (_currentGlass== null)
        {
            Debug.Log("Didnt Selected");
        }
        else if (_currentGlass._isUnLocked == false)
        {
            Debug.Log("Glass Didn't Unlock");
            _currentGlass = _glassItem[GameDataManager.Shared._userCostumeData._glassCurCostumeID];
        }

        if (_currentHead == null)
        {
            Debug.Log("Didnt Selected");
        }
        else
        {
            if(_currentHead._isUnLocked == false)
            {
                Debug.Log("Head Didn't Unlock");

                switch (_currentHead._type)
                { 
                case ESHOPITEM.HAT:
                    // A locked hat falls back to the equipped head; e.g. hat id 0 and hair id 2
                    // make _currentHead = _hairItem[2].
                    _currentHead = (GameDataManager.Shared._userCostumeData._hatCurCostumeID == 0) ? _hairItem[GameDataManager.Shared._userCostumeData._hairCurCostumeID] : _hatItem[GameDataManager.Shared._userCostumeData._hatCurCostumeID];
                    break;
                case ESHOPITEM.HAIR:
                    _currentHead = (GameDataManager.Shared._userCostumeData._hairCurCostumeID == 0) ? _hatItem[GameDataManager.Shared._userCostumeData._hatCurCostumeID] : _hairItem[GameDataManager.Shared._userCostumeData._hairCurCostumeID];
                    break;
                }
            }

        }

        if (_currentCat != null)
        {
            GameDataManager.Shared._userCostumeData._catCurCostumeID = _currentCat._id;
        }
        
        if (_currentGlass != null)
        {
            GameDataManager.Shared._userCostumeData._glassCurCostumeID = _currentGlass._id;
        }
        if (_currentHead != null)
        {
            // Saving a hair clears the hat id and the reverse, keeping at most one head item
            // equipped.
            switch (_currentHead._type)
            {
                case ESHOPITEM.HAIR:
                    GameDataManager.Shared._userCostumeData._hatCurCostumeID = 0;
                    GameDataManager.Shared._userCostumeData._hairCurCostumeID = _currentHead._id;
                    break;
                case ESHOPITEM.HAT:
                    GameDataManager.Shared._userCostumeData._hairCurCostumeID = 0;
                    GameDataManager.Shared._userCostumeData._hatCurCostumeID = _currentHead._id;
                    break;
            }
        }

        GameDataManager.Shared.SetCatCostumeID(GameDataManager.Shared._userCostumeData._catCurCostumeID);
        GameDataManager.Shared.SetGlassCostumeID(GameDataManager.Shared._userCostumeData._glassCurCostumeID);
        GameDataManager.Shared.SetHatCostumeID(GameDataManager.Shared._userCostumeData._hatCurCostumeID);
        GameDataManager.Shared.SetHairCostumeID(GameDataManager.Shared._userCostumeData._hairCurCostumeID);

        return true;
    }

    /// <summary>
    /// Runs on every tab change: saves the browsed picks of the other categories, shows the tab
    /// comment (1 to 4), shows button 4 and hides button 5, then switches tab icons.
    /// </summary>
    void SetShowItem(ESHOPITEM currentState)
    {
        switch(currentState)
        {
            case ESHOPITEM.CAT:
                // The tab being entered is not checked here, only the others; HAT and HAIR both
                // check the shared head slot.
                CheckHeadUnlock();
                CheckGlassUnlock();

                ShowShopBoyComment(1);
                _buttonSprite[5].gameObject.SetActive(false);
                _buttonSprite[4].gameObject.SetActive(true);
                
                
                // Calls with false only swap tab icons; the single call with true also leaves its
                // own scroll as the only active one.
                SetGlassButton(false);
                SetHatButton(false);
                SetHairButton(false);
                SetCatButton(true);
            break;
            case ESHOPITEM.GLASS:
                CheckCatUnlock();
                CheckHeadUnlock();

                ShowShopBoyComment(2);
                _buttonSprite[5].gameObject.SetActive(false);
                _buttonSprite[4].gameObject.SetActive(true);
                
                SetCatButton(false);
                SetHatButton(false);
                SetHairButton(false);
                SetGlassButton(true);
            break;

            case ESHOPITEM.HAT:
                CheckCatUnlock();
                CheckHeadUnlock();
                CheckGlassUnlock();

                ShowShopBoyComment(3);
                _buttonSprite[5].gameObject.SetActive(false);
                _buttonSprite[4].gameObject.SetActive(true);
                
                SetCatButton(false);
                SetGlassButton(false);
                SetHairButton(false);
                SetHatButton(true);

                // Only the preview of the open head category is visible.
                _itemSprite[2].gameObject.SetActive(true);
                _itemSprite[3].gameObject.SetActive(false);
            break;

            case ESHOPITEM.HAIR:
                CheckCatUnlock();
                CheckHeadUnlock();
                CheckGlassUnlock();
                ShowShopBoyComment(4);
                _buttonSprite[5].gameObject.SetActive(false);
                _buttonSprite[4].gameObject.SetActive(true);
                
                SetCatButton(false);
                SetGlassButton(false);
                SetHatButton(false);
                SetHairButton(true);

                _itemSprite[3].gameObject.SetActive(true);
                _itemSprite[2].gameObject.SetActive(false);
            break;
            // Hides the action buttons and all four scroll panels.
            case ESHOPITEM.MAX_ESHOPITEM:
                _buttonSprite[4].gameObject.SetActive(false);
                _buttonSprite[5].gameObject.SetActive(false);

                _scroll[0].gameObject.SetActive(false);
                _scroll[1].gameObject.SetActive(false);
                _scroll[2].gameObject.SetActive(false);
                _scroll[3].gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Saves the browsed cat if unlocked, otherwise re-saves the stored id, then draws the preview
    /// from _userCostumeData._catCurCostumeID.
    /// </summary>
    void CheckCatUnlock()
    {
        if (_currentCat == null)
        {
            GameDataManager.Shared.SetCatCostumeID(GameDataManager.Shared._userCostumeData._catCurCostumeID);
        }
        else if (_currentCat._isUnLocked == true)
        {
            GameDataManager.Shared.SetCatCostumeID(_currentCat._id);
        }
        else
        {
            GameDataManager.Shared.SetCatCostumeID(GameDataManager.Shared._userCostumeData._catCurCostumeID);
        }

        _itemSprite[0].spriteName = _catItem[GameDataManager.Shared._userCostumeData._catCurCostumeID]._fileName;
    }

    /// <summary>
    /// From CheckHeadUnlock this is reached only with a locked, non-null _currentHead, so it takes
    /// the last branch and re-saves the stored hat id.
    /// </summary>
    void CheckHatUnlock()
    {
        if (_currentHead == null)
        {
            GameDataManager.Shared.SetHatCostumeID(GameDataManager.Shared._userCostumeData._hatCurCostumeID);
        }
        else if (_currentHead._isUnLocked == true)
        {
            GameDataManager.Shared.SetHatCostumeID(_currentHead._id);
        }
        else
        {
            GameDataManager.Shared.SetHatCostumeID(GameDataManager.Shared._userCostumeData._hatCurCostumeID);
        }
    }

    /// <summary>
    /// Same as CheckHatUnlock for the hair id, reached on the same locked-head path.
    /// </summary>
    void CheckHairUnlock()
    {
        if (_currentHead == null)
        {
            GameDataManager.Shared.SetHairCostumeID(GameDataManager.Shared._userCostumeData._hairCurCostumeID);
        }
        else if (_currentHead._isUnLocked == true)
        {
            GameDataManager.Shared.SetHairCostumeID(_currentHead._id);
        }
        else
        {
            GameDataManager.Shared.SetHairCostumeID(GameDataManager.Shared._userCostumeData._hairCurCostumeID);
        }
    }

    /// <summary>
    /// Does nothing when no head item has been browsed. An unlocked hair or hat becomes the stored
    /// head and zeroes the other id; a locked one keeps the stored ids.
    /// </summary>
    void CheckHeadUnlock()
    {
        if(_currentHead!=null)
        {
            switch(_currentHead._type)
            {
                case ESHOPITEM.HAIR:
                if (_currentHead._isUnLocked)
                {
                    GameDataManager.Shared._userCostumeData._hatCurCostumeID = 0;
                    GameDataManager.Shared._userCostumeData._hairCurCostumeID = _currentHead._id;

                }
                else
                {

                    CheckHairUnlock();
                    CheckHatUnlock();
                }
                break;
                case ESHOPITEM.HAT:
                if (_currentHead._isUnLocked)
                {
                    GameDataManager.Shared._userCostumeData._hairCurCostumeID = 0;
                    GameDataManager.Shared._userCostumeData._hatCurCostumeID = _currentHead._id;

                }
                else
                {
                    CheckHairUnlock();
                    CheckHatUnlock();
                }
                break;
            }
            // Both previews are set; SetShowItem decides which one is visible.
            _itemSprite[2].spriteName = _hatItem[GameDataManager.Shared._userCostumeData._hatCurCostumeID]._fileName;
            _itemSprite[3].spriteName = _hairItem[GameDataManager.Shared._userCostumeData._hairCurCostumeID]._fileName;
            GameDataManager.Shared.SetHatCostumeID(GameDataManager.Shared._userCostumeData._hatCurCostumeID);
            GameDataManager.Shared.SetHairCostumeID(GameDataManager.Shared._userCostumeData._hairCurCostumeID);
        }
        

        
    }
   
    /// <summary>
    /// Same rule as CheckCatUnlock for glasses.
    /// </summary>
    void CheckGlassUnlock()
    {
        if (_currentGlass == null)
        {
            GameDataManager.Shared.SetGlassCostumeID(GameDataManager.Shared._userCostumeData._glassCurCostumeID);
        }
        else if (_currentGlass._isUnLocked == true)
        {
            GameDataManager.Shared.SetGlassCostumeID(_currentGlass._id);
        }
        else
        {
            GameDataManager.Shared.SetGlassCostumeID(GameDataManager.Shared._userCostumeData._glassCurCostumeID);
            Debug.Log("Check Glass : Didn't Unlock" );
        }

        _itemSprite[1].spriteName = _glassItem[GameDataManager.Shared._userCostumeData._glassCurCostumeID]._fileName;

    }
    /// <summary>
    /// The four Set*Button methods share one pattern; true lights the tab icon and leaves only that
    /// category's scroll active, false only dims the icon.
    /// </summary>
    void SetCatButton(bool active)
    {
        if (active)
        {
            _buttonSprite[0].normalSprite = "UI_Icon_CatShop_On";
            _buttonSprite[0].hoverSprite = "UI_Icon_CatShop_On";

            _scroll[0].gameObject.SetActive(true);
            _scroll[1].gameObject.SetActive(false);
            _scroll[2].gameObject.SetActive(false);
            _scroll[3].gameObject.SetActive(false);
        }
        else
        {
            _buttonSprite[0].normalSprite = "UI_Icon_CatShop";
            _buttonSprite[0].hoverSprite = "UI_Icon_CatShop";
        }
    }

    void SetGlassButton(bool active)
    {
        if (active)
        {
            _buttonSprite[1].normalSprite = "UI_Icon_Glass_On";
            _buttonSprite[1].hoverSprite = "UI_Icon_Glass_On";

            _scroll[0].gameObject.SetActive(false);
            _scroll[1].gameObject.SetActive(true);
            _scroll[2].gameObject.SetActive(false);
            _scroll[3].gameObject.SetActive(false);
        }
        else
        {
            _buttonSprite[1].normalSprite = "UI_Icon_Glass";
            _buttonSprite[1].hoverSprite = "UI_Icon_Glass";
        }
    }

    void SetHatButton(bool active)
    {
        if (active)
        {
            _buttonSprite[2].normalSprite = "UI_Icon_Hat_On";
            _buttonSprite[2].hoverSprite = "UI_Icon_Hat_On";

            _scroll[0].gameObject.SetActive(false);
            _scroll[1].gameObject.SetActive(false);
            _scroll[2].gameObject.SetActive(true);
            _scroll[3].gameObject.SetActive(false);
        }
        else
        {
            _buttonSprite[2].normalSprite = "UI_Icon_Hat";
            _buttonSprite[2].hoverSprite = "UI_Icon_Hat";
        }
    }

    void SetHairButton(bool active)
    {
        if (active)
        {
            _buttonSprite[3].normalSprite = "UI_Icon_Hair_On";
            _buttonSprite[3].hoverSprite = "UI_Icon_Hair_On";

            _scroll[0].gameObject.SetActive(false);
            _scroll[1].gameObject.SetActive(false);
            _scroll[2].gameObject.SetActive(false);
            _scroll[3].gameObject.SetActive(true);
        }
        else
        {
            _buttonSprite[3].normalSprite = "UI_Icon_Hair";
            _buttonSprite[3].hoverSprite = "UI_Icon_Hair";

        }
    }
    /// <summary>
    /// State of the action button, kept in _buttonState.
    /// </summary>
    public  enum EBUTTON
    {
        BUY,
        PLAY,
        MAXEBUTTON,

    }

    /// <summary>
    /// Toggles the share panel and the share button's sprite, tracked by _showShareState.
    /// </summary>
    public void ShowShareObject()
    {
        if (_showShareState == true)
        {
            _shareButton.GetComponent<UIButton>().normalSprite = "UI_BTN_BG";
            _shareButton.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG";
            _shareObject.SetActive(false);
            _showShareState = false;

        }
        else
        {
            _shareButton.GetComponent<UIButton>().normalSprite = "UI_BTN_BG_On";
            _shareButton.GetComponent<UIButton>().hoverSprite = "UI_BTN_BG_On";
            _shareObject.SetActive(true);
            _showShareState = true;

        }
    }
}
