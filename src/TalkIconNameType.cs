/// <summary>
/// A talk line's IconNameOnOff (bluemarbletalk.json): 1 shows the talker's icon and name, as the
/// tables' other OnOff columns are on at 1.
/// </summary>
public enum TalkIconNameType
{
    Use = 1,
}
