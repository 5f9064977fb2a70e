/*
 * Sets the alpha of every listed sprite, either at once or as a stepped fade. SetOn and SetOff
 * store a target in _nowValue and raise _editorMode. The next Update, which also runs in the
 * editor because of ExecuteInEditMode, applies that target to each non-null sprite and clears the
 * flag. While _transOn is set instead, each frame moves every alpha 0.1 toward 0 when _nowValue is
 * below 0.5, and toward 1 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class MonsterSprite : MonoBehaviour 
{
	public bool _selected = false;
	public int _originIndex = 0;
	public int _posNum = 0;
	[Range(0.0f,1.0f)] public float _sliderAlpha;
	public float _nowAlpha = 0f;
	public bool _editorMode = false;
	public bool _transOn = false;
	public float _nowValue = 0;
	public List<AudioClip> _monsterSound = new List<AudioClip>();
	public List<SpriteRenderer> _spriteList = new List<SpriteRenderer>();
	public BoxCollider _collider;
	public Animator _anim;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (_editorMode == true) {
			Color _col = new Color (1, 1, 1, 1);
			_editorMode = false;
			for (int i=0; i<_spriteList.Count; i++) {
				if (_spriteList [i] != null) {
					_col = _spriteList [i].color;
					_spriteList [i].color = new Color (_col.r, _col.g, _col.b, _nowValue);
				}
			}
		} else if(_transOn==true)
		{
			float direction = _nowValue < 0.5f ? -1 : 1;
			for (int i=0; i<_spriteList.Count; i++) {
				if (_spriteList[i] == null) continue;
				Color _col = _spriteList[i].color;
				float _value = _col.a + (direction*0.1f);
				if(_nowValue<0.5f)
				{
					if(_value<=0)
					{
						_value = 0;
						// Clamps at the bound and ends the fade, but sprites later in the list
						// still step this frame; from alpha 1 the fade takes about ten frames.
						_transOn = false;
					}
				}
				else
				{
					Debug.Log(_value);
					if(_value>=1)
					{
						_value = 1;
						_transOn = false;
					}
				}
				_spriteList[i].color = new Color(_col.r,_col.g,_col.b,_value);
			}
		}
	}

	public void SetOn()
	{
		_editorMode = true;
		_nowValue = 1;
	}
	public void SetOff(float alphaValue)
	{
		_editorMode = true;
		_nowValue = alphaValue;
	}
}
