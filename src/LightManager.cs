/*
 * Blends a background gradient and a light between day and night values over a fixed duration once
 * _use is set, then stops itself. _reverse picks the direction, and each frame recomputes every
 * value from the elapsed time.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {

    public Light _light;

    public float _lightMinInten, _lightMaxInten;

    public Color _mainColor;

    public Color _toColor;

    public float _intensity;

    public UISprite _bg;

    public Color _dayG1Color, _dayG2Color, _nightG1Color, _nightG2Color;

    public bool _use;

    public bool _reverse;

    public float _timerForChange, _timerForChangerLim;

    public float _timerFactor;

	// Use this for initialization
	void Start () {

        // Precomputes 1/duration so Update turns elapsed seconds into a 0 to 1 blend factor with
        // one multiply; a 2 s limit gives 0.5, so 1 s in is halfway.
        _timerFactor = 1 / _timerForChangerLim;

	}
	
	// Update is called once per frame
	void Update () {
	
        if (_use) {

            // Ending the run clears the timer as well as the flag, so setting _use again replays
            // the whole transition from the start.
            if (_timerForChange > _timerForChangerLim) {

                _use = false;
                _timerForChange = 0f;

            }
            else {

                _timerForChange += Time.deltaTime;
                // Color.Lerp and Mathf.Lerp clamp this factor, so a last frame that overshoots 1
                // still lands on the end values.
                float timerFactorLerp = _timerFactor * _timerForChange;

                if (!_reverse) {

                    _bg.gradientTop = Color.Lerp(_dayG1Color, _nightG1Color, timerFactorLerp);
                    _bg.gradientBottom = Color.Lerp(_dayG2Color, _nightG2Color, timerFactorLerp);
                    _light.color = Color.Lerp(_mainColor, _toColor, timerFactorLerp);
                    _light.intensity = Mathf.Lerp(_lightMinInten, _lightMaxInten, timerFactorLerp);

                }
                else if (_reverse) {

                    _bg.gradientTop = Color.Lerp( _nightG1Color, _dayG1Color, timerFactorLerp);
                    _bg.gradientBottom = Color.Lerp(_nightG2Color, _dayG2Color, timerFactorLerp);
                    _light.color = Color.Lerp(_toColor, _mainColor, timerFactorLerp);
                    _light.intensity = Mathf.Lerp(_lightMaxInten, _lightMinInten, timerFactorLerp);

                }
                                

            }

        }

	}

}
