/*
 * Reveals lobby monsters one at a time, in random order and without repeats. Start fills
 * _monsterLoadingNumber with every index of _monsterLoadingList. While use is set, each time the
 * timer passes _timerForOpenLim, Update draws and removes one index through GetValue, activates
 * that monster and records it in _monsterAddList, and it stops after _max reveals. Setting ext
 * stops reveals and sets the recorded monsters' position tweens to a single one-second run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MonsterLobbyOpen : MonoBehaviour 
{
	public bool use = false;
	public bool ext = false;
	public List<GameObject> _monsterLoadingList = new List<GameObject>();
	public List<GameObject> _monsterAddList = new List<GameObject>();
	public int _max = 0;
	public int _now = 0;
	public float _timerForOpen = 0;
	public float _timerForOpenLim = 0;
	public List<int> _monsterLoadingNumber = new List<int>();

	// Use this for initialization
	void Start () {
		SetInitValue ();
	}
	
	public void SetInitValue()
	{
		for(int i=0;i<_monsterLoadingList.Count;i++)
		{
			_monsterLoadingNumber.Add(i);
		}
	}

	// Update is called once per frame
	void Update () {
		if (use == true) {
			if(_timerForOpen>_timerForOpenLim)
			{
				int randomIndex = GetValue();
				_monsterLoadingList[randomIndex].SetActive(true);
				_monsterAddList.Add(_monsterLoadingList[randomIndex]);
				_timerForOpen = 0;
				_now++;
				if(_now>=_max)
				{
					use=false;
				}
			}
			else
			{
				// Falls back to unscaled time when timeScale is zero or below, so reveals keep
				// going while the game is paused.
				float deltaTime = (Time.timeScale > 0) ? Time.deltaTime : Time.unscaledDeltaTime;
				_timerForOpen+=deltaTime;
			}
		}
		if (ext == true) {
			use = false;
			for (int j=0; j<_monsterAddList.Count; j++) {
				_monsterAddList [j].GetComponent<TweenPosition> ().style = UITweener.Style.Once;
				_monsterAddList [j].GetComponent<TweenPosition> ().duration = 1;
			}
		}
	}

	public int GetValue()
	{
		int value = 0;
		int poolIndex = Random.Range(0,_monsterLoadingNumber.Count);

		value = _monsterLoadingNumber[poolIndex];
		_monsterLoadingNumber.Remove(_monsterLoadingNumber[poolIndex]);
		return value;
	}
}
