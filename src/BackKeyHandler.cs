using UnityEngine;

/// <summary>
/// 뒤로가기(Escape) 처리: 스크린샷 팝업 > 팝업 > 버튼 그룹 순으로 닫고, 없으면 일시정지(로비에서는 종료 확인).
/// </summary>
public class BackKeyHandler : MonoBehaviour
{
    public enum LobbyState { not_lobby, lobby_none, lobby_btnGroup }

    public LobbyState _lobbyState;
    public bool _isPopupOpen;
    public bool _isScreenShotOpen;

    void Awake()
    {
        GameData.Instance._backKeyHandeler = this;
    }

    public void BackKeyInit()
    {
        _lobbyState = GameData.Instance._gm._gameState == GM.GameState.lobby ? LobbyState.lobby_none : LobbyState.not_lobby;
        _isPopupOpen = false;
    }

    public void PopupBoxCloseBackKey()
    {
        _isPopupOpen = true;
    }

    // 스크린샷 팝업을 열 때와 닫을 때 한 번씩 불린다.
    public void ScreenShotChk()
    {
        _isScreenShotOpen = !_isScreenShotOpen;
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        UIMN ui = GameData.Instance._uiMN;
        if (_isScreenShotOpen)
        {
            ui.PopCloseScreenShot();
        }
        else if (_isPopupOpen)
        {
            ui.PopUPClose();
        }
        else if (_lobbyState == LobbyState.lobby_btnGroup)
        {
            ui.HideAllBtnGroup();
        }
        else
        {
            ui.PauseBtn();
        }
    }
}
