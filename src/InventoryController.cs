/*
 * Keeps coins and purchases in PlayerPrefs. Each item costs five times its index, whatever its
 * type, so item 3 costs 15 and item 0 costs nothing and always counts as bought. A purchase
 * subtracts the price and stores 1 under the key of the type, an underscore and the index.
 */
using UnityEngine;

//Coins and bought items, kept in PlayerPrefs; item 0 of each type is free.
public static class InventoryController
{
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt ("Coins", 0);
	}

	public static void AddCoins(int amount)
	{
		PlayerPrefs.SetInt ("Coins", GetCoins () + amount);
	}

	public static int getPrice(DressingCharacter.DressType type, int index)
	{
		return 5 * index;
	}

	public static bool isItemPurchased(DressingCharacter.DressType type, int index)
	{
		return getPrice (type, index) == 0 || PlayerPrefs.GetInt (type + "_" + index, 0) == 1;
	}

	public static bool canPurchase(DressingCharacter.DressType type, int index)
	{
		return GetCoins () >= getPrice (type, index);
	}

	public static void purchaseItem(DressingCharacter.DressType type, int index)
	{
		AddCoins (-getPrice (type, index));
		PlayerPrefs.SetInt (type + "_" + index, 1);
	}
}
