/*
 * Handles purchases and level-ups for the current monster and for the selected map. Each coin flow
 * runs in three steps. A Purchase or LevelUp method reads the price into coinValue and opens a
 * confirm popup that names the matching method. That method closes the popup, starts a coroutine
 * and shows loading. The coroutine waits one second and compares the player's coins with
 * coinValue: on success it charges the coins, updates save data and calls a Done method that saves
 * and refreshes the UI; on failure it hides loading and shows an error popup. Two other flows open
 * an external page and grant the monster without any coin check.
 */
using System.Collections;
using UnityEngine;

public class MonsterPurchase : MonoBehaviour 
{
	public int buytype = 0;
	/// <summary>
	/// Shared state: it is set by the Purchase or LevelUp step and read by the coroutine after its
	/// wait, so the confirm step must run first.
	/// </summary>
	public int coinValue = 0;

	void Awake()
	{
		// Registers this component on the shared GameData instance; a later instance's Awake
		// overwrites it.
		GameData.Instance._monsterPurchase = this;
	}

	public void PurchaseMonsterCoin()
	{
		int monsterIndex = GameData.Instance._playerData._nowMonster;
		// The same _nowMonster index selects both the price entry in _monsterDataList and the save
		// entry.
		coinValue = GameData.Instance._monsterDataList[monsterIndex]._cost;
		buytype = 0;
		// Builds the prompt from the STORE_BUY_MON_GOLD template, the localized name found under
		// MON_NAME_ plus the index, and the price.
		string sentence = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_BUY_MON_GOLD"),
		                                                                       Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_NAME_",monsterIndex)),
		                                                                       coinValue.ToString());
		// The last argument is the name of the confirm method below, BuyMonsterCoin.
		GameData.Instance._uiMN.PopUPBox(0,sentence,gameObject,"BuyMonsterCoin");
	}
	public void BuyMonsterCoin()
	{
		GameData.Instance._uiMN.PopUPClose();
		StartCoroutine(BuyMonsterCoinProcess());
		// StartCoroutine runs the coroutine only up to its first yield, the one-second wait, so
		// loading is shown before any coin check.
		GameData.Instance._uiMN.LoadingOn();
	}
	
	public IEnumerator BuyMonsterCoinProcess()
	{
		yield return new WaitForSeconds(1.0f);
		// Equal counts pass: 100 coins buys a 100-coin monster and leaves 0.
		if (GameData.Instance._playerData._coinCount >= coinValue) {
			Debug.Log ("can buy it");
			GameData.Instance._gm.CoinNum (-coinValue);
			// The entry is read out, changed and assigned back under the current monster's key.
			GameData.MonsterSaveData nowSave = GameData.Instance._playerData._monsterSaveDataDic [GameData.Instance._playerData._nowMonster];
			nowSave._lv = 1;
			GameData.Instance._playerData._monsterSaveDataDic [GameData.Instance._playerData._nowMonster] = nowSave;
			BuyMonsterDone ();
		} else {
			// Loading is turned off here because no Done method runs on this path; the error popup
			// gets no target object or callback.
			GameData.Instance._uiMN.LoadingOff();
			string sentenceBuild = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_4"));
			GameData.Instance._uiMN.PopUPBox (1,sentenceBuild,null,string.Empty);
		}
	}

	public void PurchaseMapCoin()
	{
		int nowSelectMapNum = GameData.Instance._monsterUI._nowSelectMapNum;
		
		// The selected map index picks both the MapData gold price and the MAP_TITLE_TYPE_ name.
		coinValue = GameData.Instance._monsterUI._mapList[nowSelectMapNum].GetComponent<MapData>().priceForGold;
		buytype = 0;
		string sentence = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_BUY_MAP_COIN"),
		                                                                       Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MAP_TITLE_TYPE_",nowSelectMapNum)),
		                                                                       coinValue.ToString());
		GameData.Instance._uiMN.PopUPBox(0,sentence,gameObject,"BuyMapCoin");
	}
	public void BuyMapCoin()
	{
		GameData.Instance._uiMN.PopUPClose();
		StartCoroutine(BuyMapCoinProcess());
		GameData.Instance._uiMN.LoadingOn();
	}

	public IEnumerator BuyMapCoinProcess()
	{
		yield return new WaitForSeconds(1.0f);
		if (GameData.Instance._playerData._coinCount >= coinValue) {
			Debug.Log ("can buy it");
			GameData.Instance._gm.CoinNum (-coinValue);
			// The index is read again after the wait rather than carried over from
			// PurchaseMapCoin, and the unlock is stored as true in _mapSaveData.
			int nowSelectMapNum = GameData.Instance._monsterUI._nowSelectMapNum;
			GameData.Instance._playerData._mapSaveData[nowSelectMapNum] = true;
			BuyMapDone ();
		} else {
			GameData.Instance._uiMN.LoadingOff();
			string sentenceBuild = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_4"));
			GameData.Instance._uiMN.PopUPBox (1,sentenceBuild,null,string.Empty);
		}
	}
	public void BuyMapDone()
	{
		// Saves first, then clears loading and calls SaveSelectMap on the monster UI.
		GameData.Instance.SaveData ();
		GameData.Instance._uiMN.LoadingOff();
		GameData.Instance._monsterUI.SaveSelectMap ();
	}

	public IEnumerator BuyBuyMonsterPurchaseProcess()
	{
		// Sets the current monster to level 1 after one second, with no coin check or charge.
		yield return new WaitForSeconds(1.0f);
		Debug.Log ("can buy it");
		GameData.MonsterSaveData nowSave = GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster];
		nowSave._lv = 1;
		GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster]= nowSave;
		BuyMonsterDone ();
	}
	public void BuyMonsterDone()
	{
		// Common finish for every monster grant: it saves, hides loading and refreshes the current
		// monster's exp and price display.
		GameData.Instance.SaveData ();
		GameData.Instance._uiMN.LoadingOff();
		GameData.Instance._uiMN.SetExpMonster (GameData.Instance._playerData._nowMonster);
		GameData.Instance._uiMN.SetPriceMonster (GameData.Instance._playerData._nowMonster);
	}

	public void PurchaseMonsterEvent()
	{
		int monsterIndex = GameData.Instance._playerData._nowMonster;
		GameData.Instance._soundMN.CallEffectSound (0);
		// Sound effect 0 plays for any index; only indices 5 and 6 go on to a popup.
		switch (monsterIndex) {
		case 5:
			PurchaseMonsterDotRangers ();
			break;
		case 6:
			PurchaseMonsterFacebook();
			break;
		}
	}

	public void PurchaseMonsterDotRangers()
	{
		int monsterIndex = GameData.Instance._playerData._nowMonster;
		buytype = 2;
		string sentence = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_BUY_MON_DR"),
		                                                                       Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_NAME_",monsterIndex)));
		GameData.Instance._uiMN.PopUPBox(0,sentence,gameObject,"BuyMonsterDotRangers");
	}

	public void BuyMonsterDotRangers()
	{
		GameData.Instance._uiMN.PopUPClose();
		// Opens an external page, then grants the monster one second later whatever happened on
		// that page; this flow shows no loading indicator.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.partnergame");
		StartCoroutine(BuyMonsterDotRangersProcess());
	}
	public IEnumerator BuyMonsterDotRangersProcess()
	{
		yield return new WaitForSeconds(1.0f);
		GameData.MonsterSaveData nowSave = GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster];
		nowSave._lv = 1;
		GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster]= nowSave;
		BuyMonsterDone ();
	}

	public void PurchaseMonsterFacebook()
	{
		int monsterIndex = GameData.Instance._playerData._nowMonster;
		buytype = 2;
		string sentence = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_BUY_MON_LIKE"),
		                                                                       Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_NAME_",monsterIndex)));
		GameData.Instance._uiMN.PopUPBox(0,sentence,gameObject,"BuyMonsterFacebook");
	}

	public void BuyMonsterFacebook()
	{
		GameData.Instance._uiMN.PopUPClose();
		// Same pattern as BuyMonsterDotRangers: open a page, then grant level 1 after one second.
		Application.OpenURL ("https://www.facebook.com/ExampleStudioPage");
		StartCoroutine(BuyMonsterFacebookProcess());
	}
	public IEnumerator BuyMonsterFacebookProcess()
	{
		yield return new WaitForSeconds(1.0f);
		GameData.MonsterSaveData nowSave = GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster];
		nowSave._lv = 1;
		GameData.Instance._playerData._monsterSaveDataDic[GameData.Instance._playerData._nowMonster]= nowSave;
		BuyMonsterDone ();
	}


	public void LevelUpMonsterCoin()
	{
		int monsterIndex = GameData.Instance._playerData._nowMonster;
		// Picks the next level's price from the current level, so level 1 charges level1cost and
		// level 2 charges level2cost; at any other level coinValue keeps its previous value.
		switch (GameData.Instance._playerData._monsterSaveDataDic [monsterIndex]._lv) {
		case 1:
			coinValue = GameData.Instance._monsterDataList[monsterIndex].level1cost;
			break;
		case 2:
			coinValue = GameData.Instance._monsterDataList[monsterIndex].level2cost;
			break;
		}

		buytype = 0;
		string sentence = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("STORE_LEVEL_COIN"),
		                                                                        Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_NAME_",monsterIndex)),
		                                                                       coinValue.ToString());
		GameData.Instance._uiMN.PopUPBox(0,sentence,this.gameObject,"LevelUpMonster");
	}
	public void LevelUpMonster()
	{
		GameData.Instance._uiMN.PopUPClose();
		StartCoroutine(LevelUpMonsterProcess());
		GameData.Instance._uiMN.LoadingOn();
	}
	
	public IEnumerator LevelUpMonsterProcess()
	{
		yield return new WaitForSeconds(1.0f);
		if (GameData.Instance._playerData._coinCount >= coinValue) {
			Debug.Log ("can buy it");
			GameData.Instance._gm.CoinNum (-coinValue);
			GameData.MonsterSaveData nowSave = GameData.Instance._playerData._monsterSaveDataDic [GameData.Instance._playerData._nowMonster];
			// Raises the level by one and resets exp to 0, so level 2 becomes 3.
			nowSave._lv++;
			nowSave._exp = 0;
			GameData.Instance._playerData._monsterSaveDataDic [GameData.Instance._playerData._nowMonster] = nowSave;
			LevelUpMonsterDone ();
			// Hides the max-upgrade button after any successful level-up. The check below also
			// hides _uiObj[1] once the level passes 2, so going from 2 to 3 hides both.
			GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(false);
			if(GameData.Instance._playerData._monsterSaveDataDic [GameData.Instance._playerData._nowMonster]._lv>2)
			{
				GameData.Instance._uiMN._uiObj[1].SetActive(false);
			}
		} else {
			GameData.Instance._uiMN.LoadingOff();
			string sentenceBuild = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_4"));
			GameData.Instance._uiMN.PopUPBox (1,sentenceBuild,null,string.Empty);
		}
	}
	public void LevelUpMonsterDone()
	{
		GameData.Instance.SaveData ();
		// Unlike BuyMonsterDone, this also closes the popup.
		GameData.Instance._uiMN.PopUPClose();
		GameData.Instance._uiMN.LoadingOff();
		GameData.Instance._uiMN.SetExpMonster (GameData.Instance._playerData._nowMonster);
		GameData.Instance._uiMN.SetPriceMonster (GameData.Instance._playerData._nowMonster);
	}
}
