using UnityEngine;

/// <summary>
/// 적 또는 아이템 하나. 인게임 중에 스테이지 속도로 왼쪽으로 이동하고, 플레이어와 부딪히면 _isChkCrash.
/// 공격 상태의 몬스터가 아이템을 부수면 몬스터의 코인 획득량만큼 코인을 얻고 아이템은 없어진다.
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
            Player player = GameData.Instance._player;
            if (tag == "EnemyItem" && player._playerAttackState == Player.PlayerAttackState.canAttack)
            {
                GameData.Instance._gm.CoinNum(player._coinGet);
                GameData.Instance._enemyMN._existItemObj.Remove(gameObject);
                GameData.Instance._gm._itemObj.Remove(gameObject);
                Destroy(gameObject);
            }
        }
    }
}
