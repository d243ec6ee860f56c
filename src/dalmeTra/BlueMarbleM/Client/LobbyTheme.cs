/*
 * Unity component that switches the lobby backdrop between a 3D earth and a flat plane. At Start
 * it asks LobbySceneController whether the 3D earth is in use. If not, it hides root and earth_sky
 * (found by name from earth_scale and then root_center) and the airliner, then shows the object
 * named Plane. Otherwise it only hides Plane. The properties expose the serialized references, and
 * MainCamera forwards to LobbySceneController.
 */
using UnityEngine;

namespace dalmeTra.BlueMarbleM.Client
{
    public sealed class LobbyTheme : MonoBehaviour
    {
        [SerializeField] private GameObject			earth = null;
		[SerializeField] private GameObject			earthScaler = null;
		[SerializeField] private GameObject			earthRootCenter = null;
		[SerializeField] private Material			materialSkyBox = null;
		[SerializeField] private GameObject			plane = null;
		
		// Functions
		void Start ()
		{
			bool useEarth3D = LobbySceneController.Instance.IsUseEarth3D ();
			
			if (!useEarth3D)
			{
				//// earth_scale 비활성화
				GameObject earthScale = GameObjectExtensions.FindFromName( gameObject, "earth_scale" );
				// Each lookup is null-checked, so if a named object is missing, that step is
				// skipped.
				if(null != earthScale)
				{
					GameObject earth_root_center = GameObjectExtensions.FindFromName( earthScale, "root_center" );

					if(null != earth_root_center)
					{
						//// root 비활성화
						GameObject earth_root = GameObjectExtensions.FindFromName( earth_root_center, "root" );
						if(null != earth_root)
						{
							earth_root.SetActive( false );
						}
		
						//// earth_sky 비활성화
						GameObject earth_sky = GameObjectExtensions.FindFromName( earth_root_center, "earth_sky" );
						if(null != earth_sky)
						{
							earth_sky.SetActive( false );
						}
					}
				}
				
				//// airliner 비활성화
				GameObject airliner = GameObjectExtensions.FindFromName( gameObject, "airliner" );
				if(null != airliner)
				{
					airliner.SetActive( false );
				}

				// Plane 활성화
				GameObject plane = GameObjectExtensions.FindFromName( gameObject, "Plane" );
				if(null != plane)
				{
					plane.SetActive( true );
				}
			}
			else
			{
				// Billboard plane 비활성화
				GameObject plane = GameObjectExtensions.FindFromName( gameObject, "Plane" );
				if(null != plane)
				{
					plane.SetActive( false );
				}
			}
		}
		
		// Properties
        public GameObject Earth
        {
            get { return earth; }
        }

        public GameObject EarthScaler
        {
            get { return earthScaler; }
        }

		[SerializeField]
        public GameObject EarthRootCenter
        {
            get { return earthRootCenter; }
        }

        public Material MaterialSkyBox
        {
            get { return materialSkyBox; }
        }

        public Camera MainCamera
        {
			// Read on each access, so it returns whatever camera the controller holds at that
			// moment.
			get { return LobbySceneController.Instance.MainCamera; }
        }

        public GameObject PlainBG
        {
            get { return plane; }
        }
    }
}
