/*
 * Loads monster definitions from a JSON text asset in Resources into the shared GameData tables,
 * builds a starting save when the player has none, and caps saved monster levels at 3, turning the
 * extra levels into coins. LoadInfo is the coroutine that drives the sequence: parse, first save,
 * coupon results, level check, achievements, then applying loaded data to the game manager and
 * monster UI. Later steps look up save entries and definitions by monster index, so both tables
 * must be filled before them. _loadMonsterChk records whether the last fill produced any entries.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class LoadMonsterInfo : MonoBehaviour {

    public string _fileName;

    JsonData _jsonList;

    public bool _loadMonsterChk;

	void Awake() {

        GameData.Instance._loadingMonster = this;

	}

    public IEnumerator LoadInfo() {

        // Resources.Load returns null when no text asset matches _fileName, and t.text below then
        // throws.
        TextAsset t = Resources.Load(_fileName, typeof(TextAsset)) as TextAsset;        
        Debug.Log("몬스터 정보 " + t.text);
        yield return t;
        yield return StartCoroutine(GetMonsterList(t.text));

        //첫 세이브 시 모센터 저장
        if (GameData.Instance._playerData._monsterSaveDataDic.Count == 0) {
            yield return StartCoroutine(SetSaveMonsterData());
        }

        yield return StartCoroutine(GameData.Instance._couponMN.InitCouponResult());

        // Must run after the save table exists, because it reads a save entry for every monster in
        // the UI list and a missing key throws KeyNotFoundException.
        CheckMonsterData();

        GameData.Instance._achievementMN.InitAchievement();

        GameData.Instance._gm.ApplyLoadData();
        GameData.Instance._monsterUI.ApplyMapSaveData();

    }

    //몬스터 업데이트에 맞춰 최대 3렙 이상 보유하고 있는 몬스터 정리
    public void CheckMonsterData() {

        for (int i = 0; i < GameData.Instance._monsterUI._monsterList.Count; i++) {

            int key = GameData.Instance._monsterUI._monsterList[i]._originIndex;

            // Example: a saved level of 5 with level2cost 100 becomes level 3 and adds 2 × 100 =
            // 200 coins.
            if (GameData.Instance._playerData._monsterSaveDataDic[key]._lv > 3) {

                // The entry is read out, changed and stored back under the same key so the
                // dictionary holds the capped level.
                GameData.MonsterSaveData tempData = GameData.Instance._playerData._monsterSaveDataDic[key];
                int tempLv = tempData._lv;
                tempData._lv = 3;
                GameData.Instance._playerData._monsterSaveDataDic[key] = tempData;
                int minusLv = tempLv - 3;

                GameData.Instance._playerData._coinCount += minusLv * GameData.Instance._monsterDataList[key].level2cost;

            }

        }

    }

    IEnumerator GetMonsterList(string jsonString) {

        _jsonList = JsonMapper.ToObject(jsonString);

        for (int i = 0; i < _jsonList.Count; i++) {

            GameData.Instance._monsterData._index = (int)_jsonList[i]["index"];
            GameData.Instance._monsterData._name = (string)_jsonList[i]["name"];
            GameData.Instance._monsterData._feature = (string)_jsonList[i]["feature"];
            GameData.Instance._monsterData._sex = (string)_jsonList[i]["sex"];
            GameData.Instance._monsterData._cost = (int)_jsonList[i]["cost"];
            GameData.Instance._monsterData._eventId = (int)_jsonList[i]["eventID"];
            // Values that may be fractional go through their text form and float.Parse, which
            // accepts both integer and decimal JSON numbers; the (int) casts need whole numbers.
            GameData.Instance._monsterData._purchaseCost = float.Parse(_jsonList[i]["purchaseCost"].ToString());
            GameData.Instance._monsterData._weight = (int)_jsonList[i]["weight"];
            GameData.Instance._monsterData._maxHeight = float.Parse(_jsonList[i]["maxHeight"].ToString());
            GameData.Instance._monsterData._downDelay = float.Parse(_jsonList[i]["downDelay"].ToString());
            GameData.Instance._monsterData._upSpeed = float.Parse(_jsonList[i]["upSpeed"].ToString());
            GameData.Instance._monsterData._downSpeed = float.Parse(_jsonList[i]["downSpeed"].ToString());
            GameData.Instance._monsterData._attackRange = float.Parse(_jsonList[i]["attackRange"].ToString());
            GameData.Instance._monsterData._coinGet = (int)_jsonList[i]["coinGet"];
            GameData.Instance._monsterData._growth = float.Parse(_jsonList[i]["growth"].ToString());
            GameData.Instance._monsterData._revival = float.Parse(_jsonList[i]["revival"].ToString());

            GameData.Instance._monsterData.exp1 = (int)_jsonList[i]["exp1"];
            GameData.Instance._monsterData.exp2 = (int)_jsonList[i]["exp2"];
            GameData.Instance._monsterData.level1cost = (int)_jsonList[i]["level1cost"];
            GameData.Instance._monsterData.level2cost = (int)_jsonList[i]["level2cost"];

            GameData.Instance._monsterData.skillNum = (int)_jsonList[i]["skillNum"];

            // _monsterDatas keeps indices in file order so SetSaveMonsterData can walk them by
            // position; Add on the dictionary throws if two elements share an index.
            GameData.Instance._monsterDatas.Add(GameData.Instance._monsterData._index);
            GameData.Instance._monsterDataList.Add(GameData.Instance._monsterData._index, GameData.Instance._monsterData);
        }

        if (GameData.Instance._monsterDataList.Count > 0) {

            _loadMonsterChk = true;

        }
        else {

            _loadMonsterChk = false;

        }

        yield return null;

    }

    IEnumerator SetSaveMonsterData() {

        Debug.Log("Lets! make first save data for first player");

        for (int i = 0; i < GameData.Instance._monsterDataList.Count; i++) {

            // Walking by position gives the first monster in the file level 1 and the rest level
            // 0; with indices 10, 11 and 12, only 10 starts at level 1.
            int key = GameData.Instance._monsterDatas[i];
            GameData.MonsterSaveData tempSaveData = new GameData.MonsterSaveData();
            tempSaveData._index = key;

            if (i == 0) {

                tempSaveData._lv = 1;

            }
            else {

                tempSaveData._lv = 0;

            }

            tempSaveData._getGold = 0;
            tempSaveData._totalPlayCount = 0;
            tempSaveData._totalJump = 0;
            tempSaveData._totalPoint = 0;
            tempSaveData._exp = 0;
            tempSaveData._bestCombo = 0;
            tempSaveData._totalPlayTime = 0;
            tempSaveData._lastPlayTime = 0;
            tempSaveData._accuracy = 0;
            tempSaveData._dieWithBack = 0;
            tempSaveData._dieWithFront = 0;
            tempSaveData._dieWithRun = 0;
            tempSaveData._diwWithBigger = 0;
            tempSaveData._bestSmashCount = 0;

            GameData.Instance._playerData._monsterSaveDataDic.Add(key, tempSaveData);

        }

        if (GameData.Instance._playerData._monsterSaveDataDic.Count > 0) {

            _loadMonsterChk = true;

        }
        else {

            _loadMonsterChk = false;

        }

        yield return null;

    }

}
