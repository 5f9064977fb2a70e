/*
 * Loops a staggered rise of the loading labels while _use is on, restarting the tweens each time
 * the timer wraps past _timerLim. SetInit switches the loop on and SetClose switches it off.
 */
using UnityEngine;
using System.Collections.Generic;

public class Loading : MonoBehaviour {

    public float _loadingTimer;
    public float _delayTimer;

    public List<TweenPosition> _loadingLabel = new List<TweenPosition>();

    //---------------------------

    /// <summary>
    /// 시간 조정
    /// </summary>
    public bool _use;
    public float _timer;
    public float _timerLim;

	void Awake() {

        GameData.Instance._loading = this;

	}

    void Update() {

        if (_use) {                        

            if (_timer > _timerLim) {
                
                _timer = 0f;

            }
            else {

                // The tweens restart only on a frame where _timer is exactly 0, which follows a
                // wrap or a reset.
                if (_timer == 0) {

                    LoadingLabelAnimation();

                }

                // Uses unscaled time while the game is paused at timeScale 0, so the loop keeps
                // cycling.
                float deltaTime = Time.timeScale > 0 ? Time.deltaTime : (Time.unscaledDeltaTime);
                _timer += deltaTime;
            }

        }

    }

    public void SetInit() {

        _use = true;
        LoadingLabelAnimation();
        _timer = 0f;

    }

    public void SetClose() {

        _use = false;
        _timer = 0f;

    }

    public void LoadingLabelAnimation() {

        for (int i = 0; i < _loadingLabel.Count; i++) {

            _loadingLabel[i].transform.localPosition = new Vector2(_loadingLabel[i].transform.localPosition.x, 19);

            _loadingLabel[i].duration = _loadingTimer;
            // Staggers the labels: with _delayTimer 0.1, label 2 starts 0.2 s after label 0, each
            // rising from y 19 to y 55.
            _loadingLabel[i].delay = i * _delayTimer;
            _loadingLabel[i].from = new Vector2(_loadingLabel[i].transform.localPosition.x, _loadingLabel[i].transform.localPosition.y);
            _loadingLabel[i].to = new Vector2(_loadingLabel[i].transform.localPosition.x, 55f);
            _loadingLabel[i].ResetToBeginning();
            _loadingLabel[i].enabled = true;
        }

    }

}
