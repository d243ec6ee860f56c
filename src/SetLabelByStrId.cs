/*
 * Sets the UILabel on the same object from the string table at Start. It looks the text up by the
 * serialized key or, if no key is set, by StringId.
 */
using dalmeTra;
using UnityEngine;
using System;

/// <summary>
/// UILabel을 SEF로 만든 경우에, 텍스트까지 셋하자.
/// UILabel에 스크립트로 셋해놓고, SEF로 해놓으면 프리팹저장시에 없어지기 때문에 사용못한다.
/// </summary>
public class SetLabelByStrId : MonoBehaviour
{
    [SerializeField]
    Category category;

    [SerializeField]
    string key;
    UILabel label;
    public int StringId = -1;
    void Start()
    {
        // A non-empty key wins over StringId; with no key and the default StringId of -1, the
        // label is left as it is.
        if (!String.IsNullOrEmpty(key)) SetLabel(key);
        else if (StringId != -1) SetLabel(StringId);
    }

    void SetLabel(string key)
    {
        if (label == null)
        {
            label = this.GetComponent<UILabel>();
        }

        if (label == null || String.IsNullOrEmpty(key))
            return;

        // Surrounding whitespace is trimmed, so a key entered with spaces still matches.
        var _trimKey = key.Trim();

        var _string = SingletonGO<StrMGR>.Instance.GetString(category, _trimKey);
        if (string.IsNullOrEmpty(_string))
        {
			// A missing string leaves the label text unchanged in builds; in the editor a marker
			// is appended to show that the key was not found.
			if (Application.isEditor)
			{
				label.text = string.Format("{0}(키없음)", label.text);
			}
        }
        else
        {
            label.text = _string;
        }
    }

    void SetLabel(int id)
    {
        if (label == null)
        {
            label = this.GetComponent<UILabel>();
        }

        if (label == null)
            return;

        var _key = SingletonGO<StrMGR>.Instance.GetKey(category, id);

        // When the id has no key, the label gets that empty value; when the key has no string, the
        // key itself is shown.
        if (String.IsNullOrEmpty(_key))
        {
            label.text = _key;
            return;
        }

        var _string = SingletonGO<StrMGR>.Instance.GetString(category, _key);
        if (string.IsNullOrEmpty(_string))
        {
            label.text = _key;
        }
        else
        {
            label.text = _string;
        }
    }
}
