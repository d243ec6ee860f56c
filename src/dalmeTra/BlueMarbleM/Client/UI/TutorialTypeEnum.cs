namespace dalmeTra.BlueMarbleM.Client.UI
{
    /// <summary>
    /// The page layouts of a tutorial popup (UITutorial): each value shows the panel of the same
    /// name. Tutorial step lists give them as numbers, 0 for TypeA.
    /// </summary>
    public enum TutorialTypeEnum
    {
        TypeA,
        TypeB,
        TypeC,
        TypeD,
        TypeE,
    }
}
