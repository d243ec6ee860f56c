/*
 * Runs a hero NPC on the board as a chain of state handlers that hand control to each other
 * through m_Fsm.ChangeState. SpawnHeroEvent stores the hero and block indices and starts the spawn
 * state. The spawn state hides the model, places it at the spawn point and announces the hero's
 * block. It then starts a loop: walk to one side, walk back to the spawn point, idle for a second,
 * show one of three script lines, then pick a random side again. m_SpawnPos, m_TargetPos and the
 * two direction vectors are shared by every walking state.
 */
using dalmeTra.BlueMarbleM.Client;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Assertions;
using UnityHelper;
using UnityHelper.AssetBundles;

public sealed class CNPC : CPlayer
{
    GameObject shadow;

    Animation m_HeroAnimation;

    /// <summary>
    /// Distance from the spawn point to each side target. Start replaces the default according to
    /// map size.
    /// </summary>
    private float fMaxDist = 4f;

    int m_HeroIdx = 0;
    int m_BlockIdx = 0;
    string m_HeroModelName;

    Vector3 m_TargetPos;
    Vector3 m_SpawnPos;

    /// <summary>
    /// Both directions are diagonals in the XZ plane. They only become unit length when the spawn
    /// state normalizes them, so anything that reads them before then gets a length of about 1.41.
    /// </summary>
    Vector3 m_RightVector = new Vector3(1f, 0f, 1f); //CENTER 에서 RIGHT 방향
    Vector3 m_ForwardVector = new Vector3(1f, 0f, -1f);

    /// <summary>
    /// Absolute Time.time value at which idling ends and the say state begins.
    /// </summary>
    float m_IdleNextTime;

    GameObject m_SayText;

    HeroSayController sayController;

    /// <summary>
    /// Set by TurnOffSayText and cleared by the say state on its next pass.
    /// </summary>
    bool isSayTextOff = false;

    /// <summary>
    /// Index into the hero's script lines. The say state keeps it in the range 0 to 2.
    /// </summary>
    int m_TextIndex;

    void Start()
    {
        // For example, MapSize 8 gives a walk distance of 4 and MapSize 7 gives 2.5.
        fMaxDist = SingletonGO<AppMGR>.Instance.SettingInfo.MapSize > 7 ? 4f : 2.5f;

        IsVisible = true;
    }

    public override bool Visible
    {
        set
        {
            ShowRenderer(value);

            if (sayController != null)
            {
                sayController.Visible = value;
            }

            IsVisible = value;
        }
    }
    IEnumerator HeroSpawnCenter_Enter() //CENTER Spawn
    {
        // Normalizing twice changes nothing, so running the spawn state again is harmless. For
        // example, (1,0,1) becomes about (0.707,0,0.707).
        m_RightVector.Normalize();
        m_ForwardVector.Normalize();

        var heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_HeroIdx);
        var resHeroInfo = SingletonGO<TableMGR>.Instance.GetResCharHeroByIdx(heroInfo.charResIdx);

        m_HeroAnimation = GetComponentInChildren<Animation>();
        m_HeroAnimation.CrossFade("idle");

        if (shadow == null)
        {
            var path = "fx_character_shadow";
            var fxName = UnityHelper.Utility.CombinePath("effect", path);
            shadow = fxName.LoadAndInstantiate(path, transform, true);
        }

        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

        // Keeps the model out of view under the board during the 2-second wait.
        transform.position = new Vector3(0, -10f, 0);

        // Collects the renderers after the shadow is instantiated, so ShowRenderer also covers the
        // shadow.
        renderers = gameObject.GetComponentsInChildren<Renderer>(true);

        yield return new WaitForSeconds(2f);

        // With the unit forward vector, the position is about (4.95, 0, -4.95).
        transform.position = m_ForwardVector * 7f;

        transform.eulerAngles = new Vector3(0, 180f, 0);

        // Every walk target is measured from this point.
        m_SpawnPos = transform.position;

        yield return new WaitForSeconds(0.5f);

        var landBlock = SingletonGO<LandMGR>.Instance.GetLandByCityIndex(m_BlockIdx);

        if (landBlock != null)
        {
            GameController.Instance.NoticeHeroApperance(landBlock);
        }

        yield return new WaitForSeconds(0.5f);

        m_Fsm.ChangeState(States.HeroWalkRight);

        yield return null;
    }

    void HeroWalkRight_Enter()
    {
        m_HeroAnimation.CrossFade("move");

        // With fMaxDist 4, the target is the spawn point plus about (2.83, 0, 2.83).
        m_TargetPos = m_SpawnPos + m_RightVector * fMaxDist;
    }

    void HeroWalkRight_Update()
    {
        var normal = Vector3.Normalize(m_TargetPos - transform.position);
        // Moves at 2 units per second, so a 4-unit walk takes about 2 seconds.
        transform.position = transform.position + normal * Time.deltaTime * 2.0f;

        var lookAtPoint = normal * 20 - transform.position;
        var normal4 = Quaternion.LookRotation(lookAtPoint, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, normal4, Time.deltaTime * 2.0f);

        // The threshold has to stay larger than one frame's step, which is about 0.033 at 60 fps.
        // Otherwise the hero could step past the target without ever landing within it.
        if (Vector3.Distance(m_TargetPos, transform.position) < 0.05f)
        {
            m_Fsm.ChangeState(States.HeroWalkCenter);
        }
    }

    void HeroWalkLeft_Enter()
    {
        m_HeroAnimation.CrossFade("move");

        m_TargetPos = m_SpawnPos - m_RightVector * fMaxDist;
    }

    void HeroWalkLeft_Update()
    {
        var normal = Vector3.Normalize(m_TargetPos - transform.position);
        transform.position = transform.position + normal * Time.deltaTime * 2.0f;

        var lookAtPoint = normal * 20 - transform.position;
        var normal4 = Quaternion.LookRotation(lookAtPoint, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, normal4, Time.deltaTime * 2.0f);

        if (Vector3.Distance(m_TargetPos, transform.position) < 0.05f)
        {
            m_Fsm.ChangeState(States.HeroWalkCenter);
        }
    }

    void HeroWalkCenter_Enter()
    {
        m_HeroAnimation.CrossFade("move");

        m_TargetPos = m_SpawnPos;
    }

    void HeroWalkCenter_Update()
    {
        var normal = Vector3.Normalize(m_TargetPos - transform.position);
        transform.position = transform.position + normal * Time.deltaTime * 2.0f;

        var lookAtPoint = normal * 20 - transform.position;
        var normal4 = Quaternion.LookRotation(lookAtPoint, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, normal4, Time.deltaTime * 2.0f);

        // Here the target is the same as m_SpawnPos, and the looser threshold of 0.1 ends the
        // return walk.
        if (Vector3.Distance(m_SpawnPos, transform.position) < 0.1f)
        {
            m_Fsm.ChangeState(States.HeroIdle);
        }
    }

    void HeroIdle_Enter()
    {
        m_HeroAnimation.CrossFade("idle");

        m_IdleNextTime = Time.time + 1f; //Wait Next Move
    }

    void HeroIdle_Update()
    {
        // While idle, the hero turns back toward the forward diagonal.
        var lookAtPoint = m_ForwardVector * 100 - transform.position;
        var normal4 = Quaternion.LookRotation(lookAtPoint, Vector3.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, normal4, Time.deltaTime * 2.0f);

        if (Time.time > m_IdleNextTime)
        {
            m_Fsm.ChangeState(States.HeroSay);
        }
    }

    IEnumerator HeroSay_Enter()
    {
        var uiCamera = SingletonGO<CamMGR>.Instance.GetCurrentUiCam();

        if (uiCamera != null)
        {
            if (m_SayText == null)
            {
                // The speech UI is created once under the UI camera and reused on later visits.
                m_SayText = ComUtils.AssetBundles.InstantiateGameUI("HeroSay", uiCamera.transform);
                sayController = m_SayText.GetComponent<HeroSayController>();
                m_SayText.SetActive(true);
            }

            if (isSayTextOff == false)
            {
                m_SayText.SetActive(true);
            }
            else
            {
                isSayTextOff = false;
            }

            // Wraps the index after the third line, so the lines cycle 0, 1, 2, 0.
            if(m_TextIndex > 2)
            {
                m_TextIndex = 0;
            }

            if (isSayTextOff == false && (m_TextIndex >= 0 && m_TextIndex <= 2))
            {
                if (m_SayText != null)
                {
                    m_SayText.SetActive(true);
                }

                var heroInfo = SingletonGO<TableMGR>.Instance.GetCharHeroInfoByIdx(m_HeroIdx);

                var heroHomeTownInfo = SingletonGO<TableMGR>.Instance.GetCharHeroHomeTownInfoByResIdx(heroInfo.charResIdx);

                // HeroScript is indexed with 0 to 2, so each hometown entry needs at least three
                // script ids.
                string textContent = SingletonGO<StrMGR>.Instance.GetString(heroHomeTownInfo.HeroScript[m_TextIndex]);

                if (sayController != null)
                {
                    sayController.Init(this, textContent);
                }

                // If TurnOffSayText runs during this wait, its flag is cleared below.
                yield return new WaitForSeconds(2f);

                if (m_SayText != null)
                {
                    m_SayText.SetActive(false);
                }

                m_TextIndex++;
            }

            if(isSayTextOff)
            {
                isSayTextOff = false;
            }
        }

        // Range(0,100) returns 0 to 99. Values 51 to 99 (49 cases) send the hero left, and 0 to 50
        // (51 cases) send it right. Without a UI camera no line is shown, but the hero still walks
        // on.
        var randomNext = UnityEngine.Random.Range(0, 100);

        if (randomNext > 50)
        {
            m_Fsm.ChangeState(States.HeroWalkLeft);
        }
        else
        {
            m_Fsm.ChangeState(States.HeroWalkRight);
        }

        yield return null;
    }

    /// <summary>
    /// 대화창 끄기
    /// </summary>
    public void TurnOffSayText()
    {
        if(m_SayText != null)
        {
            m_SayText.SetActive(false);
            // Marks the off state for the say state to clear. When no UI exists yet, nothing
            // changes.
            isSayTextOff = true;
            return;
        }
    }

    IEnumerator HeroActivateSkill_Enter()
    {
        m_HeroAnimation.Play("skill");

        yield return new WaitForSeconds(1.5f);

        // Uses the same left and right split as the say state.
        var random = UnityEngine.Random.Range(0, 100);

        if (random > 50)
        {
            m_Fsm.ChangeState(States.HeroWalkLeft);
        }
        else
        {
            m_Fsm.ChangeState(States.HeroWalkRight);
        }
        yield return null;
    }

    /// <summary>
    /// NPC Spawn의 시작점이 됨
    /// </summary>
    /// <param name="heroIdx"></param>
    /// <param name="blockIndx"></param>
    public void SpawnHeroEvent(int heroIdx, int blockIndx)
    {
        m_HeroIdx = heroIdx;
        m_BlockIdx = blockIndx;
        // Starts the spawn state, which reads both indices.
        m_Fsm.ChangeState(States.HeroSpawnCenter);
    }

    public void DespawnHeroEvent()
    {
        if (m_CharPan != null)
            UnityEngine.Object.Destroy(m_CharPan);

        // Recycles the object instead of destroying it, after removing m_CharPan.
        gameObject.Recycle();
    }

}
