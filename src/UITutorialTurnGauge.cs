/*
 * Animates a turn gauge. SetPhase has to run first, because MaximumTurn divides every angle and
 * fill. With MaximumTurn 10, turn 5 turns the needle and bottomGauge1 to 5 × -18 = -90 degrees and
 * fills topGauge to 0.5. bottomGauge2 turns 60 degrees per phase instead. TotalTurn is never
 * reset, so the label keeps counting across phases.
 */
using DG.Tweening;
using UnityEngine;

public sealed class UITutorialTurnGauge : MonoBehaviour
{
    /// <summary>
    /// Turns played across all phases; SetPhase leaves it as it is.
    /// </summary>
    public int TotalTurn { get; private set; }

    public int CurrentTurn { get; private set; }

    public int MaximumTurn { get; private set; }

    public int PhaseCount { get; private set; }

    private int TurnCount { set { countLabel.text = value.ToString(); } }

    [SerializeField]
    private Transform needle;

    [SerializeField]
    private Transform bottomGauge1;

    [SerializeField]
    private Transform bottomGauge2;

    [SerializeField]
    private Transform bottomGauge3;

    [SerializeField]
    private UISprite topGauge;

    [SerializeField]
    private UILabel countLabel;

    private void SetNeedle(int value)
    {
        var targetRotation = value * (-180f / MaximumTurn);

        needle.DOLocalRotate(new Vector3(0, 0, targetRotation), 1f);
    }

    private void SetTopGauge(int value)
    {
        topGauge.fillAmount = (float)value / MaximumTurn;
    }

    private void SetBottomGauge1(int value)
    {
        var targetRotation = value * (-180f / MaximumTurn);

        bottomGauge1.DOLocalRotate(new Vector3(0, 0, targetRotation), 1f);
    }

    private void SetBottomGauge2(int value)
    {
        // Phase 3 gives -180 degrees, whatever the turn limit is.
        var targetRotation = value * -60f;

        bottomGauge2.DOLocalRotate(new Vector3(0, 0, targetRotation), 1f);
    }

    public void SetPhase(int phaseCount, int maximumTurn)
    {
        CurrentTurn = 1;
        PhaseCount = phaseCount;
        MaximumTurn = maximumTurn;

        // The label adds the turns carried from earlier phases to the new phase's first turn.
        TurnCount = CurrentTurn + TotalTurn;
        SetTopGauge(CurrentTurn);
        SetNeedle(CurrentTurn);
        SetBottomGauge1(CurrentTurn);
        SetBottomGauge2(PhaseCount);
    }

    public void NextTurn()
    {
        CurrentTurn++;

        SetTopGauge(CurrentTurn);
        SetBottomGauge1(CurrentTurn);

        // The total counts the turns played, 1 each turn. The needle and the label show the turn
        // after them, as SetPhase does: 1, then 2, 3 and so on.
        TotalTurn += 1;

        SetNeedle(TotalTurn + 1);
        TurnCount = TotalTurn + 1;
    }
}
