/*
 * Plays the character effect on the game result screen. Init starts the result animation, or a
 * two-second wait in replay mode, then moves the local user to the front of the result list and
 * gives each entry to a character slot. ShowEndResult runs OnResultCallback once and then clears
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace dalmeTra.BlueMarbleM.Client
{
    // 게임이 끝났을 때, 결과보여질 때, 캐릭터 Fx
    public sealed class Fx_GameResult : MonoBehaviour
    {

        public GameObject playerCharRoot;
        [SerializeField]
        private Animation resultAnimation;

        public List<ResultFxChar> charList;

        public UnityAction OnResultCallback; 

        public void Init(List<ResultUserInfo> pInfoList) 
        {
            if (!GameClient.Instance.ReplayMode)
            {
                if (null != resultAnimation)
                {
                    resultAnimation.Play();
                }
            }
            else 
            {
                StartCoroutine(WaitResult());
            }


           

            bool iswin = GameController.Instance.IsWin;
            // A null or empty list finishes at once; in replay mode the delayed ShowEndResult then
            // finds the callback already cleared.
            if (pInfoList == null || pInfoList.Count <= 0)
            {
                ShowEndResult();
                return;
            }
            //나 찾기
            ResultUserInfo myinfo = pInfoList.Find(item => item.UserId == SingletonGO<UserAccount>.Instance.UserInfo.UserId);
            if (myinfo != null) 
            {
                // The caller's list is reordered in place so the local user takes slot 0; for
                // example, [A, me, B] becomes [me, A, B].
                pInfoList.Remove(myinfo);
                pInfoList.Insert(0, myinfo);
            }
            for (int i = 0; i < pInfoList.Count; i++)
            {
                // Entries beyond the number of slots are skipped, and slots beyond the number of
                // entries are left untouched.
                if(i < charList.Count)
                    charList[i].SetChar(pInfoList[i]);
            }
        }

        IEnumerator WaitResult() 
        {
            yield return new WaitForSeconds(2f);
            ShowEndResult();
        }



        public void ShowEndResult()
        {
            if (null != OnResultCallback)
            {
                OnResultCallback();
            }
            // Clearing the callback makes later calls do nothing until a new callback is assigned.
            OnResultCallback = null;
        }
    }
}
