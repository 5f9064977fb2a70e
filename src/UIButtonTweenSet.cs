/*
 * Slides a UI object between two local positions with its TweenPosition.
 */
using UnityEngine;

public class UIButtonTweenSet : MonoBehaviour {
    public TweenPosition _tweenPos;
    public Vector3 _pos1, _pos2;

    void Start() {
        _tweenPos = GetComponent<TweenPosition>();
    }

    void Update() {

    }

    /// <summary>
    /// true tweens from _pos1 to _pos2 and false goes the other way. The object snaps to the start
    /// first, and ResetToBeginning restarts the tween from there. _tweenPos is assigned in Start,
    /// which must run before this is called.
    /// </summary>
    public void SetTween(bool _direction) {

        if(_direction) {
            transform.localPosition = _pos1;
            _tweenPos.from = _pos1;
            _tweenPos.to = _pos2;

            _tweenPos.ResetToBeginning();
            _tweenPos.enabled = true;

        } else {
            transform.localPosition = _pos2;
            _tweenPos.from = _pos2;
            _tweenPos.to = _pos1;

            _tweenPos.ResetToBeginning();
            _tweenPos.enabled = true;
        }



    }


}
