/*
 * Ends a round on the timer in the Shenxue fight each frame, but only while the fight state is
 * Playing. Once the own player has succeeded, the value read from the UI countdown is copied into
 * LeftTime every frame. If the player hasn't succeeded and that countdown reaches zero, RuleMgr is
 * told the time is up, and the player is marked failed and finished with no time left.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    // Use this for initialization
    void Start () {
    }
    // Update is called once per frame
    void Update () {
        if (FightSceneMgr.gameStateType != EmGameStateType.EmGameStateType_Playing) return;
        if (PlayerMgr.player_Self.playerGameStateType == EmPlayerGameStateType.EmPlayerGameStateType_Success) {
            PlayerMgr.player_Self.LeftTime = Single<UIMgr>.Instance.shenxueUI.tt.leftTime;
            return;
        }
        if (Single<UIMgr>.Instance.shenxueUI.tt.leftTime <= 0) {
            if(PlayerMgr.player_Self.playerGameStateType != EmPlayerGameStateType.EmPlayerGameStateType_Success) {
                RuleMgr.Instance.ShenXue_TimeEnd();
                PlayerMgr.player_Self.LeftTime = 0;
                PlayerMgr.player_Self.playerGameStateType = EmPlayerGameStateType.EmPlayerGameStateType_Fail;
                PlayerMgr.player_Self.playerGameStateType_2 = EmPlayerGameStateType.EmPlayerGameStateType_Finished;
            }
        }
    }
}
