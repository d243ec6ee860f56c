/*
 * Loads the country code table from CountryCode.json once and maps a given code to an entry's
 * CodeTwo. Create must run before GetISO3Country, which otherwise returns its argument unchanged.
 * Codes with no match fall back to the entry whose CodeOne is "BL", and to the argument itself
 * when that entry is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityHelper;
using LitJson;

// 나라코드 셋팅하기
namespace dalmeTra.BlueMarbleM.Client
{
    public static class CountryCodeManager
    {
        private static List<CountryCodeData.CountryCodeInfo> CountryCodeLists = null;
        private static CountryCodeData.CountryCodeInfo BluemarbleCountryCodeInfos;

        public static void Create()
        {
            // Initialize runs only once: it assigns a list before loading, so even a failed load
            // stops later retries.
            if( CountryCodeLists != null ) return;
            Initialize();
        }

        /// <summary>
        /// Gets the IS o3 country.
        /// </summary>
        /// <returns>The IS o3 country.</returns>
        /// <param name="nation">Nation.</param>
        public static string GetISO3Country( string nation )
        {
            if( CountryCodeLists == null )
            {
                return nation;
            }

            CountryCodeData.CountryCodeInfo info = null;
            // Each entry is checked against CodeOne, then CodeTwo, ignoring case, and the first
            // entry matching either wins; for example, input "kr" matches an entry whose CodeOne
            // is "KR" and returns that entry's CodeTwo.
            for( int i = 0; i < CountryCodeLists.Count; i++ )
            {
                var item = CountryCodeLists[i];
                if( item == null )
                {
                    continue;
                }
                // One Letter
                if( string.Equals( item.CodeOne, nation, StringComparison.OrdinalIgnoreCase ) )
                {
                    info = item;
                    break;
                }
                // Two Letter
                if( string.Equals( item.CodeTwo, nation, StringComparison.OrdinalIgnoreCase ) )
                {
                    info = item;
                    break;
                }
            }
            if( info == null ) info = BluemarbleCountryCodeInfos;

            return info != null ? info.CodeTwo : nation;
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        private static void Initialize()
        {
            CountryCodeLists = new List<CountryCodeData.CountryCodeInfo>();

            try
            {
                string countryCodePath = AppSettings.Instance.GetGameDatascriptDirectory( AppSettings.Instance.ServiceTarget );
                string filePath = Utility.CombinePath( countryCodePath, "CountryCode.json" );
                TextAsset textAsset = ResourceManager.Load<TextAsset>( filePath );
                CountryCodeLists = JsonMapper.ToObject<List<CountryCodeData.CountryCodeInfo>>( textAsset.text );
                // The text asset is released once it has been parsed.
                Resources.UnloadAsset( textAsset );

                for( int i = 0; i < CountryCodeLists.Count; i++ )
                {
                    var item = CountryCodeLists[i];
                    if( item == null )
                    {
                        continue;
                    }

					// The loop stops at the first "BL" entry.
					if( string.Equals( item.CodeOne, "BL", StringComparison.OrdinalIgnoreCase ))
                    {
                        BluemarbleCountryCodeInfos = item;
                        break;
                    }
                }
            }
            catch( Exception exception )
            {
                // Any load or parse failure is logged with its stack trace and keeps whichever
                // list was assigned last, which is empty if parsing never completed.
                string message = exception.Message + Environment.NewLine + exception.StackTrace;
                Debug.LogError( message );
            }
        }
    }
}
