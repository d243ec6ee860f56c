/*
 * Parses a user profile from a JSON object into read-only string properties and builds the Graph
 * API picture URL for that user's id. The constructor deserializes the text once into a
 * non-generic IDictionary. It then fills each property through GetString, which turns a missing
 * key into an empty string. The picture comes from GetPicture, which parses the nested picture
 * object twice to reach its url.
 */
using System;
using System.Collections;
using System.Text;
using Newtonsoft.Json;

namespace Facebook
{
    public class UserInfo
    {
        public enum ProfileImageSize { Large = 0, Normal = 1, Small = 2, Square = 3 }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public string Link { get; private set; }
        public string FirstName { get; private set; }
        public string MiddleName { get; private set; }
        public string LastName { get; private set; }
        public string Gender { get; private set; }
        public string picture { get; private set; }

        public UserInfo(string rawJSON)
        {
            IDictionary data = JsonConvert.DeserializeObject<IDictionary>(rawJSON);

            Id = GetString(data, "id");
            Name = GetString(data, "name");
            Link = GetString(data, "link");
            FirstName = GetString(data, "first_name");
            LastName = GetString(data, "last_name");
            MiddleName = GetString(data, "middle_name");
            Gender = GetString(data, "gender");
            picture = GetPicture(data);
        }

        /// <summary>
        /// The query type comes from the size switch, so an enum value outside the four names
        /// leaves type empty and the URL ends in "type=". With Id "42" and Small, the id fills the
        /// path segment and the query becomes type=small. An empty Id, from a missing id key,
        /// leaves that path segment empty.
        /// </summary>
        public string GetProfileUrl(ProfileImageSize size = ProfileImageSize.Normal)
        {
            string type = string.Empty;

            switch (size)
            {
                case ProfileImageSize.Large:
                    type = "large";
                    break;
                case ProfileImageSize.Normal:
                    type = "normal";
                    break;
                case ProfileImageSize.Small:
                    type = "small";
                    break;
                case ProfileImageSize.Square:
                    type = "square";
                    break;
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("https://graph.facebook.com/{0}/picture?type={1}", Id, type);

            return builder.ToString();
        }

        /// <summary>
        /// A present key is read with ToString, so a numeric JSON id such as 42 comes back as the
        /// string "42". A missing key yields an empty string rather than null, so callers never see
        /// null properties from this path.
        /// </summary>
        string GetString(IDictionary dict, string key)
        {
            if (dict.Contains(key))
            {
                return dict[key].ToString();
            }

            return string.Empty;
        }

        string GetPicture(IDictionary dict)
        {
            // The picture value must hold a data object that in turn holds url. Each level is
            // turned back into JSON text with ToString and parsed again. A missing or null picture
            // key, a missing data key or a missing url key all end in an empty string.
            if (!dict.Contains("picture") || dict["picture"] == null)
            {
                return string.Empty;
            }

            IDictionary pictureData = JsonConvert.DeserializeObject<IDictionary>(dict["picture"].ToString());

            if (pictureData != null && pictureData.Contains("data"))
            {
                IDictionary imageData = JsonConvert.DeserializeObject<IDictionary>(pictureData["data"].ToString());

                if (imageData != null && imageData.Contains("url"))
                {
                    // Convert.ToString turns a null url into an empty string instead of throwing.
                    return Convert.ToString(imageData["url"]);
                }
            }

            return string.Empty;
        }
    }
}
