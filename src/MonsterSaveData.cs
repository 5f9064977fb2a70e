using UnityEngine;

/// <summary>
/// Plain per-creature stat holder; Start and Update do nothing.
/// </summary>
public class MonsterSaveData : MonoBehaviour 
{
	public int _index;
	public int _getGold;
	public int _totalPlayCount;
	public int _totalJump;
	public int _totalPoint;
	public int _adsShowCount;
	public int _usingGoldCount;
	public int _remainStamina;
	public int _bestCombo;
	public long _totalPlayTime;
	public long _lastPlayTime;
	public float _accuracy;
	public bool _isPurchased;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
