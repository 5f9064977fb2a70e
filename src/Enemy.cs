using UnityEngine;

/// <summary>
/// 적 또는 아이템 하나. 인게임 중에 스테이지 속도로 왼쪽으로 이동하고, 플레이어와 부딪히면 _isChkCrash.
/// </summary>
public class Enemy : MonoBehaviour
{
    public bool _isChkCrash;

    void Update()
    {
        if (GameData.Instance._gm._gameState == GM.GameState.inGame)
        {
            Vector3 pos = transform.localPosition;
            pos.x -= GameData.Instance._stageMN._moveSpeed * Time.deltaTime;
            transform.localPosition = pos;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            _isChkCrash = true;
        }
    }
}
