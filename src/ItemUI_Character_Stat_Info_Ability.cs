/*
 * Stat row shown when a material card is selected. The base slider animates to the character's
 * current stat, and a bonus slider and label show the stat after the costume bonus and a
 * percentage are applied. Both are measured against statInner.
 */
using System.Collections;
using UnityEngine;

public class ItemUI_Character_Stat_Info_Ability : MonoBehaviour {
    public UISlider baseSlider;
    public UISlider bonusSlider;
    public UILabel titleLabel;
    public UILabel statBaseLabel;
    public UILabel statBonusLabel;

    // 재료카드를 선택했을 때 
    public void Init(string statText, int characterCurrentStatValue, int statInner, float Percent, int costumeStat) {

        // Both sliders start from 0, so each animation runs from empty.
        baseSlider.value = 0;
        bonusSlider.value = 0;
        titleLabel.text = statText;
        statBaseLabel.text = characterCurrentStatValue.ToString();

        StartCoroutine(coShowCharacterStatChange(baseSlider, characterCurrentStatValue, statInner));

        // 강화수치 퍼센테지가 0이 아닐 경우 
        if (Percent != 0 || costumeStat != 0) {
            // Percent is applied to the sum of stat and costume bonus and floored, e.g. 100 + 20 +
            // floor(120 * 0.1) = 132.
            characterCurrentStatValue = characterCurrentStatValue + costumeStat + Mathf.FloorToInt((characterCurrentStatValue + costumeStat) * Percent);
            statBonusLabel.text = characterCurrentStatValue.ToString();
            StartCoroutine(coShowCharacterStatChange(bonusSlider, characterCurrentStatValue, statInner));
        }
        else
            statBonusLabel.text = "-";
    }

    /// <summary>
    /// Moves the slider toward targetValue / maxInnerValue with a lerp factor that grows by 1.5 per
    /// second. It stops when the slider equals the target or the timer passes 2, then snaps to the
    /// exact target.
    /// </summary>
    IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue) {

        float loopTimeLimit = 2;
        float speed = 1.5f;
        float timer = 0;

        float sliderCurrentValue = slider.value;
        float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

        while (true) {
            float value = Mathf.Lerp(sliderCurrentValue, sliderChangeValue, timer);
            timer += Time.deltaTime * speed;
            slider.value = value;

            if (slider.value == sliderChangeValue || timer > loopTimeLimit) {
                slider.value = sliderChangeValue;
                break;
            }
            yield return new WaitForSeconds(0.01f);
        }
        yield return null;
    }
}
