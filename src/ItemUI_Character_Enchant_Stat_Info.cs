/*
 * Stat row for the enchant screen. It shows a stat's number and animates one or two sliders toward
 * that value as a fraction of statInnerValue; NextInit also colours the number by whether the next
 * value goes up.
 */
using System.Collections;
using UnityEngine;

public class ItemUI_Character_Enchant_Stat_Info : MonoBehaviour {
    public UILabel titleLabel;
    public UILabel statLabel;

    public UISlider currentGreenSlider;
    public UISlider nextSlider;

    /// <summary>
    /// The green slider animates from its current position to currentStatValue / statInnerValue,
    /// e.g. 40 / 200 gives 0.2.
    /// </summary>
    public void Init(string statText, int currentStatValue, int statInnerValue) {
        titleLabel.text = statText;
        statLabel.text = currentStatValue.ToString();

        StartCoroutine(coShowCharacterStatChange(currentGreenSlider, currentStatValue, statInnerValue));
    }

    public void NextInit(string statText, int currentStatValue, int nextStatValue, int statInnerValue) {
        titleLabel.text = statText;
        statLabel.text = nextStatValue.ToString();
        // Green only for a strict increase; an equal or lower next value is shown in white.
        if (currentStatValue < nextStatValue)
            statLabel.color = Color.green;
        else
            statLabel.color = Color.white;

        // Both coroutines run at once: the green slider shows the current value and nextSlider the
        // next one, each over the same statInnerValue.
        StartCoroutine(coShowCharacterStatChange(currentGreenSlider, currentStatValue, statInnerValue));
        StartCoroutine(coShowCharacterStatChange(nextSlider, nextStatValue, statInnerValue));
    }

    /// <summary>
    /// Moves the slider from where it stood to targetValue / maxInnerValue. The lerp factor grows
    /// by 1.5 per second, so it reaches the target after about 0.67 s. The loop ends when the
    /// slider equals the target or the timer passes 2, and either way it snaps to the exact target.
    /// </summary>
    IEnumerator coShowCharacterStatChange(UISlider slider, int targetValue, int maxInnerValue) {

        float loopTimeLimit = 2;
        float speed = 1.5f;
        float timer = 0;

        float sliderCurrentValue = slider.value;
        float sliderChangeValue = (float)targetValue / (float)maxInnerValue;

        while (true) {
            // The value is computed before the timer advances, so the first step re-applies the
            // starting position.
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
