/*
 * Wraps a CCardInfo record and exposes its name, description, sprite names and property flags,
 * returning null, false or -1 when no info is attached. CreateByInfo builds a subclass instance
 * around a record, and subclasses override DoAction to run the card's effect.
 */
using UnityEngine;

public class CCardBase 
{

    public CCardInfo BaseInfo;

    public int Index
    {
        get
        {
            if (BaseInfo != null)
                return BaseInfo.Index;
            return -1;
        }
    }

    public string GetName()
    {
        if (BaseInfo == null)
            return null;

        return SingletonGO<StrMGR>.Instance.GetString(BaseInfo.NameStrId);
    }

    public string GetDescription()
    {
        if (BaseInfo == null)
            return null;

        return BaseInfo.Desc;
    }

    public string GetDescriptionDetail()
    {
        if (BaseInfo == null)
            return null;

        // Only CCardNewInfo carries Aparam values, so any other info type gives a null detail
        // text.
        CCardNewInfo newInfo = BaseInfo as CCardNewInfo;
        if (newInfo == null)
            return null;
        int[] param = newInfo.Aparam;

        string desc = SingletonGO<StrMGR>.Instance.GetString(BaseInfo.DescDetailStrId);

        return ComUtils.StringFormat(desc, param);
    }
    
    public string GetSpriteIconName()
    {
        if (BaseInfo == null)
            return null;

        return BaseInfo.SpriteIconName;
    }

    public string GetTitleSpriteName()
    {
        if (BaseInfo == null)
            return null;

        return BaseInfo.SpriteTitle;
    }

    public string GetDetailSpriteName()
    {
        if (BaseInfo == null)
            return null;

        return BaseInfo.SpriteDetail;
    }
    
    public virtual bool HasProperty(int _property)
    {
        if (BaseInfo == null)
            return false;

        // Property is a bit mask: with Property 24 (8|16), asking for 8 gives 24 & 8 = 8, so true;
        // asking for 4 gives 0, so false.
        return (BaseInfo.Property & _property) != 0;
    }

    /// <summary>
    /// Returns null for null info; otherwise a new T whose BaseInfo is the given record.
    /// </summary>
    public static CCardBase CreateByInfo<T>(CCardInfo _info) where T : CCardBase, new()
    {
        if (_info == null)
            return null;

        T newObj = new T();
        newObj.BaseInfo = _info;
        return newObj;
    }

	public virtual bool DoAction(bool _bWhenObtained)
    {
        if (BaseInfo != null)
        {
        }

        return true;
    }
}
