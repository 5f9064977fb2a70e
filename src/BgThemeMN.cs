/*
 * Holds one background theme's settings: near and middle layers of two tiles each with their scale
 * tweens, a death-flash colour tween, enemy prefabs, the item rate, lobby and play music, whether
 * the light is used, and two theme colours.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 배경 테마 하나의 데이터 (씬에서 설정). StageMN.SetTheme이 읽는다.
/// </summary>
public class BgThemeMN : MonoBehaviour
{
    public int num;
    public List<GameObject> _nearBgObj = new List<GameObject>();
    public List<GameObject> _middleBgObj = new List<GameObject>();
    public TweenColor _dieBg;
    public List<GameObject> _enemyObj = new List<GameObject>();    //적 prefab
    public float _coinRate;                                         //아이템 출현 확률 0..1
    public List<AudioClip> _bgm = new List<AudioClip>();            //0 로비, 1 플레이
    public TweenScale _nearObj;
    public TweenScale _middleObj;
    public bool _lightUse;
    public Color _mainColor1;
    public Color _mainColor2;
}
