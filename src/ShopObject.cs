/*
 * Holds one shop entry; SetItem copies id, name, sprite file, prices, unlock flag and category
 * from a ShopItemData and shows that sprite on _item.
 */
using UnityEngine;

public class ShopObject : MonoBehaviour 
{
	
	public int    _id;
    public string _name;
    public string _fileName;
    public int    _coinPrice;
    public int    _inAppPirce;
    public UISprite _item;
    /// <summary>
    /// ShopManager sets this directly after purchases.
    /// </summary>
    public bool   _isUnLocked;


    public ESHOPITEM _type;
	
	public void SetItem(ShopItemData data)
	{
		_id = data._id;
        _name = data._name;
        _fileName = data._fileName;
		_coinPrice = data._coinPrice;
		_inAppPirce = data._inAppPirce;
		_isUnLocked = data._isUnLocked;
		_type = data._type;
        Debug.Log(_fileName);
        _item.spriteName = _fileName;
    }
}
