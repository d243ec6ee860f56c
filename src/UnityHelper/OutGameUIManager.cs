/*
 * Keeps a registry of view controllers under integer keys: Awake instantiates each prefab in
 * ViewPrefabs, Add registers a controller, and Open and Close forward to the registered one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;

namespace UnityHelper {
    [Persistent(true)]
    public class OutGameUIManager : MonoSingleton<OutGameUIManager> {

        public List<ViewController> ViewPrefabs = new List<ViewController>();    


        public  Dictionary<int, ViewController> ActiveViewControllerDic = new Dictionary<int, ViewController>();


        public void Awake() {
            // 뷰 인스턴스화 시켜놓기
            for(int i = 0; i < ViewPrefabs.Count; i++)
            {
                // The new instances are not put into ActiveViewControllerDic here; a key only
                // works with Open or Close after Add is called for it.
                Object.Instantiate(ViewPrefabs[i]);
            }
        }
        public void Add(int tKey, ViewController tValue)
        {
            // Dictionary.Add throws on a key already present, so each key can be registered only
            // once.
            ActiveViewControllerDic.Add(tKey, tValue);
        }
        public void Open(int tKey)
        {
            // 뷰 열기
            if (ActiveViewControllerDic.ContainsKey(tKey) == true)
            {
                ActiveViewControllerDic[tKey].Open();
            }
        }

        public void Close(int tKey)
        {
            // 뷰 닫기
            if (ActiveViewControllerDic.ContainsKey(tKey) == true)
            {
                ActiveViewControllerDic[tKey].Close();
            }
        }
    }
}
