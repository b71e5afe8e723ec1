/*
 * Plain data holders for a shop item's identity, prices, unlock flag and type, and for conditioned
 * text.
 */
using UnityEngine;

public class ShopItemData
{
	public int _id;
	public string _name;
	public string _fileName;
	public int _coinPrice;
	public int _inAppPirce;
	public bool _isUnLocked;
	public ESHOPITEM _type;
}
public class ShopBoy
{
	public int _textCondition;
	public string _textContents;
}
