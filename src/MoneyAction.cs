/*
 * Animates a payment with pooled money tokens. Set builds one MoveData per debtor and per
 * creditor, holding a table-driven token count and a board position, and StartMoneyMove runs
 * MoveCenter. MoveCenter flies tokens from debtors to center slots and, once they have all landed,
 * starts MoveTarget, which sends them on to creditors and recycles them. The tokens live in
 * instanceList between the two coroutines. Reset kills their tweens, recycles them and sets the
 * stop flag that both coroutines check.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

#endregion

public class MoneyAction
{
	#region Private Data Member

	/// <summary>
	/// Upper bound on tokens per phase; larger totals are scaled down by AdjustedMoveData.
	/// </summary>
	private const int MAX_MOVE_COUNT = 50;

	private bool IsCapatalMoney = false;
	private int payType;
	private string PrefabName = "ingame_money3d";			// Shard, Soldiers$
	
	private List<GameObject> instanceList = new List<GameObject>();
	private List<CBond.stBond> deptorList;
	private List<CBond.stBond> creaditorList;

	/// <summary>
	/// Checked before each token; it keeps Reset's last value, so after Reset(true) new runs also
	/// stop until Reset(false) is called.
	/// </summary>
	public bool isStopCoroutine = false;

	#endregion

	#region Public Property

	public bool IsEmpty
	{
		get { return instanceList.Count <= 0; }
	}

	#endregion

	#region Public Method

	public void Reset(bool isStopCoroutine)
	{
		this.isStopCoroutine = isStopCoroutine;

		for (int i = 0; i < instanceList.Count; i++)
		{
			GameObject go = instanceList[i];

			// Tweens are tagged with the instance ID, so this stops a token still in flight before
			// it goes back to the pool.
			if (DOTween.IsTweening(go.GetInstanceID()))
			{
				DOTween.Kill(go.GetInstanceID());
			}

			go.Recycle();
		}

		instanceList.Clear();
	}

	public void Set(CBond bond)
	{
		// An entry with no player uses a point 20 units above the origin; one whose player has no
		// HudInstance keeps the MoveData default of Vector3.zero.
		Vector3 notMoneyPosition = Vector3.up * 20.0f;

		deptorList = bond.stDeptorList;
		creaditorList = bond.stCreaditorList;
		payType = bond.PayType;

		List<MoveData> sendMoves = new List<MoveData>();
		List<MoveData> receiveMoves = new List<MoveData>();

		for (int i = 0; i < deptorList.Count; i++)
		{
			CBond.stBond stb = deptorList[i];

			MoveData sendMove = new MoveData();
			sendMove.moveCnt = SingletonGO<TableMGR>.Instance.MoneyMoveCountInfoData.GetCount(deptorList[i].dept);

			if (stb.player != null)
			{
				if (stb.player.HudInstance != null)
				{
					string fromObjectName = stb.player.HudInstance.transform.parent.name;
					Vector3 position = SingletonGO<LandMGR>.Instance.GetMoneyMoveTrByPlayerOrderPosition(stb.player);
					position.y = 1.0f;
					sendMove.pos = position;
				}
			}
			else
			{
				sendMove.pos = notMoneyPosition;
			}

			sendMoves.Add(sendMove);
		}

		for (int i = 0; i < creaditorList.Count; i++)
		{
			CBond.stBond stb = creaditorList[i];

			MoveData sendMove = new MoveData();
			sendMove.moveCnt = SingletonGO<TableMGR>.Instance.MoneyMoveCountInfoData.GetCount(creaditorList[i].dept);

			if (stb.player != null)
			{
				if (stb.player.HudInstance != null)
				{
					string fromObjectName = stb.player.HudInstance.transform.parent.name;

					Vector3 position = SingletonGO<LandMGR>.Instance.GetMoneyMoveTrByPlayerOrderPosition(stb.player);
					position.y = 1.0f;
					sendMove.pos = position;
				}
			}
			else
			{
				sendMove.pos = notMoneyPosition;
			}

			receiveMoves.Add(sendMove);
		}

		StartMoneyMove(sendMoves, receiveMoves);
	}

	#endregion

	#region Private MEthod

	public void StartMoneyMove(List<MoveData> sendMoves, List<MoveData> receiveMoves)
	{
		// 캐피탈 모드인지 검사
		this.IsCapatalMoney = SingletonGO<AppMGR>.Instance.SettingInfo.CapitalType == H_CAPITALTYPE.MONEY ? true : false;
		this.PrefabName = IsCapatalMoney ? "ingame_money3d" : "money_soldiers";		// Shard가 아닌 Soldiers 프리팹 로드

		// 지불하는 사람들 Multi[1/2] - begin
		int totalSendCount = 0;

		for (int i = 0; i < sendMoves.Count; i++)
		{
			totalSendCount += sendMoves[i].moveCnt;
		}


		// MoneyAction is not a MonoBehaviour, so the coroutine runs on the shared
		// CoroutineManager.
		UnityHelper.CoroutineManager.Instance.StartCoroutine(MoveCenter(totalSendCount, sendMoves, receiveMoves));
	}

	private IEnumerator MoveCenter(int totalCount, List<MoveData> sendMoves, List<MoveData> receiveMoves)
	{
		int finishedCount = 0;
		int moneyCenterIdx = 0;
		// Timing uses the uncapped total; for example, 35 tokens give a 0.08 s flight and a 0.02 s
		// gap between spawns.
		float duration = DurationPerCnt(totalCount);

		sendMoves = AdjustedMoveData(totalCount, sendMoves);

		for (int i = 0; i < sendMoves.Count; i++)
		{
			// 지불계정의 이펙트 뛰움 start
			if (deptorList[i].player != null)
			{
				int idx = payType;
				int strDid = ComUtils.ConvertPayTypeToStrId(idx, true);
				deptorList[i].player.ShowMoneyBalloon(-deptorList[i].dept, strDid);
			}
			// 지불계정의 이펙트 뛰움 End

			for (int j = 0; j < sendMoves[i].moveCnt; j++)
			{
				if (isStopCoroutine)
				{
					yield break;
				}

				// moneyCenterIdx advances once per token across all debtors, so each token gets
				// its own center slot.
				Vector3 targetPosition = Vector3.zero;

				// 타겟 위치를 캐피탈모드에 따라 다르게 줌
				if (IsCapatalMoney)
				{
					targetPosition = SingletonGO<LandMGR>.Instance.GetCenterPosition(moneyCenterIdx);
				}
				else
				{
					Transform tr = SingletonGO<LandMGR>.Instance.GetMoneyCenterTrByIdx(moneyCenterIdx, IsCapatalMoney);
					if (tr != null)
					{
						targetPosition = tr.position;
					}
					else
					{
						targetPosition = SingletonGO<LandMGR>.Instance.GetCenterPosition(j);
					}
				}

				moneyCenterIdx++;

				GameObject instance = UnityHelper.PoolManager.Spawn(PrefabName);

				if (instance == null)
				{
					// A failed spawn still counts as finished, so the wait below can end.
					finishedCount++;
					continue;
				}

				instanceList.Add(instance);

				instance.SetActive(true);
				instance.SetParent(null);
				instance.transform.position = sendMoves[i].pos;
				instance.transform.localScale = Vector3.one;
				instance.transform.DOMove(targetPosition, duration).SetId(instance.GetInstanceID()).SetEase(Ease.InOutQuart).OnComplete
				(() =>
				{
					instance.transform.localRotation = Quaternion.identity;
					finishedCount++;
				});

				yield return new WaitForSeconds(MoveTurmPerCnt(totalCount));
			}
		}

		// Capped to match the total AdjustedMoveData produces; for example, 80 requested tokens
		// become 50 expected landings.
		totalCount = totalCount > MAX_MOVE_COUNT ? MAX_MOVE_COUNT : totalCount;
		yield return new WaitWhile(() => finishedCount != totalCount);
		yield return new WaitForSeconds(0.25f);
		// The creditor phase starts only after every token has landed, plus a quarter second.
		UnityHelper.CoroutineManager.Instance.StartCoroutine(MoveTarget(receiveMoves));
	}

	private IEnumerator MoveTarget(List<MoveData> receiveMoves)
	{
		//받는 사람들 Multi[1/2] - begin
		for (int i = 0; i < receiveMoves.Count; i++)
		{
			if (creaditorList[i].player != null)
			{
				int idx = payType;
				int strDid = ComUtils.ConvertPayTypeToStrId(idx, false);
				creaditorList[i].player.ShowMoneyBalloon(creaditorList[i].dept, strDid);
			}
		}

		int instanceCnt = instanceList.Count;
		int totalCnt = 0;

		for (int i = 0; i < receiveMoves.Count; i++)
		{
			totalCnt += receiveMoves[i].moveCnt;
		}

		receiveMoves = AdjustedMoveData(totalCnt, receiveMoves);

		// Extra tokens are shared out in proportion and floored. For example, 10 tokens with
		// counts 3 and 2 leave 5 extra, giving 6 and 4 and leaving instanceCnt at 0.
		int remainingCnt = instanceCnt - totalCnt;
		if (remainingCnt > 0)
		{
			for (int i = 0; i < receiveMoves.Count; i++)
			{
				receiveMoves[i].moveCnt += (int)((float)(receiveMoves[i].moveCnt * remainingCnt) / totalCnt);
				instanceCnt -= receiveMoves[i].moveCnt;
			}

			if (instanceCnt > 0)
			{
				int tempIdx = 0;
				for (int i = 0; i < receiveMoves.Count; i++)
				{
					receiveMoves[tempIdx].moveCnt++;
					tempIdx = (i != receiveMoves.Count) ? tempIdx + 1 : 0;
				}
			}
		}

		if (instanceList.Count > 0)
		{
			// 받는 사람들 Multi[2/2] - End

			int instanceIdx = instanceList.Count - 1;  //instanceList에서 GameObjet를 빼내기위순환 반대로 countDown
			int playerIdx = 0;
			Vector3 targetPos = Vector3.zero;

			for (int i = 0; i < instanceList.Count; i++)
			{
				if (instanceIdx < 0)
				{
					break;
				}

				for (int j = 0; j < receiveMoves[playerIdx].moveCnt; j++)
				{
					if (isStopCoroutine)
					{
						yield break;
					}

					if (instanceIdx < 0)
					{
						break;
					}

					// Each token tweens 0.2 s to its creditor's position and is recycled when it
					// arrives; a new one leaves every 0.05 s.
					GameObject instance = instanceList[instanceIdx--];
					targetPos = receiveMoves[playerIdx].pos;

					instance.transform.DOMove(targetPos, 0.2f).SetId(instance.GetInstanceID()).SetEase(Ease.InOutQuart).OnComplete(() =>
					{
						instance.Recycle();
					});
	
					yield return new WaitForSeconds(0.05f);
				}

				playerIdx++;
			}
		}

		// Clearing right away makes IsEmpty true while the last tweens still run; their own
		// callbacks recycle them.
		instanceList.Clear();
	}

	/// <summary>
	/// Flight time steps down: up to 10 tokens 0.2 s, then 0.16, 0.12 and 0.08 for each further 10,
	/// and 0.05 above 40; zero or less gives 0.2.
	/// </summary>
	private float DurationPerCnt(int totalCnt)
	{
		float returnValue = 0.2f;

		if (totalCnt <= 0)
		{
			return returnValue;
		}

		if (totalCnt <= 10)
		{
			return 0.2f;
		}

		if (totalCnt <= 20)
		{
			return 0.16f;
		}

		if (totalCnt <= 30)
		{
			return 0.12f;
		}

		if (totalCnt <= 40)
		{
			return 0.08f;
		}

		return 0.05f;
	}

	/// <summary>
	/// Gap between spawns, stepping the same way from 0.05 s down to 0.01 s.
	/// </summary>
	private float MoveTurmPerCnt(int totalCnt)
	{
		float returnValue = 0.05f;

		if (totalCnt <= 0)
		{
			return returnValue;
		}

		if (totalCnt <= 10)
		{
			return 0.05f;
		}

		if (totalCnt <= 20)
		{
			return 0.04f;
		}

		if (totalCnt <= 30)
		{
			return 0.03f;
		}

		if (totalCnt <= 40)
		{
			return 0.02f;
		}

		return 0.01f;
	}

	/// <summary>
	/// Scales counts in place so they sum to MAX_MOVE_COUNT, flooring each share and handing out
	/// the shortfall one per entry from the first. For example, a total of 75 with counts 50 and 25
	/// gives 33 and 16, summing to 49, so the first becomes 34. Totals at or under the cap return
	/// the list untouched.
	/// </summary>
	private List<MoveData> AdjustedMoveData(int totalCnt, List<MoveData> data)
	{
		if (totalCnt <= MAX_MOVE_COUNT)
		{
			return data;
		}

		int remainingTotalCnt = 0;
		for (int i = 0; i < data.Count; i++)
		{
			data[i].moveCnt = MAX_MOVE_COUNT * data[i].moveCnt / totalCnt;
			
			remainingTotalCnt += data[i].moveCnt;
		}

		int remainingCnt = MAX_MOVE_COUNT - remainingTotalCnt;
		if (remainingCnt > 0)
		{
			int tempIdx = 0;
			for (int i = 0; i < remainingCnt; i++)
			{
				data[tempIdx].moveCnt++;
				tempIdx = (i != data.Count) ? tempIdx + 1 : 0; //카운트가 0명이라도 돌게하기 위해서 
			}
		}


		return data;
	}

	#endregion

	/// <summary>
	/// Token count and board position for one debtor or creditor; counts are rewritten in place by
	/// AdjustedMoveData and MoveTarget.
	/// </summary>
	public class MoveData
	{
		#region Public Data Member

		public int moveCnt;
		public Vector3 pos;

		#endregion

		#region Constructor

		public MoveData() { moveCnt = 0; pos = Vector3.zero; }

		#endregion
	}
}
