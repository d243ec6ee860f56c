/*
 * Manages the building objects shown on one board block: the level built, the prefabs loaded from
 * asset bundles, and their placement. A CBlock attaches itself through AssignedByBlock.
 * RequestToConstruct passes the requested and current levels to LandLevelControl, which destroys
 * buildings or builds them through ConstructBuilding and GetBuilding, then stores the new level.
 * New buildings go into the Buildings list. Update advances the buildings still under construction
 * and, once the rearrange flag is raised, snaps every building into the block's construct slot.
 * GOPrefab holds the prefab instance shared by the ordinary, landmark and golden monkey paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHelper;
using UnityHelper.AssetBundles;

namespace dalmeTra.BlueMarbleM.Client
{
	public sealed class CBlockBuild
	{
		/// <summary>
		/// Number of ordinary building slots. IsConstructSlotFull allows one more when the landmark
		/// is counted, and IsBuildingConstructable subtracts Buildings.Count from it.
		/// </summary>
		private const int MAX_CONSTRUCT_SLOT_IN_A_ROW = 3;

		public float TollBuff = 1;
		public float PriceBuff = 1;

		/// <summary>
		/// A null value means the block cannot have a landmark. ImageName names the landmark
		/// bundles, Index gates IsCanBuildLandmark, and MaterialName selects the material that
		/// SetLandmarkMaterialColor tints.
		/// </summary>
		public LandmarkInfo LandmarkInfo;

		/// <summary>
		/// DestroyBuildings releases and removes these entries, and Update snaps each of them into
		/// the construct slot.
		/// </summary>
		public List<CBuildingBase> Buildings; // 건물 OBJ의 업데이트를 처리하기 위해 리스트로 가지고 있는다.0
		/// <summary>
		/// IsLandmarkFull treats a null list as empty.
		/// </summary>
		public List<CBuildingBase> Landmarks;

		public CBlock OwnerBlock;

		/// <summary>
		/// Set when a building is created. It is passed to SnapIntoCity at the next rearrangement
		/// and then cleared, so only the first snap after a build receives true.
		/// </summary>
		private bool m_bBuild;
		/// <summary>
		/// Dirty flag consumed by Update. It is raised on owner assignment, occupation,
		/// construction and random destruction.
		/// </summary>
		private bool m_bNeedToRearrangeBuildingPrefabs;

		/// <summary>
		/// A single prefab instance. Most load paths destroy or release the previous one before
		/// assigning a new one.
		/// </summary>
		private GameObject GOPrefab;

		public CBlockBuild()
		{}

		/// <summary>
		/// Links both ways by also setting newOwner.BlockBuild, so newOwner must not be null. It
		/// then requests a rearrangement.
		/// </summary>
		public void AssignedByBlock(CBlock newOwner)
		{
			if(OwnerBlock != null)
			{}

			OwnerBlock = newOwner;
			OwnerBlock.BlockBuild = this;
			m_bNeedToRearrangeBuildingPrefabs = true;
		}

        /// <summary>
        /// Only marks the buildings for re-snapping on the next Update.
        /// </summary>
        public void NotifyToOccupiedByPlayer(CPlayer p)
        {
            m_bNeedToRearrangeBuildingPrefabs = true;
        }

        /// <summary>
        /// Compares the block's level with a ceiling chosen by blockType. Type 1 uses LEVEL2, or
        /// LEVEL4 when bIncludeLandMark is set. Type 3 uses LEVEL3. Any other type reports full.
        /// Example: a type 1 block at LEVEL3 is full without the landmark but not full with it.
        /// </summary>
        public bool IsConstructSlotFull(int blockType, bool bIncludeLandMark)
        {
            CBlock.eBuildLevel max = bIncludeLandMark ? CBlock.eBuildLevel.LEVEL4 : CBlock.eBuildLevel.LEVEL2;
            if (blockType == 1)
            {
                return OwnerBlock.CurBuildLevel >= max;
            }
            else if (blockType == 3)
            {
                return OwnerBlock.CurBuildLevel >= CBlock.eBuildLevel.LEVEL3;
            }
            return true;
        }

        /// <summary>
        /// Counts Buildings entries rather than levels. Three entries are full, unless the landmark
        /// is included, which raises the limit to four.
        /// </summary>
        public bool IsConstructSlotFull(bool bIncludeLandMark)
        {
            int count = this.Buildings == null ? 0 : this.Buildings.Count;

            int max = bIncludeLandMark ? MAX_CONSTRUCT_SLOT_IN_A_ROW + 1 : MAX_CONSTRUCT_SLOT_IN_A_ROW;
            return count >= max;
        }

        public bool CanHaveLandmark()
        {
            if (this.LandmarkInfo == null)
                return false;

            return true;
        }

        /// <summary>
        /// Unlike CanHaveLandmark, this also requires LandmarkInfo.Index to be positive.
        /// </summary>
        public bool IsCanBuildLandmark()
        {
            if (this.LandmarkInfo == null)
                return false;

            if(this.LandmarkInfo.Index > 0)
                return true;

            return false;
        }

        /// <summary>
        /// A null Landmarks list counts as zero.
        /// </summary>
        public bool IsLandmarkFull()
        {
            int count = this.Landmarks == null ? 0 : this.Landmarks.Count;

            int max = 1; // 현재 랜드마크는 1개만 지을수 있다.
            return count >= max;
        }

		/// <summary>
		/// Creates the building object for one level and loads its prefab into GOPrefab. Levels 1
		/// and 2 make a CBuilding. LEVEL3 makes a CLandmarkReady and loads a landmark that hides
		/// the ordinary buildings. LEVEL4 makes a CLandmark, reloads the landmark, records the
		/// landmark clear condition and plays the finishing effect. LEVEL0 has no case and returns
		/// null.
		/// </summary>
		private CBuildingBase GetBuilding(CPlayer player, CBlock.eBuildLevel level)
		{
			CBuildingBase building = null;

			string basement_fileName = string.Empty;

			string building_imageName = null;
			
			int styleIndex = AppMGR.Instance.SettingInfo.BuildingStyle;

			// A landmark already loaded is released before any level other than LEVEL3 replaces
			// it.
			if(GOPrefab != null && level != CBlock.eBuildLevel.LEVEL3)
			{
				CLandmarkBuilding readyLandmark = GOPrefab.GetComponent<CLandmarkBuilding>();
				if(readyLandmark != null)
				{
					readyLandmark.Release();
				}
			}

			switch(level)
			{
			case CBlock.eBuildLevel.LEVEL1:
			case CBlock.eBuildLevel.LEVEL2:
				{
					// The previous prefab is destroyed here, and the replacement is loaded after
					// the switch.
					if(GOPrefab != null)
					{
						GameObject.Destroy(GOPrefab);
					}

					building_imageName = player.TeamColorKey;
					
					// If the table returns an empty name, the load after the switch is skipped and
					// the building is returned without Init.
					basement_fileName = TableMGR.Instance.GetResBuildingName(styleIndex, OwnerBlock.GetBaseInfo().Type, (int)level);
					building = CBuildingBase.Create<CBuilding>(string.Format("{0}{1}", basement_fileName, building_imageName));
				}
				break;

			case CBlock.eBuildLevel.LEVEL3:
				{
					building_imageName = this.LandmarkInfo.ImageName;
					building = CBuildingBase.Create<CLandmarkReady>(building_imageName);

					// Bundle and asset share the name "<ImageName>_<TeamColorKey>" in the
					// blocklandmark folder. For example, image X and key Y give "X_Y".
					string landmarkBundleName = string.Format("{0}_{1}", building_imageName, player.TeamColorKey);
					string loadBundlePath = Utility.CombinePath("blocklandmark", landmarkBundleName);
					GOPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
						assetBundleName: loadBundlePath,
						assetName: landmarkBundleName);

					GOPrefab.SetName("Landmark");

					CLandmarkBuilding readyLandmark = ComUtils.AddComponent<CLandmarkBuilding>(GOPrefab);
					readyLandmark.Init(GOPrefab);

                    // Ordinary CBuilding objects are hidden and the other kinds are shown before
                    // the landmark spawns.
                    LandmarkConstToInactBuildings();
                    SpawnLandmark();

					SoundManager.Instance.PlaySound("Landmark_build", SoundInfoData.SoundType.VOICE);
				}
				break;

			case CBlock.eBuildLevel.LEVEL4:
				{
					building_imageName = this.LandmarkInfo.ImageName;
					building = CBuildingBase.Create<CLandmark>(building_imageName);
					if(GOPrefab != null)
					{
						// DestroyImmediate is needed so that the null check on the next line
						// passes. After a plain Destroy, the object lives until the frame ends and
						// GOPrefab would still compare non-null, which would skip the reload.
						GameObject.DestroyImmediate(GOPrefab);
					}

					if(GOPrefab == null)
					{
						string landmarkBundleName = string.Format("{0}_{1}", building_imageName, player.TeamColorKey);
						string loadBundlePath = Utility.CombinePath("blocklandmark", landmarkBundleName);
						GOPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
							assetBundleName: loadBundlePath,
							assetName: landmarkBundleName);

						GOPrefab.SetName("Landmark");

                        SpawnLandmark();
					}

					player.AddClearConditionProperty(H_CLEARCONDITIONS.WHAT_HAVE_LANDMARK);

					SoundManager.Instance.PlaySound("Landmark_complete", SoundInfoData.SoundType.VOICE);

					string finishingFXBundlePath = Utility.CombinePath("effect", "fx_landmark_finish");
					GameObject finishingFX = AssetBundleManagerExtensions.LoadAndInstantiate(
						assetBundleName: finishingFXBundlePath,
						assetName: "fx_landmark_finish", 
						parent: OwnerBlock.transform);

					if(finishingFX != null)
					{
						// The finishing effect removes itself after 3 seconds.
						GameObject.Destroy(finishingFX, 3.0f);
					}

				}
				break;
			}

			// Levels 3 and 4 initialise the building with the landmark loaded above. Levels 1 and
			// 2 load the building prefab here, named basement_fileName plus the team colour key,
			// from the blockbuilding folder.
			if(level >= CBlock.eBuildLevel.LEVEL3)
			{
				building.Init(GOPrefab, OwnerBlock.GetConstructSlot(1));
			}
			else if(!string.IsNullOrEmpty(basement_fileName))
			{
				string fileName = string.Format("{0}{1}", basement_fileName, building_imageName);
				string loadBundlePath = Utility.CombinePath("blockbuilding", fileName);
				GOPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
					assetBundleName: loadBundlePath,
					assetName: fileName);

				if (GOPrefab != null)
				{
					building.Init(GOPrefab, OwnerBlock.GetConstructSlot(1));

                    SpawnBuilding spawn = GOPrefab.GetComponent<SpawnBuilding>();
					if(spawn != null)
					{
						spawn.SpawnAnimation(OwnerBlock);
					}
				}
			}

			// When AppMGR.Instance.IsInProgress is false, the "CFXM3 Rays" child effect is hidden.
			if(!AppMGR.Instance.IsInProgress)
			{
				var rayFx = ComUtils.GetGameObjectInChildren(GOPrefab, "CFXM3 Rays");
				if(rayFx != null)
					rayFx.gameObject.SetActive(false);
			}

			return building;
		}

        /// <summary>
        /// Spawns from the right for corner index 0 or 2, and from the left otherwise. The platform
        /// colour comes from the owner's index: network players use Order - 1, and other players
        /// use their GameController index. Index 1 shows green and any other index shows red.
        /// Example: a network player with Order 2 gets index 1 and a green platform.
        /// </summary>
        private void SpawnLandmark()
        {
            if(this.GOPrefab == null)
            {
                return;
            }

            var spawn = GOPrefab.GetComponent<SpawnLandMark>();
            if (spawn != null)
            {
                if (OwnerBlock.m_CornerIndex == 0 || OwnerBlock.m_CornerIndex == 2)
                {
                    spawn.RightSpawn();
                }
                else
                {
                    spawn.LeftSpawn();
                }

                CPlayer player = OwnerBlock.Owner;
                int playerIndex = 0;
                if (player is CNetPlayer)
                    playerIndex = ((CNetPlayer)player).Order - 1;
                else
                    playerIndex = GameController.Instance.GetPlayerIndex(player);

                if(playerIndex == 1)
                {
                    spawn.ShowGreenPlatform();
                }
                else
                {
                    spawn.ShowRedPlatform();
                }
            }
        }

        /// <summary>
        /// Searches every renderer, inactive ones included, for the first material named
        /// LandmarkInfo.MaterialName or that name plus " (Instance)", the suffix Unity gives
        /// per-renderer copies. It tints that material with the owner's landmark colour, through
        /// the "Color" property if the shader has one and through Material.color otherwise.
        /// </summary>
        private void SetLandmarkMaterialColor()
        {
            if(this.GOPrefab == null)
            {
                return;
            }

            Renderer[] colors = GOPrefab.GetComponentsInChildren<Renderer>(true);

            Material landmarkMaterial = null;
            for (int i = 0; i < colors.Length; i++)
            {
                var renderer = colors[i];
                for (int j = 0; j < renderer.materials.Length; j++)
                {
                    var mtrl = renderer.materials[j];

                    if (mtrl == null)
                        continue;

                    if (mtrl.name.Equals(this.LandmarkInfo.MaterialName))
                    {
                        landmarkMaterial = mtrl;
                        break;
                    }
                    else
                    {
                        var shareMtrlName = string.Format("{0} (Instance)", this.LandmarkInfo.MaterialName);
                        if (mtrl.name.Equals(shareMtrlName))
                        {
                            landmarkMaterial = mtrl;
                            break;
                        }
                    }
                }

                // The search stops at the first match, so only one material is tinted.
                if (landmarkMaterial != null)
                    break;
            }

            if (landmarkMaterial != null)
            {
                Color landmarkPlayerColor = ComUtils.GetLandMarkColorByPlayer(OwnerBlock.Owner);

                if (landmarkMaterial.HasProperty("Color"))
                {
                    landmarkMaterial.SetColor("Color", landmarkPlayerColor);
                }
                else
                {
                    landmarkMaterial.color = landmarkPlayerColor;
                }
            }
        }

		/// <summary>
		/// The parent defaults to construct slot 1. A null player is only logged and the request
		/// continues. CurBuildLevel is written last, so LandLevelControl still sees the old level,
		/// and any LEVEL0 reset that DestroyBuildings makes along the way is overwritten.
		/// </summary>
		public void RequestToConstruct(CBlock.eBuildLevel level, CPlayer player, Transform tr = null)
		{
			if(player == null)
			{
				Debug.LogWarningFormat("CBlockBuild.RequestToConstruct() : Owner Empty ==> Block: {0}, Level: {1}", new object[]{ OwnerBlock, level });
			}

			Transform parent = tr == null ? OwnerBlock.GetConstructSlot(1) : tr;
            LandLevelControl(level, OwnerBlock.CurBuildLevel, player, parent);
            OwnerBlock.CurBuildLevel = level;
		}

        /// <summary>
        /// Golden monkey blocks are skipped. Every existing building's prefab is hidden before the
        /// new one is added, so only the newest building is visible. With a null player, the list
        /// is created or hidden but nothing is built.
        /// </summary>
        private void ConstructBuilding(CBlock.eBuildLevel level, CPlayer p)
        {
            if (OwnerBlock.GetBaseInfo().Type == H_BLOCK.TYPE_GOLDMONKEY)
            {
                return;
            }

            if (Buildings == null)
                Buildings = new List<CBuildingBase>();
            else
            {
                for(int i=0; i<Buildings.Count; i++)
                {
                    CBuildingBase building = Buildings[i];
                    if(building.GOPrefab != null)
                    {
                        building.GOPrefab.SetActive(false);
                    }
                }
            }

            if (p != null)
            {
                Debug.LogWarningFormat("CBlockBuild.ConstructBuilding() ==> Owner: {0}, Block: {1}, Level: {2}",p, OwnerBlock, level);

                CBuildingBase newBuilding = GetBuilding(p, level);
                if (newBuilding != null)
                    Buildings.Add(newBuilding);
                m_bBuild = true;

                m_bNeedToRearrangeBuildingPrefabs = true;

                if (level == CBlock.eBuildLevel.LEVEL2)
                {
                    SoundManager.Instance.PlaySound("IN_BUILDING", SoundInfoData.SoundType.FX);
                }
                else
                {
                    SoundManager.Instance.PlaySound("IN_SIGN_APPEAR", SoundInfoData.SoundType.FX);
                }
            }
        }

        /// <summary>
        /// Chooses the change from the two levels. Gold key blocks do nothing, and golden monkey
        /// blocks go to RequestToMoveConstruct. An upgrade to LEVEL3 destroys every building and
        /// resets the level, while an upgrade to LEVEL4 destroys them but keeps the level; both
        /// then construct. A downgrade to LEVEL0 only destroys, a downgrade to 1 or 2 destroys and
        /// rebuilds, and a downgrade to LEVEL3 builds over the existing buildings. An equal level
        /// builds again. Example: LEVEL4 to LEVEL2 destroys everything, then constructs one LEVEL2
        /// building.
        /// </summary>
        private void LandLevelControl(CBlock.eBuildLevel currentLevel, CBlock.eBuildLevel prevLevel, CPlayer player, Transform tr = null)
        {
            Debug.LogWarningFormat("CBlockBuild.LandLevelControl() : Land ==> Block: {0}, Owner: {1}, Type: {2}, ChangeLevel: {3}, CurrentLevel: {4}", new object[] { OwnerBlock, player, OwnerBlock.GetBaseInfo().Type, currentLevel, prevLevel });
            if (OwnerBlock.GetBaseInfo().Type == H_BLOCK.TYPE_GOLDKEY)
            {
            }
            else if (OwnerBlock.GetBaseInfo().Type == H_BLOCK.TYPE_GOLDMONKEY)
            {
                RequestToMoveConstruct(currentLevel, player, tr);
            }
            else if (currentLevel > prevLevel)
            {
                if (currentLevel == CBlock.eBuildLevel.LEVEL3)
                {
                    DestroyBuildings();
                }
                else if (currentLevel == CBlock.eBuildLevel.LEVEL4)
                {
                    DestroyBuildings(false);
                }
                ConstructBuilding(currentLevel, player);
            }
            else if (currentLevel < prevLevel)
            {
                if (currentLevel == CBlock.eBuildLevel.LEVEL0)
                {
                    DestroyBuildings();
                }
                else if (currentLevel == CBlock.eBuildLevel.LEVEL1 || currentLevel == CBlock.eBuildLevel.LEVEL2)
                {
                    DestroyBuildings();
                    ConstructBuilding(currentLevel, player);
                }
                else if (currentLevel == CBlock.eBuildLevel.LEVEL3)
                {
                    ConstructBuilding(currentLevel, player);
                }
            }
            else
            {
                ConstructBuilding(currentLevel, player);
            }
        }

		/// <summary>
		/// LEVEL4 always allows one building. A block already at LEVEL3 or above also allows one.
		/// Otherwise the free slots are 3 minus Buildings.Count, and none left or a level out of
		/// range gives false.
		/// </summary>
		public bool IsBuildingConstructable(CBlock.eBuildLevel level, out int countOfAvailableBuilding)
		{
			countOfAvailableBuilding = 0;

			if(level == CBlock.eBuildLevel.LEVEL4)
			{
				countOfAvailableBuilding = 1;
				return true;
			}

			int curBuildingCountOfThisLevel = GetCountOfBuildings(level);

			if (OwnerBlock.CurBuildLevel >= CBlock.eBuildLevel.LEVEL3)
			{
				countOfAvailableBuilding = 1;
			}
			else
			{
				int count = Buildings == null ? 0 : Buildings.Count;
				int remainCount = MAX_CONSTRUCT_SLOT_IN_A_ROW - count;
				if (remainCount <= 0)
				{
					return false;
				}

				if (level < CBlock.eBuildLevel.LEVEL0 || level >= CBlock.eBuildLevel.LEVEL4)
				{
					return false;
				}
				
				// Subtracting from 1 caps each level at one building. Example: one CBuilding is
				// present and LEVEL2 is asked for, so the free slots are 2 and min(2, 1 - 1) = 0,
				// giving false. LEVEL1 always counts as zero existing buildings, so it allows one
				// while a slot is free.
				countOfAvailableBuilding = Mathf.Min(remainCount, 1 - curBuildingCountOfThisLevel);
			}

			return (countOfAvailableBuilding > 0);
		}
		
		public int GetCountOfBuildings(CBlock.eBuildLevel level)
		{
			List<CBuildingBase> list = GetBuildingsByLevel(level);
			return (list == null) ? 0 : list.Count;
		}

		/// <summary>
		/// Classifies by runtime type, not by a stored level: LEVEL2 maps to CBuilding, LEVEL3 to
		/// CLandmarkReady and LEVEL4 to CLandmark. LEVEL1, LEVEL0 and a null Buildings list return
		/// a new empty list, never null.
		/// </summary>
		public List<CBuildingBase> GetBuildingsByLevel(CBlock.eBuildLevel level)
		{
			List<CBuildingBase> list = new List<CBuildingBase>();

			if(Buildings != null)
			{
				switch(level)
				{
					case CBlock.eBuildLevel.LEVEL1:
						break;
					case CBlock.eBuildLevel.LEVEL2:
						list = Buildings.FindAll(_item => _item is CBuilding);
                        break;
					case CBlock.eBuildLevel.LEVEL3:
						list = Buildings.FindAll(_item => _item is CLandmarkReady);
						break;
					case CBlock.eBuildLevel.LEVEL4:
						list = Buildings.FindAll(_item => _item is CLandmark);
						break;
				}
			}

			return list;
		}

		/// <summary>
		/// Releases and removes every building. With the default isLevelReset, it also drops the
		/// block to LEVEL0.
		/// </summary>
		public void DestroyBuildings(bool isLevelReset = true)
		{
			if(Buildings == null)
				return;

			for (int i = 0; i < Buildings.Count; i++)
			{
				Buildings[i].Release();
			}
			Buildings.Clear();

			if(isLevelReset)
				OwnerBlock.CurBuildLevel = CBlock.eBuildLevel.LEVEL0;
		}

		/// <summary>
		/// Removes up to count buildings picked at random and stops early once the list is empty. A
		/// count of 0 or less removes none. Example: count 5 with two buildings removes both. The
		/// block level is left unchanged.
		/// </summary>
		public void DestroyBuildings(int count)
		{
			if(Buildings == null)
				return;

			for (int i = 0; i < count && Buildings.Count > 0; i++)
			{
				CBuildingBase building = Buildings[UnityEngine.Random.Range(0, Buildings.Count)];
				building.Release();
				Buildings.Remove(building);
			}

			m_bNeedToRearrangeBuildingPrefabs = true;
		}

        /// <summary>
        /// Buildings and each entry's GOPrefab must be non-null. Plain CBuilding objects are hidden
        /// and every other kind is shown.
        /// </summary>
        public void LandmarkConstToInactBuildings()
        {
            for (int i = 0; i < Buildings.Count; i++)
            {
                CBuildingBase building = Buildings[i];
                if (building is CBuilding)
                {
                    building.GOPrefab.SetActive(false);
                }
                else
                {
                    building.GOPrefab.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shows CBuilding objects again and leaves every other kind as it is.
        /// </summary>
        public void LandmarkInactToBuildingsActive()
        {
            for (int i = 0; i < Buildings.Count; i++)
            {
                CBuildingBase building = Buildings[i];
                if (building is CBuilding)
                {
                    building.GOPrefab.SetActive(true);
                }
            }
        }

		/// <summary>
		/// Returns null for null info. Otherwise it returns an unattached instance that still needs
		/// AssignedByBlock.
		/// </summary>
		public static CBlockBuild CreateByBlockInfo(BlockInfo _info)
		{
			if(_info == null)
				return null;

			CBlockBuild instance = new CBlockBuild();
			return instance;
		}

        /// <summary>
        /// Returns at once for a null owner. It dispatches on blockType: golden monkey blocks build
        /// the statue, hero change blocks call GenerateHeroStatue, and other types do nothing.
        /// </summary>
        public void RequestToMoveConstruct(CPlayer owner, int level, int tollUp, int blockType)
        {
            if (owner == null)
                return;

            Debug.LogWarningFormat("<color=red>CBlockBuild.RequestToMoveConstruct() : [Owner] = {0}</color>" + Environment.NewLine
                + "[BlockType] = {1}" + Environment.NewLine
                + "[Level] = {2}" + Environment.NewLine
                + "[TollUp] = {3}" + Environment.NewLine, 
                
                owner, blockType, level, tollUp);

            if (owner == null)
            {
                GameObject.Destroy(GOPrefab);
                GOPrefab = null;
                return;
            }

            switch (blockType)
            {
                case H_BLOCK.TYPE_GOLDMONKEY:
                    GenerateGoldMonkeyStatue(owner, level, tollUp);
                    break;

                case H_BLOCK.TYPE_HERO_CHANGE:
                    GenerateHeroStatue();
                    break;
            }
        }

        /// <summary>
        /// Despawns any event object on the block and sets the level by casting the integer. The
        /// monkey model is loaded only while GOPrefab is null, so repeated calls reuse it and only
        /// re-initialise its EventMonkeyObject with the new owner and tollUp. The model must
        /// contain an EventMonkeyObject.
        /// </summary>
        public void GenerateGoldMonkeyStatue(CPlayer owner, int level, int tollUp)
        {
            if (OwnerBlock.BlockEventObject != null)
            {
                OwnerBlock.BlockEventObject.DespawnEventObject();
            }
            OwnerBlock.CurBuildLevel = (CBlock.eBuildLevel)level;

            if (GOPrefab == null)
            {
                string assetName = "board_obj_monkey_fbx";
                string bundlePath = Utility.CombinePath("blockobject", assetName);
                
                GOPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
                            assetBundleName: bundlePath,
                            assetName: assetName);
            }


            EventMonkeyObject monkey = GOPrefab.GetComponentInChildren<EventMonkeyObject>();
            monkey.Initialize(owner, OwnerBlock, tollUp);
        }

        public void GenerateHeroStatue()
        { 
        }

		/// <summary>
		/// A null owner destroys the prefab and returns. Otherwise the table name plus the team
		/// colour key replaces GOPrefab with a freshly loaded building, sets the level and plays
		/// the spawn animation. Levels above LEVEL1 also show the "fx_tour_up" notice.
		/// </summary>
		public void RequestToMoveConstruct(CBlock.eBuildLevel level, CPlayer owner, Transform tr = null, bool isForce = false)
		{
			if(owner == null)
			{
				if(GOPrefab != null)
				{
					GameObject.Destroy(GOPrefab);
				}
				return;
			}

			string teamColorSuffix = owner.TeamColorKey;

			string basement_fileName = TableMGR.Instance.GetResBuildingName(AppMGR.Instance.SettingInfo.BuildingStyle, OwnerBlock.GetBaseInfo().Type, (int)level);
			if(!string.IsNullOrEmpty(basement_fileName))
			{
				string fileName = basement_fileName + teamColorSuffix;

				if(!string.IsNullOrEmpty(fileName))
				{
					if(GOPrefab != null)
					{
						GameObject.Destroy(GOPrefab);
					}

					CBuildingBase building = CBuildingBase.Create<CBuilding>(fileName);

					string loadBundlePath = Utility.CombinePath("blockbuilding", fileName);
					GOPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
						assetBundleName: loadBundlePath,
						assetName: fileName);

					building.Init(GOPrefab, tr);
					OwnerBlock.CurBuildLevel = level;

					// The prefab is moved under tr after Init and placed at its local origin. A
					// null tr places it at the scene root.
					GOPrefab.transform.parent = tr;
					GOPrefab.transform.localPosition = Vector3.zero;

					SpawnBuilding spawn = GOPrefab.GetComponent<SpawnBuilding>();
					if(spawn != null)
					{
						spawn.SpawnAnimation(OwnerBlock);
					}
				}

				if(level > CBlock.eBuildLevel.LEVEL1)
				{
					OwnerBlock.ShowNoticeFx("fx_tour_up", true, true);
				}
			}

			// LEVEL0 always ends with the prefab destroyed, even right after loading it.
			if(level == CBlock.eBuildLevel.LEVEL0 && GOPrefab != null)
			{
				GameObject.Destroy(GOPrefab);
			}
		}

		/// <summary>
		/// Builds count buildings in one batch without going through LandLevelControl. Golden
		/// monkey blocks return at once. Each pass of the loop may load a landmark, raise the block
		/// level and add the building.
		/// </summary>
		public void RequestToConstruct(CBlock.eBuildLevel level, CPlayer player, ref int count)
		{
			if(player == null)
			{}

			if(OwnerBlock.GetBaseInfo().Type == H_BLOCK.TYPE_GOLDMONKEY)
			{
				return;
			}

			int buildCount = 0;

			buildCount = count;

			if(Buildings == null)
				Buildings = new List<CBuildingBase>();

			count = buildCount;

			GameObject landmarkPrefab = null;
			
			// The post-decrement runs the body exactly count times, and a count of zero or less
			// runs it none.
			while(buildCount-- > 0)
			{
				CBuildingBase building = null;

				int landmarkIndex = 0;
				string basement_fileName = null;
				string building_imageName = string.Empty;

				int styleIndex = AppMGR.Instance.SettingInfo.BuildingStyle;

				basement_fileName = player.TeamColorKey;

				if(styleIndex == 1 && level < CBlock.eBuildLevel.LEVEL3)
				{
					building_imageName = TableMGR.Instance.GetResBuildingName(AppMGR.Instance.SettingInfo.BuildingStyle, OwnerBlock.GetBaseInfo().Type, (int)level);
				}
				else
				{
					switch(level)
					{
						case CBlock.eBuildLevel.LEVEL3:
						{
							if(LandmarkInfo != null)
							{
								landmarkIndex = LandmarkInfo.Index;
								basement_fileName = LandmarkInfo.ImageName;

								building = CBuildingBase.Create<CLandmarkReady>(basement_fileName);

                                string landmarkBundleName = string.Format("{0}_{1}", basement_fileName, player.TeamColorKey);

                                // A landmark loaded by an earlier pass is released first, so only
                                // the last one survives.
                                if(landmarkPrefab != null)
                                {
                                    CLandmarkBuilding readyLandmark = landmarkPrefab.GetComponent<CLandmarkBuilding>();
                                    if (readyLandmark != null)
                                    {
                                        readyLandmark.Release();
                                    }
                                }

                                string loadBundlePath = Utility.CombinePath("blocklandmark", landmarkBundleName);
                                landmarkPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
                                    assetBundleName: loadBundlePath,
                                    assetName: landmarkBundleName);

								landmarkPrefab.SetName("Landmark");

                                CLandmarkBuilding readyLandmark2 = ComUtils.AddComponent<CLandmarkBuilding>(landmarkPrefab);
                                readyLandmark2.Init(landmarkPrefab);

                                LandmarkConstToInactBuildings();

								// The level here is only ever raised, never lowered.
								if(OwnerBlock.CurBuildLevel < CBlock.eBuildLevel.LEVEL3)
								{
									OwnerBlock.CurBuildLevel = CBlock.eBuildLevel.LEVEL3;
								}
							}
						}
						break;

						case CBlock.eBuildLevel.LEVEL4:
						{
							landmarkIndex = LandmarkInfo.Index;
							basement_fileName = LandmarkInfo.ImageName;

							string finishingFXBundlePath = Utility.CombinePath("effect", "fx_landmark_finish");
							GameObject finishingFX = AssetBundleManagerExtensions.LoadAndInstantiate(
								assetBundleName: finishingFXBundlePath,
								assetName: "fx_landmark_finish", 
								parent: OwnerBlock.transform);

							if(finishingFX != null)
							{
								GameObject.Destroy(finishingFX, 3.0f);
							}

							if(OwnerBlock.CurBuildLevel < CBlock.eBuildLevel.LEVEL4)
							{
								OwnerBlock.CurBuildLevel = CBlock.eBuildLevel.LEVEL4;
							}
						}
						break;
					}
				}

				// Only the LEVEL3 branch with LandmarkInfo set creates a building. Every other
				// path reaches this continue, before any load, sound or list addition.
				if(building == null)
					continue;

				if(level >= CBlock.eBuildLevel.LEVEL3)
				{
					building.Init(landmarkPrefab, null);
				}
				else
				{
					string fileName = building_imageName + basement_fileName;

					string loadBundlePath = Utility.CombinePath("blockbuilding", fileName);
					landmarkPrefab = AssetBundleManagerExtensions.LoadAndInstantiate(
						assetBundleName: loadBundlePath,
						assetName: fileName);

					building.Init(landmarkPrefab, null);

					SpawnBuilding spawn = landmarkPrefab.GetComponent<SpawnBuilding>();
					if(spawn != null)
					{
						spawn.SpawnAnimation(OwnerBlock);
					}
				}

				m_bBuild = true;

				if(!AppMGR.Instance.IsInProgress)
				{
					var rayFx = ComUtils.GetGameObjectInChildren(landmarkPrefab, "CFXM3 Rays");
					if(rayFx != null)
						rayFx.gameObject.SetActive(false);
				}

				SoundManager.Instance.PlaySound("Building_Pay", SoundInfoData.SoundType.FX);

				Buildings.Add(building);
			}

			// A rearrangement is requested even when no building was added.
			m_bNeedToRearrangeBuildingPrefabs = true;
		}

		/// <summary>
		/// Advances only non-null buildings still under construction. When rearrangement is flagged
		/// and an owner exists, every building is snapped into its slot, and m_bBuild tells the
		/// first snap after a build that it is new.
		/// </summary>
		public void Update(float deltaTime)
		{
			if(Buildings == null)
				return;

			for (int i = 0; i < Buildings.Count; i++)
			{
				CBuildingBase building = Buildings[i];

				if(building == null || !building.IsOnConstructing())
					continue;

				building.Update(Time.deltaTime);
			}

			if(m_bNeedToRearrangeBuildingPrefabs)
			{
				if(OwnerBlock != null)
				{
					for (int i = 0; i < Buildings.Count; i++)
					{
						CBuildingBase building = Buildings[i];

						Transform constructTransform = null;
						// Both branches choose construct slot 1, so every kind of building shares
						// one slot.
						if(building is CLandmark || building is CLandmarkReady || building is CLogistics)
						{
							constructTransform = OwnerBlock.GetConstructSlot(1);
						}
						else
						{
							constructTransform = OwnerBlock.GetConstructSlot(1);
						}

						building.SnapIntoCity(constructTransform, m_bBuild);
					}

					if(m_bBuild)
						m_bBuild = false;
				}

				// The flag is cleared even when OwnerBlock is null, which drops that
				// rearrangement.
				m_bNeedToRearrangeBuildingPrefabs = false;
			}
		}
	}

}
