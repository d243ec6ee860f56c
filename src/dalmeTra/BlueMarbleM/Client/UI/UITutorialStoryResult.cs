/*
 * Shows the single tutorial prompt that follows a story stage result: content 0 when the stage was
 * cleared and content 1 otherwise. Input stays blocked and the prompt stays hidden until
 * TutorialManager reports that the result performance has finished. Clicking the prompt then ends
 * the current tutorial on the server, removing the view on success or showing the prompt again on
 * failure.
 */
using UnityEngine;
using UnityHelper;

namespace dalmeTra.BlueMarbleM.Client.UI
{
	public sealed class UITutorialStoryResult : ViewController 
	{
		[SerializeField] private UIPanel panel;
		[SerializeField] private TutorialContent[] contents;

		private TutorialContent current;
		private int index;
		private GameUI_StageResult stageResult;
		
		private void Awake()
		{
			for (int i = 0; i < contents.Length; i++)
			{
				contents[i].Visible = false;
			}
		}

		public void SetStoryResult(GameUI_StageResult controller)
		{
			stageResult = controller;

			if (stageResult.IsCleard == true)
				index = 0;
			else
				index = 1;

			Execute();
		}

		private void Execute()
		{
            UICamera.ignoreAllEvents = true;
			if (current != null)
			{
				current.Visible = false;
			}

			// current is not made visible here; the performance-finished callback shows it.
			current = contents[index];

			if (current.Data is TutorialAction)
			{
				ExecuteAction(current.Data as TutorialAction);
			}
		}

		private void ExecuteAction(TutorialAction target)
		{			
			MonoSingleton<TutorialManager>.Instance.PerformanceFinishedCallback = (controller) =>
				{
					UICamera.ignoreAllEvents = false;
					current.Visible = true;
				};
			target.ClickCallback = () =>
			{
				Finished();
			};
		}

		private void Finished()
		{
			current.Visible = false;
			MonoSingleton<TutorialManager>.Instance.TutorialEnd((int)MonoSingleton<TutorialManager>.Instance.CurrentTutorial, (response) =>
				{
					if(response.Success)
						SingletonGO<ViewControllerMGR>.Instance.RemoveViewControllerManual(this);
					else 
						current.Visible = true;
				});
		}
	}
}
