/*
 * Registers itself in GameData, opens or closes the store through UI coroutines depending on the
 * game state, and replays a staggered scale tween on the coin effects each time its timer passes
 * _coinPicaTimerLimit.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreMN : MonoBehaviour
{
    public List<GameObject> _mapSampleList = new List<GameObject>();
	public List<TweenScale> _coinBuyPikaEffect = new List<TweenScale>();

	public float _coinBuyPica;
	public float _coinBuyPicaDelay;
	public float _coinPicaTimer;
	public float _coinPicaTimerLimit;

    private void Awake()
    {
        GameData.Instance._storeMN = this;
    }

    void Start ()
    {
    }

	void Update ()
    {
		_coinPicaTimer += Time.deltaTime;
		if(_coinPicaTimer > _coinPicaTimerLimit)
		{
			CoinBuyPicaEffect();
			// Reset after firing, so the effect repeats about every _coinPicaTimerLimit seconds.
			_coinPicaTimer = 0;
		}
    }

    public void StoreConnect()
    {
        // Only the lobby and store states react; any other state ignores the call.
        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                GameData.Instance._player._setDownAnimTimer = 0;
                StartCoroutine(GameData.Instance._uiMN.OpenStoreFromLobby());
                break;

            case GM.GameState.store:
                StartCoroutine(GameData.Instance._uiMN.CloseStoreToLobby());
                break;
        }
    }

    public void StoreAnimation()
    {
    }

	public void CoinBuyPicaEffect()
	{
		for(int i = 0; i < _coinBuyPikaEffect.Count; i++)
		{
			_coinBuyPikaEffect[i].duration = _coinBuyPica;
			// Staggers the effects; with a delay of 0.1 the third effect starts 0.2 seconds after
			// the first.
			_coinBuyPikaEffect[i].delay = i * _coinBuyPicaDelay;
			// Rewinding before enabling makes the tween replay from its start each cycle.
			_coinBuyPikaEffect[i].ResetToBeginning();
			_coinBuyPikaEffect[i].enabled = true;
		}
	}
}
