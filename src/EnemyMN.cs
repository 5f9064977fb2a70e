/*
 * Spawns enemies and items while GM is inGame and removes them once they pass the left edge. Each
 * frame first clears leftovers, then, outside play, resets the timer and draws a new wait. In play
 * it counts time and calls Spawn once the wait has passed. Every spawned object is tracked both in
 * this class's list and in GM's matching list, and RemoveOut takes it out of both before
 * destroying it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 적 출현 관리. 인게임 중에 _minRespawnTime ~ _maxRespawnTime 간격으로 현재 테마의 적 prefab 하나를
/// 오른쪽 끝 바닥 라인(_spawnPos)에 만들고, 왼쪽으로 나간 것(x < -1000)은 지운다.
/// </summary>
public class EnemyMN : MonoBehaviour
{
    public List<GameObject> _enemyObj = new List<GameObject>();     //현재 테마의 적 prefab (StageMN이 설정)
    public float _coinRate;                                         //아이템 출현 확률 0..1
    public float _minRespawnTime;
    public float _maxRespawnTime;
    public int _enemySize;                                          //큰 적(1.2) 확률 n/10, -1과 0은 없음
    public bool _enemySkill;
    public bool _enemySkill2;
    public Vector3 _spawnPos;                                       //오른쪽 끝, 바닥 라인
    public List<GameObject> _existEnemyObj = new List<GameObject>();
    public List<GameObject> _existItemObj = new List<GameObject>();

    float _timer;
    float _waitTime;

    void Awake()
    {
        GameData.Instance._enemyMN = this;
    }

    void Update()
    {
        RemoveOut(_existEnemyObj, GameData.Instance._gm._enemyObj);
        RemoveOut(_existItemObj, GameData.Instance._gm._itemObj);

        if (GameData.Instance._gm._gameState != GM.GameState.inGame)
        {
            _timer = 0;
            // A fresh wait is drawn on every frame outside play, so play always begins with a new
            // one, e.g. between 2 and 3 s. Float Random.Range can return either end.
            _waitTime = Random.Range(_minRespawnTime, _maxRespawnTime);
            return;
        }
        _timer += Time.deltaTime;
        if (_timer < _waitTime)
        {
            return;
        }
        _timer = 0;
        _waitTime = Random.Range(_minRespawnTime, _maxRespawnTime);
        Spawn();
    }

    void Spawn()
    {
        // Int Random.Range excludes its max, so the index runs from 0 to Count - 1. An empty
        // prefab list throws here.
        GameObject prefab = _enemyObj[Random.Range(0, _enemyObj.Count)];
        GameObject obj = Instantiate(prefab);
        obj.transform.parent = prefab.transform.parent;
        // The clone is parented first, so _spawnPos is applied as a position local to the prefab's
        // parent.
        obj.transform.localPosition = _spawnPos;
        if (Random.Range(0f, 1f) < _coinRate)
        {
            // 아이템은 항상 작은 크기
            obj.tag = "EnemyItem";
            obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            _existItemObj.Add(obj);
            GameData.Instance._gm._itemObj.Add(obj);
        }
        else
        {
            obj.tag = "Enemy";
            // Random.Range(0, 10) gives 0 to 9. With _enemySize 3, the draws 0, 1 and 2 make the
            // enemy big, 3 times in 10.
            float size = Random.Range(0, 10) < _enemySize ? 1.2f : 0.8f;
            obj.transform.localScale = new Vector3(size, size, size);
            _existEnemyObj.Add(obj);
            GameData.Instance._gm._enemyObj.Add(obj);
        }
        // A clone of an inactive prefab comes out inactive, so it has to be switched on.
        obj.SetActive(true);
    }

    void RemoveOut(List<GameObject> list, List<GameObject> gmList)
    {
        // Walking backward lets RemoveAt drop an entry without skipping the one after it.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].transform.localPosition.x < -1000)
            {
                GameObject obj = list[i];
                list.RemoveAt(i);
                gmList.Remove(obj);
                Destroy(obj);
            }
        }
    }
}
