/*
 * Registers itself with GameData on Awake. InitCouponResult, run as a coroutine, gives older saves
 * an empty _couponEnable list and then waits one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CouponMN : MonoBehaviour
{
    void Awake()
    {
        GameData.Instance._couponMN = this;
    }

    // 쿠폰 항목이 생기기 전의 세이브는 _couponEnable이 null이다.
    public IEnumerator InitCouponResult()
    {
        if (GameData.Instance._playerData._couponEnable == null)
        {
            GameData.Instance._playerData._couponEnable = new List<bool>();
        }
        yield return null;
    }
}
