/*
 * Drives a step-by-step lobby tutorial over the contents array. Execute hides the previous step,
 * shows contents[index] and wires it according to its data type. Script and picture steps take
 * text from scriptTextList, keyed by step index, and advance on click once the target is no longer
 * active. Action steps hand control to lobby UI and advance only when a TutorialManager callback
 * fires. NextContent removes the view after the last step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using static dalmeTra.BlueMarbleM.Client.Global;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class UITutorialStory : ViewController 
	{
		[SerializeField] private UIPanel panel;
		[SerializeField] private TutorialContent[] contents;

		private MainUI_Story story;
		private TutorialContent current;
		private int index;
		/// <summary>
		/// The keys are the step indices that have text (0, 1, 2, 3, 5 and 7), and step 2 shows two
		/// lines. Steps 4, 6 and 8 are actions and need no text.
		/// </summary>
		private Dictionary<int, List<string>> scriptTextList = new Dictionary<int, List<string>>();	
		
		/// <summary>
		/// Editor context menu entry that jumps to the next step.
		/// </summary>
		[ContextMenu("Next Skip")]
		private void NextSkip()
		{
			NextContent();
		}
		
		private void Awake()
		{
			for (int i = 0; i < contents.Length; i++)
			{
				contents[i].Visible = false;
			}

			var list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_3"));
			scriptTextList.Add(0, list);

			list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_4"));
			scriptTextList.Add(1, list);

			list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_5"));
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_6"));
			scriptTextList.Add(2, list);

			list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_7"));
			scriptTextList.Add(3, list);

			list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_8"));
			scriptTextList.Add(5, list);

			list = new List<string>();
			list.Add(SingletonGO<StrMGR>.Instance.GetString(Category.TUTORIAL, "OUT_TUTORIAL_9"));
			scriptTextList.Add(7, list);

			// Because current is set first, Execute hides step 0 and immediately shows it again.
			current = contents[index];
			Execute();
		}

		private void Execute()
		{
			if (current != null)
			{
				current.Visible = false;
			}

			current = contents[index];
			current.Visible = true;

			if (current.Data is TutorialScript)
			{				
				ExecuteScript(current.Data as TutorialScript);
			}

			if (current.Data is TutorialAction)
			{
				ExecuteAction(current.Data as TutorialAction);
			}

			if (current.Data is TutorialPicture)
			{
				ExecutePicture(current.Data as TutorialPicture);
			}
		}
		
		private void ExecuteScript(TutorialScript target)
		{
			if (scriptTextList.ContainsKey(index) == true)
			{
				target.SetScript(scriptTextList[index]);
			}

			target.ClickCallback = () =>
			{
				if (target.IsActive == false)
				{
					NextContent();
				}
			};
		}

		private void ExecuteAction(TutorialAction target)
		{
			target.ClickCallback = () =>
			{
				switch(index)
				{
				// Step 4 opens the stage menu. Its callback captures the story controller and
				// blocks its back key, and steps 6 and 8 rely on that captured reference.
				case 4:
					current.Visible = false;
					MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
					{
						story = controller as MainUI_Story;
						story.AllowBackKey = false;
						NextContent();	
					};
					LobbySceneController.Instance.OnStageMenuClick();
					break;
				case 6:
					current.Visible = false;
					MonoSingleton<TutorialManager>.Instance.Callback = (controller) =>
					{
						NextContent();	
					};
					story.OnFirstBookClick();
					break;
				case 8:
					current.Visible = false;
					// Step 8 starts a game. A successful result advances; otherwise the step is
					// shown again so it can be retried.
					MonoSingleton<TutorialManager>.Instance.ResultCallback = (success, controller) =>
					{
						// 튜토리얼 끝나고 게임 끝나면 튜토리얼 끝냄.
						if (success == true)
						{							
							NextContent();	
						}
						else
						{
							current.Visible = true;
						}
					};
					story.onClickGameStart();
					break;
				}
			};
		}

		private void ExecutePicture(TutorialPicture target)
		{
			if (scriptTextList.ContainsKey(index) == true)
			{
				target.SetScript(scriptTextList[index]);
			}

			target.ClickCallback = () =>
			{
				if (target.IsActive == false)
				{
					NextContent();
				}
			};
		}

		private void NextContent()
		{
			// The index is incremented before the check; for example, with nine contents, leaving
			// step 8 makes it 9 and finishes.
			if (++index >= contents.Length)
			{
				Finished();
			}
			else
			{
				Execute();
			}
		}

		private void Finished()
		{
			SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
		}
	}
}
