/*
 * Shows the outcome of a challenge match. Init stores the server result dictionary. The coEndGame
 * coroutine later reads its "Result" value and the "Ranking" inside "Rank". From these it marks
 * the local account's game as won or lost and places the win and lose text at the stored left and
 * right positions. LoadCharModel resolves a character id through two table lookups to a model name
 * and instantiates that model from the character asset bundle under a given transform.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

public class GameUI_ChallengeResult : ViewController
{
    public GameObject RootObj;
    public Transform WinText;
    public Transform LoseText;
    public Transform CharModelTr_Left;
    public Transform CharModelTr_Right;

    private GameObject GO_3dCharacter_Left;
    private GameObject GO_3dCharacter_Right;

    Vector3 resultTxtPos_Left = new Vector3(0, 0, 0);
    Vector3 resultTxtPos_Right = new Vector3(0, 0, 0);

    IDictionary<string, JToken> m_Param;

    public void Init(IDictionary<string, JToken> param, GameController.GameMode mode)
    {
        // A null argument leaves the earlier parameters in place, so coEndGame reads the last
        // non-null dictionary it was given.
        if (param != null)
        {
            m_Param = param;
        }
    }

    IEnumerator coEndGame()
    {
        var param = m_Param;
        int resultType = -1;
        if (param.ContainsKey("Result"))
        {
            IDictionary<string, JToken> rawRank = (IDictionary<string, JToken>)param["Rank"];
            resultType = Convert.ToInt32(m_Param["Result"]);
            // Only a positive Result is handled; a zero or negative Result, or a missing Ranking,
            // leaves IsWin and both text positions unchanged.
            if (resultType > 0)
            {
                int rank = 0;
                if (rawRank.ContainsKey("Ranking"))
                {
                    rank = Convert.ToInt32(rawRank["Ranking"]);
                    // Ranking 1 counts as a win; any other ranking, such as 2, marks a loss and
                    // puts the win text at the right position and the lose text at the left.
                    if (rank == 1)
                    {
                        SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = true;
                        WinText.position = resultTxtPos_Left;
                        LoseText.position = resultTxtPos_Right;
                    }
                    else
                    {
                        SingletonGO<UserAccount>.Instance.ThisResultGame.IsWin = false;
                        WinText.position = resultTxtPos_Right;
                        LoseText.position = resultTxtPos_Left;
                    }
                }
            }
        }

        yield return null;
    }

    GameObject LoadCharModel(int charId, Transform parent)
    {
        var cCharCardInfo = SingletonGO<TableMGR>.Instance.GetCharCardInfoByIdx(charId);
        // The id first maps to character card info, whose CardIdx then picks the resource card
        // that holds the model name.
        var resCharCardInfo = SingletonGO<TableMGR>.Instance.GetResCharCardByIdx(cCharCardInfo.CardIdx);
        string modelName = resCharCardInfo.Model;
        string fullPath = UnityHelper.Utility.CombinePath("character", modelName);
        // The model name serves both as the path under "character" and as the asset name to
        // instantiate under the given parent.
        return AssetBundleManagerExtensions.LoadAndInstantiate(fullPath, modelName, parent, true);
    }
}
