/*
 * One map theme: SetTheme shows it, informs the stage and sound managers, writes its purchase
 * state and localized titles into the shared UI, and returns its enemies to their stored
 * positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData : MonoBehaviour {

    /// <summary>
    /// 0 ~ 3 순서대로 도시, 숲, 동굴
    /// </summary>
    public int index;

    public List<GameObject> _enemyList = new List<GameObject>();

    public List<Vector3> _enemyPos = new List<Vector3>();

    //---------------------------

    public int priceForGold;

    public bool purchased;

    public float priceForCash;

    public bool canPurchaseGold;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetTheme() {

        gameObject.SetActive(true);
        GameData.Instance._stageMN.SetTheme(index);

        ApplyPurchaseInfo();

        ApplyTitle();

        GameData.Instance._soundMN.AudioBgmChk();

        for (int i = 0; i < _enemyList.Count; i++) {

            // _enemyPos is matched by position to _enemyList and needs at least as many entries.
            _enemyList[i].transform.localPosition = _enemyPos[i];

        }

    }

    public void ApplyPurchaseInfo() {

        // Ownership is read from the player's save by this map's index; owned and unowned maps
        // each show a different one of two UI objects.
        if (GameData.Instance._playerData._mapSaveData[index]) {

            GameData.Instance._uiMN._uiObj[37].SetActive(true);
            GameData.Instance._uiMN._uiObj[38].SetActive(false);

        }
        else {

            GameData.Instance._uiMN._inGameLabelUI[20].text = priceForGold.ToString();
            GameData.Instance._uiMN._uiObj[37].SetActive(false);
            GameData.Instance._uiMN._uiObj[38].SetActive(true);

        }

    }

    public void ApplyTitle() {

        // Index 1 builds the key MAP_TITLE_TYPE_1, which Localization.Get turns into the displayed
        // title.
        string title = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MAP_TITLE_TYPE_", index));

        GameData.Instance._uiMN._inGameLabelUI[18].text = title;

        string subTitle = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MAP_SUBTITLE_TYPE_", index));

        GameData.Instance._uiMN._inGameLabelUI[19].text = subTitle;

    }

}
