using UnityEngine;

/// <summary>
/// The weapon menu: selects a gun, buys and upgrades it with "totalCoins", shows the reward panel and
/// starts play with the chosen gun. Gun 0 is free; short of coins, or playing a gun not bought, opens
/// DaligBox.
/// </summary>
public class MenuWeaponControlar : MonoBehaviour {
	public GameObject DaligBox;
	public GameObject rewardPanel;
	GunItems selectedItem = new GunItems ();

	public void ChangeItem (GunItems item) {
		selectedItem = item;
	}

	public void btnGunPurchase () {
		if (IsBought (selectedItem) || !Pay (selectedItem.price))
			return;
		SecurePlayerPrefs.SetString ("gunBought" + selectedItem.index, "true", Global.PASSWORD);
		PlayerPrefs.Save ();
	}

	public void Upgarde () {
		if (!IsBought (selectedItem)) {
			DaligBox.SetActive (true);
			return;
		}
		if (!Pay (selectedItem.upgradePrice))
			return;
		int level = SecurePlayerPrefs.GetInt ("gunLevel" + selectedItem.index, "0", Global.PASSWORD);
		SecurePlayerPrefs.SetString ("gunLevel" + selectedItem.index, (level + 1) + "", Global.PASSWORD);
		PlayerPrefs.Save ();
	}

	public void PlayBtn () {
		if (!IsBought (selectedItem)) {
			DaligBox.SetActive (true);
			return;
		}
		SecurePlayerPrefs.SetString ("selectedGunIndex", selectedItem.index + "", Global.PASSWORD);
		PlayerPrefs.Save ();
		GameObject.Find ("MainMenu(Clone)").GetComponent<MainMenu> ().ButtonClicked ("btnPlay");
	}

	public void rewardScreen () {
		rewardPanel.SetActive (true);
	}

	public void continu () {
		rewardPanel.SetActive (false);
		PlayBtn ();
	}

	bool IsBought (GunItems item) {
		return item.index == 0 || SecurePlayerPrefs.GetString ("gunBought" + item.index, "false", Global.PASSWORD) == "true";
	}

	// Takes the price from the coins, or opens the dialog when they are short.
	bool Pay (int price) {
		int coins = SecurePlayerPrefs.GetInt ("totalCoins", "0", Global.PASSWORD);
		if (coins < price) {
			DaligBox.SetActive (true);
			return false;
		}
		SecurePlayerPrefs.SetString ("totalCoins", (coins - price) + "", Global.PASSWORD);
		return true;
	}

	[System.Serializable]
	public class GunItems {
		public int index;
		public int price;
		public int upgradePrice;
	}
}
