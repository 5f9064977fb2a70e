using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 사망 유형 아이콘 (0 뒤, 1 앞, 2 달려서 부딪힘, 3 더 큰 적).
/// </summary>
public class DeathTypeMN : MonoBehaviour {

    public List<GameObject> _iconList = new List<GameObject>();

    public void SetPopUp(int num) {
        for (int i = 0; i < _iconList.Count; i++) {
            _iconList[i].SetActive(i == num);
        }
    }

    public void SetInit() {
        for (int i = 0; i < _iconList.Count; i++) {
            _iconList[i].SetActive(false);
        }
    }
}
