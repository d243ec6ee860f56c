/// <summary>
/// Arena levels: the StageLV of the CHAPTER_WORLDHERO PvpStage rows, from Bronze (1) to Legend.
/// </summary>
public enum eArenaStageLevel
{
    Bronze = 1,
    Legend = 10,
}
