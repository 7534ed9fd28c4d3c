/*
 * One selectable piece on the chess board: it shows a debris entry's icon tinted by quality, and a
 * click offers that entry to chessWindow.AddMyChess. An accepted pick hides the icon and marks the
 * entry chosen, so an item built again from it starts hidden too.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChessItem : UIBase
{
    public DebrisInfo debrisInfo;

    chessWindow chessWindow;

    GameObject efx;

    public void InitItem(DebrisInfo l_debrisInfo, chessWindow l_chessWindow)
    {
        this.chessWindow = l_chessWindow;
        this.debrisInfo = l_debrisInfo;

        UpdateShow();
        AddOnClickListener("Icon", Btn_Choose);
    }

    void Btn_Choose(InputUIOnClickEvent inputEvent)
    {
        if (chessWindow.AddMyChess(debrisInfo))
        {
            AudioAvoidManager.PlaySFX("SFX_Click_2");
            SetActive("Icon", false);
            debrisInfo.isChoose = true;
        }
        // The quality-named distortion effect plays on every click, whether or not the window
        // accepted the piece.
        CreatEFX();
    }

    protected override void OnUIDestroy()
    {
        if (efx != null)
        {
            GameObjectManager.DestroyGameObjectByPool(efx);
            this.efx = null;
        }
    }

    void CreatEFX()
    {
        string efxStrName = "EFX_Distortion_" + debrisInfo.debrisQuality;
        // One effect per item: an earlier one goes back to the pool before the new one is spawned,
        // and each is returned after 2 s.
        if (efx != null)
        {
            GameObjectManager.DestroyGameObjectByPool(efx);
        }
        efx = GameObjectManager.CreateGameObjectByPool(efxStrName);
        efx.transform.SetParent(this.transform);
        efx.transform.localPosition = Vector3.zero;
        Timer.DelayCallBack(
            2f,
            (o) =>
            {
                if (efx != null)
                    GameObjectManager.DestroyGameObjectByPool(efx);
                efx = null;
            }
        );
    }


    void UpdateShow()
    {
        Image img = GetImage("Icon");
        // Any other debris type keeps the sprite already on the image; only its colour is set.
        switch (debrisInfo.debrisType)
        {
            case DebrisType.Building:
                UGUITool.SetImageSprite(img, DataGenerateManager<BuildDataGenerate>.GetData(debrisInfo.key).m_Icon);
                break;
            case DebrisType.Refresh:
                UGUITool.SetImageSprite(img, ShowManager.icon_refresh);
                break;
            case DebrisType.Time:
                UGUITool.SetImageSprite(img, ShowManager.icon_time);
                break;
        }
        img.color = ManagementManager.GetQualityColor(debrisInfo.debrisQuality);

        SetActive("Icon", !debrisInfo.isChoose);
    }
}
