/*
 * Shows this object, replays every scale tween from zero and leaves only the icon at the given
 * index visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class MalPungSunMN : MonoBehaviour {

    public List<GameObject> _iconList = new List<GameObject>();
    public List<TweenScale> _malList = new List<TweenScale>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetMalPung(int num) {

        for (int i = 0; i < _malList.Count; i++) {

            // Scales are zeroed before activation so each element starts from nothing when its
            // tween restarts.
            _malList[i].transform.localScale = Vector3.zero;

        }

        gameObject.SetActive(true);

        for (int i = 0; i < _malList.Count; i++) {

                _malList[i].ResetToBeginning();
                _malList[i].enabled = true;
        }

        for (int i = 0; i < _iconList.Count; i++) {

            // A num outside the icon list's range hides every icon.
            if (i == num) {

                _iconList[i].SetActive(true);

            }
            else {

                _iconList[i].SetActive(false);

            }

        }

    }

}
