using UnityEngine;
using dalmeTra.BlueMarbleM.Client;

public sealed class UI_GameStart : UnityHelper.BaseMonoBehaviour
{
	[Header("구름연출")]
	[SerializeField]
	Animator animator;
	[SerializeField]
	private string stateName = string.Empty;
	private int stateNameHash;

	[Header("스토리 모드 설정")]

	[SerializeField]
	GameObject chapterRoot;     // 스토리 모드 루트 오브젝트       

	[SerializeField]
	UILabel chapterNumber;      // 현재 챕터 넘버

	[SerializeField]
	UILabel chapterTitle;       // 현재 챕터 이름

	[Header("아레나 모드 설정")]

	[SerializeField]
	GameObject arenaRoot;       // 아레나 모드 루트 오브젝트

	[SerializeField]
	UISprite arenaTxtImg;		// 아레나NUMBER 텍스트 스프라이트

	[SerializeField]
	UILabel arenaNumber;        // 아레나 모드 넘버

	[SerializeField]
	UISprite arenaSprite;       // 아레나 이미지
        
	void Awake()
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}

		// The hash is computed once here, so changing stateName at runtime has no effect.
		stateNameHash = Animator.StringToHash(stateName);
	}

	[ContextMenu("Play")]
	void MenuPlay()
	{ 
		Play();
	}

	[SerializeField]
	GameObject[] cloudRoot;

	void ShowCloud(bool visible)
	{
		if(cloudRoot != null)
		{
			for (int i = 0; i < cloudRoot.Length; i++)
			{
				if (cloudRoot[i] == null)
				{
					continue;
				}
				cloudRoot[i].SetActive(visible);
			}
		}
	}

	/// <summary>
	/// 재생 트리거 하는부분
	/// </summary>
	public void Play()
	{
		// The clouds are shown now and hidden again 2.4 seconds later; the start sound plays 0.1
		// seconds in.
		ShowCloud(true);
		animator.Play(stateNameHash);
		StartCoroutine(Delay());
		StartCoroutine(Wait(2.4f));
	}

	System.Collections.IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
		ShowCloud(false);
	}

    System.Collections.IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);

        // 겜 스타트하는 사운드
        SoundManager.Instance.PlaySound("IN_INTO_GAME",SoundInfoData.SoundType.FX);
    }

	/// <summary>
	/// 현재 애니메이션 상태 정보 가져오기
	/// </summary>
    public AnimatorStateInfo GetCurrentAnimationLength(int layerIndex = 0)
	{
        return animator.GetCurrentAnimatorStateInfo(layerIndex);
    }

    /// <summary>
    /// Hides both banners; call this before SetArena or SetStory so the other mode's banner does
    /// not stay visible.
    /// </summary>
    public void Reset()
    {
        // 챕터 초기화
        chapterRoot.SetActive(false);
        // 아레나 초기화
        arenaRoot.SetActive(false);
    }   

	// 아레나 모드
	public void SetArena(int number, string spriteName)
    {
		// 태국어에서만 온 갛기가 표시되게 함.
		arenaNumber.gameObject.SetActive(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? number > 0 : false);
		arenaTxtImg.gameObject.SetActive(AppSettings.Instance.ServiceTarget == AppSettings.eServiceTarget.Thailand ? number > 0 : false);

		// 팀아레나에 대한 패치 강제 처리(영어이고 넘버가 5일 경우 스프라이트 Y축을 -100으로)
		float YPos = number > 0 ? -71 : 11;
		if (AppSettings.Instance.CurrentLanguage == AppSettings.eSupportLanguage.en && number == 5)
		{
			YPos = -100f;
		}		
		if (AppSettings.Instance.ServiceTarget != AppSettings.eServiceTarget.Thailand)
		{
			YPos = 0f;
		}
		arenaSprite.transform.localPosition = new Vector3(arenaSprite.transform.localPosition.x, YPos, 0);
        

		// 텍스트 넣기
		arenaNumber.text = number.ToString();

        // 아레나 텍스쳐
        arenaSprite.spriteName = spriteName;
        arenaSprite.MakePixelPerfect();
        // 간판 출력
        arenaRoot.SetActive(true);// 연출 실행
        Play();
    }

    // 스토리 모드
    public void SetStory(string title, int number)
    {        
        chapterTitle.text = title;
        chapterNumber.text = number.ToString();
        chapterRoot.SetActive(true);
        Play();
    }
}
