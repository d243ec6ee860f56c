/*
 * A network banner switches between a disconnected view and a connected view. The disconnected
 * view has a title, a description and a one-shot click callback, and the connected view has only a
 * description. Either setter first shows the banner, then activates only its own root.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 네트워크에 관한 배너
/// </summary>
public sealed class UINoticeNetwork : MonoBehaviour
{
	[SerializeField] private GameObject disconnectNetworkRoot;
	[SerializeField] private GameObject connectNetworkRoot;

	[SerializeField] private UILabel disconnectTitleLabel;
	[SerializeField] private UILabel disconnectDescLabel;
	[SerializeField] private UILabel connectDescLabel;

	private UnityAction onClickCallback;

	public bool IsVisible { get; set; }
	public bool Visible
	{
		set
		{
			IsVisible = value;

			this.gameObject.SetActive(value);
		}
	}

	/// <summary>
	/// 연결 끊김
	/// </summary>
	/// <param name="title"></param>
	/// <param name="desc"></param>
	public void SetDisconnect(string title, string desc, UnityAction callback = null)
	{
		Visible = true;

		if (!this.disconnectNetworkRoot.activeSelf)
			this.disconnectNetworkRoot.SetActive(true);

		if (this.connectNetworkRoot.activeSelf)
			this.connectNetworkRoot.SetActive(false);

		this.disconnectTitleLabel.text = title;
		this.disconnectDescLabel.text = desc;

		// This replaces any earlier callback, and SetConnect leaves it in place, so a later
		// OnClick still fires it.
		this.onClickCallback = callback;
	}

	/// <summary>
	/// 연결 됨
	/// </summary>
	/// <param name="desc"></param>
	public void SetConnect(string desc)
	{
		Visible = true;

		if (this.disconnectNetworkRoot.activeSelf)
			this.disconnectNetworkRoot.SetActive(false);

		if (!this.connectNetworkRoot.activeSelf)
			this.connectNetworkRoot.SetActive(true);

		this.connectDescLabel.text = desc;
	}

	public void OnClick()
	{
		if(onClickCallback != null)
			onClickCallback.Invoke();

		// The callback is cleared after it runs, so it fires at most once per SetDisconnect.
		onClickCallback = null;
	}
}
