/*
 * Picks one of two serialized board layouts, 7x7 or 9x9, from the app's map size setting and shows
 * it. On Start both layout roots are hidden, then ConfigureMap turns on the root and center object
 * of the chosen layout; an unknown size is logged and the 9x9 layout is used instead. GetTransform
 * lets other code look up a land block of either layout by index, returning null rather than
 * throwing on a bad size or index.
 */
using UnityEngine;

public abstract class BaseStage : MonoBehaviour
{
    [System.Serializable]
    public sealed class Information
    {
        public GameObject rootObject;
        public Transform[] landBlockTransforms;
        public GameObject centerBluemarbleObject;

        [Space]
        public Transform cameraStart;
        public Transform cameraEnd;
    }

    [Space]

    [SerializeField]
    Information information7x7;

    [SerializeField]
    Information information9x9;

    /// <summary>
    /// Returns null for a size other than 7 or 9, a missing array, or an index outside 0 to
    /// Length-1; an array of length 24 accepts indexes 0 to 23.
    /// </summary>
    public Transform GetTransform(int mapSize, int index)
    {
        Information info = GetInformation(mapSize);

        if (info == null)
        {
            return null;
        }

        if (info.landBlockTransforms == null)
        {
            return null;
        }

        if ((index < 0) || (index >= info.landBlockTransforms.Length))
        {
            return null;
        }

        return info.landBlockTransforms[index];
    }

    public GameObject RootObject7x7 { get { return information7x7 != null ? information7x7.rootObject : null; } }
    public Transform CameraStart7x7 { get { return information7x7 != null ? information7x7.cameraStart : null; } }
    public Transform CameraEnd7x7 { get { return information7x7 != null ? information7x7.cameraEnd : null; } }
    public GameObject RootObject9x9 { get { return information9x9 != null ? information9x9.rootObject : null; } }
    public Transform CameraStart9x9 { get { return information9x9 != null ? information9x9.cameraStart : null; } }
    public Transform CameraEnd9x9 { get { return information9x9 != null ? information9x9.cameraEnd : null; } }

    void Awake()
    {

    }

    void Start()
    {
        // Without settings, no layout is hidden or shown, so both roots keep whatever state the
        // scene gave them.
        if (SingletonGO<AppMGR>.Instance.SettingInfo == null)
        {
            return;
        }

        if ((information7x7 != null) && (information7x7.rootObject != null))
        {
            information7x7.rootObject.SetActive(false);
        }

        if ((information9x9 != null) && (information9x9.rootObject != null))
        {
            information9x9.rootObject.SetActive(false);
        }

        ConfigureMap(SingletonGO<AppMGR>.Instance.SettingInfo.MapSize);
    }

    void ConfigureMap(int mapSize)
    {
        Information info = GetInformation(mapSize);

        if (info == null)
        {
            Debug.LogError("BaseState.ConfigureMap() : Input invalid map size - [MapSize] = " + mapSize);
            // Retries with 9 so that an unknown size still shows the 9x9 board.
            ConfigureMap(9);
            return;
        }

        if (info.rootObject != null)
        {
            info.rootObject.SetActive(true);
        }

        if (info.centerBluemarbleObject != null)
        {
            info.centerBluemarbleObject.SetActive(true);
        }
    }

    Information GetInformation(int mapSize)
    {
        Information info;

        switch (mapSize)
        {
            case 7:
                info = information7x7;
                break;
            case 9:
                info = information9x9;
                break;
            default:
                Debug.LogError("BaseStage.GetInformation() : Map size invalid! [MapSize] = " + mapSize);
                info = null;
                break;
        }

        return info;
    }
}
