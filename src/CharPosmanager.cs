/*
 * Keeps a static table of UV rectangles keyed by string and applies them to NGUI textures.
 * Initialize fills the table through Add, which keeps the first rectangle given for a key.
 * SetPosTexture then looks a key up and writes that rectangle into a UITexture's uvRect, which
 * shifts and scales the part of the image shown. Initialize has to run before SetPosTexture, or
 * every lookup finds nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CharPosmanager {

    /// <summary>
    /// Static, so it is shared by all callers. Keys match as exact, case-sensitive strings. Each
    /// value holds a UV offset in x/y and a UV scale in width/height.
    /// </summary>
    static Dictionary<string, Rect> CharPosInfoDic = new Dictionary<string, Rect>();

    /// <summary>
    /// Returns the stored rectangle, or a default Rect of all zeros when the key is absent, because
    /// TryGetValue leaves the out value at its default on a miss. Unknown names do not throw.
    /// </summary>
    static Rect TryGetValue(string key)
    {
        Rect tmpRect;
        CharPosInfoDic.TryGetValue(key, out tmpRect);


        return tmpRect;
    }

    /// <summary>
    /// Registers every entry; a y written as -(0.06f*2) is simply -0.12. Running this again changes
    /// nothing, since Add skips keys that are already present.
    /// </summary>
    public static void Initialize()
    {
        Add("alice", 0.06f, 0.0f,1,1);
        Add("alice_ss", -0.06f, 0.0f,1,1);

        Add("angela", 0.0f, 0.0f,1,1);
        Add("angela_ss", -0.03f, 0.0f,1,1);

        Add("cry", -0.03f, 0.0f,1,1);
        Add("cry_ss", 0.03f, 0.0f,1,1);

        Add("donkey", 0.0f, 0.0f,1,1);
        Add("donkey_ss", 0.0f, -(0.06f*2),1,1);

        Add("fletcher", 0.0f, 0.0f,1,1);
        Add("fletcher_ss", 0.0f, 0.0f,1,1);

        Add("frog", -0.02f, 0.0f,1,1);
        Add("frog_ss", 0.0f, 0.0f,1,1);

        Add("hyunkyung", 0.0f, 0.0f,1,1);
        Add("hyunkyung_ss", 0.0f, 0.0f,1,1);

        Add("miho", 0.0f, 0.0f,1,1);
        Add("miho_ss", 0.0f, 0.0f,1,1);

        // Worked example: SetPosTexture("rai", t) sets t.uvRect to x -0.03, y -0.12, width 1.13,
        // height 1.13. The texture then samples a span 1.13 times the image's size, offset by
        // those amounts in UV units.
        Add("rai", -0.03f, -(0.06f*2),1.13f,1.13f);
        Add("rai_ss", -0.03f, -(0.06f*2),1.13f,1.13f);

        Add("yuna", 0.03f, 0.0f,1,1);
        Add("yuna_ss", -0.03f, -(0.03f*2),1,1);

        Add("joey_ss", 0.0f, 0.0f,1,1);
        Add("joey_s", 0.0f, 0.0f, 1, 1);
        Add("joey_a", 0.0f, 0.0f, 1, 1);
        Add("joey_b", 0.0f, 0.0f, 1, 1);

        Add("tj_ss", 0.0f, 0.0f, 1, 1);
        Add("tj_s", 0.0f, 0.0f, 1, 1);
        Add("tj_a", 0.0f, 0.0f, 1, 1);
        Add("tj_b", 0.0f, 0.0f, 1, 1);

        Add("khan_ss", 0.0f, 0.0f, 1, 1);
        Add("khan_s", 0.0f, 0.0f, 1, 1);
        Add("khan_a", 0.0f, 0.0f, 1, 1);
        Add("khan_b", 0.0f, 0.0f, 1, 1);

        Add("fuckling_ss", 0.0f, 0.0f, 1, 1);
        Add("fuckling_s", 0.0f, 0.0f, 1, 1);
        Add("fuckling_a", 0.0f, 0.0f, 1, 1);
        Add("fuckling_b", 0.0f, 0.0f, 1, 1);

        Add("pmc_ss", 0.0f, 0.0f, 1, 1);
        Add("pmc_s", 0.0f, 0.0f, 1, 1);
        Add("pmc_a", 0.0f, 0.0f, 1, 1);
        Add("pmc_b", 0.0f, 0.0f, 1, 1);

        Add("twopee_ss", 0.0f, 0.0f, 1, 1);
        Add("twopee_s", 0.0f, 0.0f, 1, 1);
        Add("twopee_a", 0.0f, 0.0f, 1, 1);
        Add("twopee_b", 0.0f, 0.0f, 1, 1);

        Add("andersen", 0.0f, 0.0f, 1, 1);
        Add("caesar", -0.08f, 0.0f, 1, 1);
        Add("cleopatra", -0.06f, 0.0f, 1, 1);
        Add("columbus", -0.04f, 0.0f, 1, 1);
        Add("einstein", -0.04f, 0.0f, 1, 1);
        Add("elizabeth", -0.09f, 0.0f, 1, 1);
        Add("leesoonsin", 0.03f, 0.0f, 1, 1);
        Add("lincoln", -0.03f, 0.0f, 1, 1);
        Add("mozart", -0.03f, 0.0f, 1, 1);
        Add("napoleon", 2 * 0.06f, 0.0f, 1, 1);
        Add("nobel", -0.02f, 0.0f, 1, 1);
        Add("shihhuang", -0.02f, 0.0f, 1, 1);
        Add("teresa", -0.01f, 0.0f, 1, 1);
        Add("wilhelmtell", -0.01f, 0.0f, 1, 1);

        Add("enchant", -0.38f, -(0.37f*2),1.74f,1.74f);

        //wave3
        Add("jaesuk_b", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("jaesuk_a", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("jaesuk_s", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("jaesuk_ss", 0.02f * 2, 0.0f, 1f, 1f );
        Add("myungsu_b", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("myungsu_a", 0.03f, 0.0f, 1.0f, 1.0f );
        Add("myungsu_s", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("myungsu_ss", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("haha_b", 0.03f, 0.0f, 1.0f, 1.0f );
        Add("haha_a", 0.03f, 0.0f, 1.0f, 1.0f );
        Add("haha_s", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("haha_ss", 0.01f, 0.0f, 1.0f, 1.0f );
        Add("junha_b", 0.01f, 0.0f, 1.0f, 1.0f );
        Add("junha_a", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("junha_s", 0.0f, 0.0f, 1.0f, 1.0f );
        Add("junha_ss", 0.0f, 0.0f, 1.0f, 1.0f );

        //wave4
        Add("noho_a", -0.03f, -0.2f, 1.0f, 1.0f);
        Add("noho_s", 0.02f, -0.2f, 1.0f,1.0f);
        Add("noho_ss", 0.37f, 0.4f, 0.4f, 0.4f);
        Add("meyoujin_a", -0.09f, -0.29f, 1.3f, 1.3f);
        Add("meyoujin_s", -0.15f, -0.34f, 1.3f, 1.3f);
        Add("meyoujin_ss", 0.23f, 0.31f, 0.6f, 0.6f);
        Add("hanbigwang_a", 0.0f, 0.0f, 1f, 1f);
        Add("hanbigwang_s", 0.01f, 0f, 1f, 1f);
        Add("hanbigwang_ss", 0.27f, 0.39f, 0.5f, 0.5f);
        Add("damhwarin_a", 0.0f, 0.0f, 1.0f, 1.0f);
        Add("damhwarin_s", 0.04f, -0.04f, 1.0f, 1.0f);
        Add("damhwarin_ss", 0.22f, 0.33f, 0.5f, 0.5f);
    }

    /// <summary>
    /// Adds the rectangle only when the key is new. For a duplicate key the first call wins, and
    /// later calls are ignored instead of throwing as Dictionary.Add would.
    /// </summary>
    static void Add(string key, float x, float y, float width, float height)
    {
        if (!CharPosInfoDic.ContainsKey(key))
            CharPosInfoDic.Add(key, new Rect(x, y, width, height));
    }

    /// <summary>
    /// Copies uvRect, overwrites all four fields with the stored values and assigns it back, so the
    /// texture's previous UV setting is fully replaced. An unknown name leaves a zero-size
    /// rectangle at the origin. The texture is used at once and must not be null.
    /// </summary>
    public static void SetPosTexture(string name,UITexture texture){
        Rect tmpUVRect = texture.uvRect;

        Rect tmpPos = TryGetValue(name);
        
        tmpUVRect.x = tmpPos.x;

        tmpUVRect.y = tmpPos.y;

        tmpUVRect.width = tmpPos.width;

        tmpUVRect.height = tmpPos.height;

        texture.uvRect = tmpUVRect;

    }


}
