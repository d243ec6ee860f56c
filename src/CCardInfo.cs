/*
 * Holds a card data row on top of CActionParamInfo: index, property, linked action, string ids for
 * name and descriptions, description strings, sprite names for icon, title and detail, and two
 * sound indexes.
 */
using UnityEngine;

public class CCardInfo : CActionParamInfo
{
    public CCardInfo()
    {
    }

    public int Index { get; set; }
    public int Property { get; set; }
    public int LinkedAction { get; set; }
    public int NameStrId { get; set; }
    public int DescStrId { get; set; }
    public int DescDetailStrId { get; set; }
    public string UIIconSpriteName { get; set; }
    public string Desc { get; set; }
    public string DescDetail { get; set; }
    public string SpriteIconName { get; set; }
    public string SpriteTitle { get; set; }
    public string SpriteDetail { get; set; }

    public int SoundIdx { get; set; }
    public int SoundDetailIdx { get; set; }
}
