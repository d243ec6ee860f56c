/*
 * Shows a monkey event on a land block. Initialize parents it to the block, turns it by the
 * block's line and hides every variant. It then shows either the plain monkey or, for a toll
 * multiplier of 2, 4 or 8, a multiplier display tinted with the player's color texture.
 */
#region Using Directives

using System.Collections;
using System.Linq;
using UnityEngine;

#endregion

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class EventMonkeyObject : MonoBehaviour
	{
		#region Private Data Member

		[SerializeField]
		private TextureInfo[] textureInfos;

		[SerializeField]
		private Renderer[] multiplyRenderers;
		[SerializeField]
		private GameObject[] multiplyObjects;

		[SerializeField]
		private GameObject[] monkeyObjects;
		[SerializeField]
		private Animation[] monkeyAnimations;

		[SerializeField]
		private GameObject abovePerformance;
		[SerializeField]
		private AnimationSequence animationSequence;
		private CBlock block;
		private CPlayer player;

		#endregion

		#region Private Method

		private void Reset()
		{
			for (int i = 0; i < monkeyObjects.Length; i++)
			{
				monkeyObjects[i].SetActive(false);
			}

			for (int i = 0; i < multiplyObjects.Length; i++)
			{
				multiplyObjects[i].SetActive(false);
			}

		}

		private void SetMuliply(int tollUp, Global.ePlayerColorCode colorCode)
		{
			int index = -1;

			// For example, tollUp 4 gives index 1, playing monkeyAnimations[1] and showing
			// monkeyObjects[2] and multiplyObjects[1]; any other value shows the plain monkey.
			switch (tollUp)
			{
			case 2:
				{
					index = 0;
				}
				break;

			case 4:
				{
					index = 1;
				}
				break;

			case 8:
				{
					index = 2;
				}
				break;
			}

			if (index == -1)
			{
				monkeyObjects[0].SetActive(true);
				return;
			}

			// The overhead effect shows for two seconds, until Wait hides it, while the animation
			// sequence plays.
			abovePerformance.SetActive(true);
            
			StartCoroutine(Wait());
			animationSequence.Play();

			Texture texture = GetColorTexture(colorCode);

			// With no texture for the color, the multiplier pieces stay hidden, though the
			// overhead effect and sequence still run.
			if (texture != null)
			{
				monkeyAnimations[index].Play();
				monkeyObjects[index + 1].SetActive(true);

				multiplyObjects[index].SetActive(true);
				multiplyRenderers[index].materials[0].mainTexture = texture;
			}
		}

		private Texture GetColorTexture(Global.ePlayerColorCode colorCode)
		{
			TextureInfo textureInfo = GetTextureInfo(colorCode);

			if (textureInfo == null)
			{
				return null;
			}

			return textureInfo.texture;
		}

		private TextureInfo GetTextureInfo(Global.ePlayerColorCode colorCode)
		{
			return (textureInfos != null) ? textureInfos.FirstOrDefault(target => target.colorCode == colorCode) : null;
		}

		private IEnumerator Wait()
		{
			yield return new WaitForSeconds(2);
			abovePerformance.SetActive(false);
		}

		#endregion



		#region Public Method

		public void Initialize(CPlayer player, CBlock block, int tollUp = 0)
		{
			this.player = player;
			this.block = block;

			Transform tr = transform;
			tr.SetParent(block.transform);
			tr.SetLocalPosition(new Vector3(0f, 0f, 2.0f));
			tr.SetLocalScale(Vector3.one);

			int lineCount = SingletonGO<LandMGR>.Instance.GetLineCount(this.block);

			// Line counts 1 and 3 turn it -45 degrees and 2 and 4 turn it +45; other counts keep
			// the prior rotation.
			if (lineCount == 1 || lineCount == 3)
			{
				tr.SetLocalRotation(new Vector3(0.0f, -45.0f, 0.0f));
			}
			else if (lineCount == 2 || lineCount == 4)
			{
				tr.SetLocalRotation(new Vector3(0.0f, 45.0f, 0.0f));
			}

			Reset();

			// A missing player or a zero multiplier falls back to the plain monkey.
			if (this.player == null || tollUp == 0)
			{
				monkeyObjects[0].SetActive(true);
			}
			else
			{
				Global.ePlayerColorCode colorCode = ComUtils.ToColorCode(this.player);
				SetMuliply(tollUp, colorCode);
			}
		}

		#endregion

		#region Private Method (Editor Data Member)

		/// <summary>
		/// Editor menu previews of each multiplier in blue.
		/// </summary>
		[ContextMenu("Play2")]
		private void EditorPlay2()
		{
			Reset();

			SetMuliply(2, Global.ePlayerColorCode.Blue);
		}

		[ContextMenu("Play4")]
		private void EditorPlay4()
		{
			Reset();

			SetMuliply(4, Global.ePlayerColorCode.Blue);
		}

		[ContextMenu("Play8")]
		private void EditorPlay8()
		{
			Reset();

			SetMuliply(8, Global.ePlayerColorCode.Blue);
		}

		#endregion

		[System.Serializable]
		public sealed class TextureInfo
		{
			#region Public Data Member

			public Global.ePlayerColorCode colorCode;
			public Texture texture;

			#endregion
		}
	}
}
