/*
 * Holds guide web links taken from a web response, not from the loaded table.
 * SetResponseGuideWebLink must succeed before FindFromId can return anything. It also derives each
 * link's ArticleId from its URL.
 */
using UnityEngine;
using System.Collections.Generic;

[ResourceData("GuideWebLink")]
public class GuideWebLinkData : BaseResourceData<List<GuideWebLinkData.GuideWebLinkInfo>>
{
    private WebResponseGuideWebLink responseGuideWebLink;
    [System.Serializable]
    public class GuideWebLinkInfo
    {
        public string LinkID;
        public string LinkUrl;// 링크 주소
        public int ArticleId;// 문의하기라면 0, 공지사항이라면 공지사항 id
    }

    public GuideWebLinkData(string name) : base(name, typeof(GuideWebLinkInfo))
    {
    }

    public GuideWebLinkInfo FindFromId(string id)
    {
        // Returns null before any successful response, or when the response carried no links.
        if (responseGuideWebLink != null && responseGuideWebLink.links.Count > 0)
            return responseGuideWebLink.links.Find(item => item.LinkID == id);

        return null;
    }

    public void SetResponseGuideWebLink(WebResponse.ResponseData response)
    {
        // A failed response leaves any earlier links in place.
        if (false == response.Success)
            return;

        try
        {
            responseGuideWebLink = WebResponseGuideWebLink.Create(response);

            if (responseGuideWebLink.links.Count > 0)
            {
                for (int i = 0; i < responseGuideWebLink.links.Count; i++)
                {
                    GuideWebLinkData.GuideWebLinkInfo linkInfo = responseGuideWebLink.links[i];
                    // Replace drops the scheme prefix: a URL ending "1234" leaves "1234", so
                    // ArticleId becomes 1234, and non-numeric text makes TryParse store 0.
                    if (linkInfo.LinkUrl.Contains("naver://"))
                    {
                        string strArticleId = linkInfo.LinkUrl.Replace("naver://", string.Empty);
                        int.TryParse(strArticleId, out linkInfo.ArticleId);
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            // Only the message is logged; a response object created before the exception stays
            // assigned.
            Debug.LogError(ex.Message);
        }
    }
}
