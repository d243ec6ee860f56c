/*
 * Reads the latest resource version and resource list from a server response. The version, when
 * present, is also handed to NetworkMGR; the list is parsed through the nested ResourceLast type.
 * A missing part leaves its property at its default: 0 for the version, null for the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WebResponseResourceLast {
    /// <summary>
    /// Properties with a private setter, not fields, so JsonUtility would not fill them; Create
    /// sets both by hand.
    /// </summary>
    public int LastResVersion { get; private set; }
    public List<ResourceInfo> Resources { get; private set; }

    [System.Serializable]
    public struct ResourceInfo {
        public string ResName;
        public int ResVer;
        public string ResUrl;
        public string ResDir;
        public long ResSize;
        public long OriginSize;
        public int IsCompress;

        /// <summary>
        /// Writes every field on its own line inside braces under the type name, for logging.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine(typeof(ResourceInfo).ToString());
            sb.AppendLine("{");
            sb.AppendLine("    [ResName] = " + ResName);
            sb.AppendLine("    [ResVer] = " + ResVer);
            sb.AppendLine("    [ResUrl] = " + ResUrl);
            sb.AppendLine("    [ResDir] = " + ResDir);
            sb.AppendLine("    [ResSize] = " + ResSize);
            sb.AppendLine("    [OriginSize] = " + OriginSize);
            sb.AppendLine("    [IsCompress] = " + IsCompress);
            sb.AppendLine("}");

            return sb.ToString();
        }
    }

    [System.Serializable]
    public class ResourceLast {
        public List<ResourceInfo> resources;
    }

    public static WebResponseResourceLast Create(WebResponse.ResponseData source) {
        WebResponseResourceLast data = new WebResponseResourceLast();

        // lastResVer
        if (source.ContainsKey("lastResVer")) {
            data.LastResVersion = source.GetValue<int>("lastResVer");
            SingletonGO<NetworkMGR>.Instance.SetLastResVersion(data.LastResVersion);
        }

        // resources
        if (source.Value.ContainsKey("resources")) {
            // Parsed into ResourceLast, whose public resources field JsonUtility can fill, rather
            // than into this class.
            var resourceLast = JsonUtility.FromJson<ResourceLast>(source.Value.ToString());
            data.Resources = resourceLast.resources;
        }

        return data;
    }
}
