/// <summary>
/// The shop's four costume categories, in the order of its scrolls and buttons; MAX_ESHOPITEM
/// hides them all.
/// </summary>
public enum ESHOPITEM
{
	CAT,
	GLASS,
	HAT,
	HAIR,
	MAX_ESHOPITEM,
}
