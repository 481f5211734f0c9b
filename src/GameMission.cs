/*
 * Tracks one in-run mission: its kind and target count, checked against counters held in the
 * shared PlayerState. GetMissionProgress turns a counter into a fraction of the way from a
 * starting value to the target. HasFinishMission reports completion by comparing the same counters
 * with the target, or by reading a used-once flag. A collect mission also passes the number of
 * items it needs to the GameController when it is built.
 */
using System;
using UnityEngine;
[System.Serializable]
public class GameMission{
	public GameMissionID currentMission ;
	/// <summary>
	/// Target count, compared against the PlayerState counter that currentMission selects.
	/// </summary>
	public int numInt ;
	public float numFloat ;
	PlayerState playerState ;
	
	/// <summary>
	/// missionPatch only matters for CollectThings, where it is written to
	/// GameController.instance.patchNeedForMission; every other kind ignores it.
	/// </summary>
	public GameMission(PlayerState ps, GameMissionID mission,int num,int missionPatch = 0){
		playerState = ps ;
		currentMission = mission ;
		numInt = num ;
		if(mission == GameMissionID.CollectThings){
			GameController.instance.patchNeedForMission = missionPatch ;
		}
	}
	
	/// <summary>
	/// Returns (counter - preMissionNum) / (numInt - preMissionNum), measured from the value the
	/// counter had at the start. For example, CollectCoins with target 500, start 200 and 350 coins
	/// gives 150 / 300 = 0.5. The result is not clamped, so it passes 1 once the counter exceeds
	/// the target. Kinds without a case here (FlyDistance, DoTrick and the four Use kinds) report
	/// 0.
	/// </summary>
	public float GetMissionProgress(int preMissionNum){
		switch(currentMission){
			case GameMissionID.CollectThings:
				return (float)(playerState.currentMissionPatch-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.SuccessBuilding :
				return (float)(playerState.buildingCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.CollectCoins:
				return (float)(playerState.coin-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.ShootTarget:
				return (float)(playerState.shootCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.GetScore:
				return (float)(playerState.score-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.GetSuperPower:
				return (float)(playerState.superFlyCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.GetMagnet:
				return (float)(playerState.magnetCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.GetDoubleScore:
				return (float)(playerState.doubleScoreCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.GetDoubleJump:
				return (float)(playerState.doubleJumpCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.DoJump:
				return (float)(playerState.jumpCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
			case GameMissionID.JumpOver:
				return (float)(playerState.jumpOverCnt-preMissionNum)/(float)(numInt-preMissionNum) ;
		}
		return 0 ;
	}
	
	/// <summary>
	/// Counter kinds finish once their counter reaches numInt. FlyDistance never finishes through
	/// this method, and the four Use kinds return their PlayerState flag directly, ignoring numInt.
	/// </summary>
	public bool HasFinishMission(){
		
		switch(currentMission){
			case GameMissionID.CollectThings:
				if(playerState.currentMissionPatch >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.FlyDistance :
				break ;
			case GameMissionID.SuccessBuilding :
				if(playerState.buildingCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.DoTrick :
				if(playerState.trickCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.CollectCoins:
				if(playerState.coin >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.ShootTarget:
				if(playerState.shootCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.GetScore:
				if(playerState.score >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.GetSuperPower:
				if(playerState.superFlyCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.GetMagnet:
				if(playerState.magnetCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.GetDoubleScore:
				if(playerState.doubleScoreCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.GetDoubleJump:
				if(playerState.doubleJumpCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.DoJump:
				if(playerState.jumpCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.JumpOver:
				if(playerState.jumpOverCnt >= numInt){
					return true ;
				}
				break ;
			case GameMissionID.UseOneSuperLive:
				return playerState.useOneSuperLive ;
			case GameMissionID.UseOneSpeedUp:
				return playerState.useOneSpeedUp ;
			case GameMissionID.UseSuperSpeedUp:
				return playerState.useOneSuperSpeedUp ;
			case GameMissionID.UseDoubleScore:
				return playerState.useOneDoubleScore ;
				
		}
		return false ;
	}
}
