/*
 * Shows an auto-play countdown digit: SetTime ignores a value equal to the last one, hides the
 * object for zero or less, and otherwise shows it with sprite counter_number_<n>, so 3 gives
 * counter_number_3.
 */
using dalmeTra.BlueMarbleM.Client;
using UnityEngine;

public class UI_AutoTimer : MonoBehaviour
{
    [SerializeField]
    private UISprite spriteNum;

    private int nTime = -1;

    public void SetTime(int _time)
    {
        if(nTime == _time)
        {
            return;
        }
        nTime = _time;

        if(_time <= 0)
        {
            if(this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if(!this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(true);
            }
            spriteNum.spriteName = "counter_number_" + _time.ToString();
        }
    }
}
