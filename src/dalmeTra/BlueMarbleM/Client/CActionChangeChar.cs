/*
 * Plays a character-change sequence. Enter starts a coroutine on the shared CoroutineManager, and
 * Update only reports IsDone, which the coroutine's base.Release call sets at the end. The
 * coroutine focuses the camera on board coordinate 0 and removes every player from that block. It
 * then shrinks each player under a tornado effect, swaps the characters, reorders and refreshes
 * the player bar, and scales the players back up.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CActionChangeChar : CActionBase
	{
		public CActionChangeChar()
		{
			Init( dalmeTra.BlueMarbleM.Client.ActionQueueType.ByOrder, dalmeTra.BlueMarbleM.Client.ActorType.Game, dalmeTra.BlueMarbleM.Client.ActorType.PlayerActive, null );
		}

		public override void Enter()
		{
			base.Enter();

            // The coroutine runs on CoroutineManager because StartCoroutine belongs to
            // MonoBehaviour, and this action is not one.
            MonoSingleton<CoroutineManager>.Instance.StartCoroutine( coActionRoutine() );
		}

		IEnumerator coActionRoutine()
		{
            const bool isZoomOutAfterDone = false;

            var startBlock = LandMGR.Instance.GetLandByBoardCoord( 0 );
            var camTgt = startBlock.gameObject;
            CamMGR.Instance.FollowEvent( camTgt, isZoomOutAfterDone );
            // The waits add up to 1.5 + 0.5 + (0.25 + 2.0) + 1.25 = 5.5 seconds before the action
            // reports done.
            yield return new WaitForSeconds( 1.5f );

            #region 초기화
                //플레이어의 위치변경(idx 포함)
                for( int i=0; i < GameController.Instance.Players.Count ; i++ )
                {
                    var pl = GameController.Instance.Players[ i ];
                    startBlock.RemoveOnPlayer( pl);
                }
			#endregion

            yield return new WaitForSeconds( 0.5f );

			#region 캐릭터 애니메이션 - 토네이도	 
            yield return MonoSingleton<CoroutineManager>.Instance.StartCoroutine( CharChangeRoutine() );
			#endregion

            // This is what sets IsDone. Without it, Update would never return true and the queue
            // would stall on this action.
            base.Release();
            yield return null;
		}

		IEnumerator CharChangeRoutine()
		{
			var playerList = GameController.Instance.m_Players;

			// Each shrink waits this 2-second delay and then lasts 0.25 s. The later wait of 0.25
			// + 2.0 s lets every shrink finish before the characters change.
			float startDelay = 2.0f;
			//  토네이도 이펙트
			for ( int i = 0 ; i < playerList.Count ; i++ )
			{
				var player = playerList[ i ];
				if ( player == null ) continue;

				string fxName = "fx_character_change_tornado";
				string path = Utility.CombinePath( "effect", fxName );

				// player is declared inside the loop, so each callback moves its new effect to the
				// position of its own player.
				AssetBundleManagerExtensions.LoadAndInstantiate( path , fxName , null , delegate ( GameObject newAsset )
				{
					newAsset.transform.position = player.transform.position;
				} );

				player.transform.DOScale(0f, 0.25f).SetDelay(startDelay);
			}

            yield return new WaitForSeconds( 0.25f + startDelay);

			//  changelist
			GameController.Instance.ChangePlayerChar(false);

			GameController.Instance.SetPlayerWithOrder();
			GameController.Instance.RefreshPlayerBar();

			//  show
			playerList = GameController.Instance.m_Players;
			for ( int i = 0 ; i < playerList.Count ; i++ )
			{
				CPlayer player = playerList[ i ];
				player.transform.DOScale( GameSettingsData.GameSettings.CHARICTER_SCALE_MIN , 0.25f );
			}

			yield return new WaitForSeconds( 1.25f );
		}

		public override bool Update( float deltaTime )
		{
			return IsDone;
		}
	}
}
