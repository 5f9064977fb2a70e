using UnityEngine;

/// <summary>
/// Inspector-set definition values for a creature; Start and Update do nothing.
/// </summary>
public class MonsterSkin : MonoBehaviour {

	public int _index;
	public string _name;
	public string _feature;
	public string _sex;
	public int _cost;
	public int _eventId;
	public float _purchaseCost;
	public int _weight;
	public int _maxStamina;
	public int _healStamina;
	public int _hpMax;
	public int _hpDecrease;
	public int _hpIncrease;
	public int _skillNumber;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
