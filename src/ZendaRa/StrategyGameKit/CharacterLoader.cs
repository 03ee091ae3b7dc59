/*
 * Spawns the player, allies and enemies for a fight and keeps the team lists. Init, and later
 * Reset, read the spawn Y ranges and fill the opponent lists for the game mode. Mission stages get
 * a pre-placed list whose prefabs are pooled, and Endless picks a random endless stage through
 * InstallEnemy. The CallOpponent coroutine then works one of two ways. In Mission it turns the
 * pre-placed list into moving entries that OpponentMove slides toward the main player and spawns
 * once they come near. In Endless it spawns the stage's loop list twice, picks the next stage and
 * restarts itself. Every spawn goes through GenerateOneUnit, which places, names, layers,
 * registers, initializes and numbers the character. Init must run before Reset or CallOpponent,
 * because Init creates the lists they use.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色加载器
    /// </summary>
    public class CharacterLoader : MonoBehaviour
    {
        /// <summary>
        /// 地面角色表现y值范围
        /// </summary>
        public Vector2 groundYRange;

        /// <summary>
        /// 空中角色表现y值范围
        /// </summary>
        public Vector2 skyYRange;

        /// <summary>
        /// 天花板表现y值范围
        /// </summary>
        public Vector2 ceilingYRange;

        /// <summary>
        /// 地面最外层角色层级
        /// </summary>
        [Header("地面最外层角色层级")]
        public int GroundSortingOrderMax = 4000;

        /// <summary>
        /// 地面最内层角色层级
        /// </summary>
        [Header("地面最内层角色层级")]
        public int GroundSortingOrderMin = 1000;

        /// <summary>
        /// 天空最外层角色层级
        /// </summary>
        [Header("天空最外层角色层级")]
        public int SkySortingOrderMax = 3500;

        /// <summary>
        /// 天空最内层角色层级
        /// </summary>
        [Header("天空最内层角色层级")]
        public int SkySortingOrderMin = 1500;

        /// <summary>
        /// 角色加载器实例
        /// </summary>
        public static CharacterLoader Instance;

        /// <summary>
        /// 生成角色总数
        /// </summary>
        private int totalCount;

        /// <summary>
        /// 生成怪物时间最小值
        /// </summary>
        private float bornGap_Min;

        /// <summary>
        /// 生成怪物时间最大值
        /// </summary>
        private float bornGap_Max;

        /// <summary>
        /// 存储演员Id的容器
        /// </summary>
        private HashSet<string> actors;

        #region  新加字段
        /// <summary>
        /// 选中当前关卡之后怪物生成的容器
        /// </summary>
        public List<CharacterPosition> characterPositionList = new List<CharacterPosition>(20);

        /// <summary>
        /// 无尽关卡最大关卡数
        /// </summary>
        private int Endlless_MaxLevel;

        /// <summary>
        /// 当前无尽关卡重复次数
        /// </summary>
        private int EndlessRepeatTimes;
        #endregion

        #region 容器
        /// <summary>
        /// 敌方前段队伍容器
        /// </summary>
        public List<CharacterUnit> OpponentContainer_Pre
        {
            // Replaced whole by Init, and by Reset for uncleared mission stages. CallOpponent and
            // CreateAllCharacterPool read it by index, so it must hold a list before either runs.
            get;
            protected set;
        }

        /// <summary>
        /// 敌方循环队伍容器
        /// </summary>
        public List<CharacterUnit> OpponentContainer_Loop
        {
            // Reassigned each time InstallEnemy picks a new endless stage, so a cached reference
            // goes stale after the next stage change.
            get;
            protected set;
        }

        /// <summary>
        /// 队友队伍容器
        /// </summary>
        public List<string> TeammateContainer
        {
            // Created by Init and only cleared by Reset. CallTeammate reads it in order and reads
            // Count again on every pass.
            get;
            protected set;
        }

        /// <summary>
        /// 敌方队伍
        /// </summary>
        public List<Character> OpponentTeamList
        {
            // Filled by GenerateOneUnit for TeamType.Opponent, and emptied by Reset.
            get;
            protected set;
        }

        /// <summary>
        /// 玩家队伍
        /// </summary>
        public List<Character> PlayerTeamList
        {
            // Filled by GenerateOneUnit for TeamType.Player, the main player included, and emptied
            // by Reset.
            get;
            protected set;
        }
        #endregion

        /// <summary>
        /// 怪物数据引用容器
        /// </summary>
        private Dictionary<string, MonsterData> monsterDataDictionary;

        /// <summary>
        /// Npc数据引用容器
        /// </summary>
        private Dictionary<string, NPCData> npcDataDictionary;

        /// <summary>
        /// Maps a stage id to a saved opponent list. When Reset finds an entry for the stage, that
        /// entry replaces the list built from data.
        /// </summary>
        private StageSaveHeap stageSaveHeap;

        /// <summary>
        /// 无尽模式关卡索引
        /// </summary>
        public int Endless_Round
        {
            // Starts at -1, and each InstallEnemy call raises it by one up to Endlless_MaxLevel.
            // It is added to each loop unit's numeric NPC id, so later rounds spawn higher ids.
            // For example, id 2001 in round 2 reads NPC 2003.
            get;
            set;
        }
        private void Awake()
        {
            // Set before any Start runs, so other scripts can reach the loader through the static
            // field. A second loader would overwrite it.
            Instance = this;
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        private void OnDestroy()
        {
            StopCoroutine(CallOpponent());
            // Clearing the static reference keeps other scripts from reaching a destroyed loader
            // through Instance.
            Instance = null;
        }

        /// <summary>
        /// 初始化角色Loader
        /// </summary>
        /// <param name="stageId">当前关卡id</param>
        public void Init(string stageId)
        {
            // Kept for the fight. The opponent lists below are built from this id.
            this.stageId = stageId;

            //==============================================各种容器赋值==============================================
            PlayerTeamList = new List<Character>();
            // Init creates the lists and Reset only clears them, so Init must run once first.
            OpponentTeamList = new List<Character>();
            TeammateContainer = new List<string>();

            // Restarts instance numbering at 1 for each Init. Reset leaves it alone, so the
            // numbering goes on across resets.
            totalCount = 0;

            //==============================================数据相关==============================================
            Dictionary<string, GlobalData> tempDictionary = GameData.Instance.globalDataDictionary;
            // Two global entries become the x and y of a range. GetRandomValue draws a spawn Y
            // from it whenever a spawn has no explicit born position. A missing key throws
            // KeyNotFoundException.
            groundYRange = new Vector2(tempDictionary["100"].value, tempDictionary["101"].value);
            skyYRange = new Vector2(tempDictionary["102"].value, tempDictionary["103"].value);
            ceilingYRange = new Vector2(tempDictionary["104"].value, tempDictionary["105"].value);

            // These are references to the shared game data dictionaries, not copies, so later
            // changes to the data are seen here.
            monsterDataDictionary = GameData.Instance.monsterDataDictionary;
            npcDataDictionary = GameData.Instance.nPCDataDictionary;

            // Must sit on the same GameObject. Reset reads heapDictionary from it without a null
            // check.
            stageSaveHeap = GetComponent<StageSaveHeap>();

            //==============================================关卡内容赋值==============================================
            //普通关卡预处理敌方队伍信息
            if (GunBloodGameData.Instance.currentGameMode == GameMode.Mission)
            {
                // Only uncleared stages get enemies. A cleared stage gets empty lists, so
                // CallOpponent spawns nothing in Mission mode.
                if (GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].Clear == false)
                {
                    // Pre holds units with fixed born configs, which CallOpponent spawns by
                    // distance. Loop is filled as well, but only the Endless branch of
                    // CallOpponent spawns from it.
                    OpponentContainer_Pre = GameDataUtil.GetOpponentUnitList_Pre(stageId);
                    OpponentContainer_Loop = GameDataUtil.GetOpponentUnitList_Loop(stageId);

                    // Must follow the Pre assignment, because the pool list is built from
                    // OpponentContainer_Pre.
                    CreateAllCharacterPool();
                }
                else
                {
                    OpponentContainer_Pre = new List<CharacterUnit>();
                    OpponentContainer_Loop = new List<CharacterUnit>();
                }
            }

            //无尽模式预处理敌方队伍信息
            if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Starts at -1 so that the InstallEnemy call below raises it to round 0.
                Endless_Round = -1;
                // The highest round index is the global value minus one, truncated to int. A value
                // of 5 allows rounds 0 to 4.
                Endlless_MaxLevel = (int)GameData.Instance.globalDataDictionary["111"].value - 1;
                //默认随机一个关卡
                InstallEnemy();
            }
        }

        /// <summary>
        /// 还原角色Loader
        /// </summary>
        /// <param name="stageId">当前关卡id</param>
        public void Reset(string stageId)
        {
            // Reset reuses the lists made by Init instead of creating new ones.
            this.stageId = stageId;

            //==============================================各种容器清空==============================================
            PlayerTeamList.Clear();
            OpponentTeamList.Clear();
            TeammateContainer.Clear();


            //==============================================关卡内容赋值==============================================
            //普通关卡预处理敌方队伍信息
            if (GunBloodGameData.Instance.currentGameMode == GameMode.Mission)
            {
                if (GameData.Instance.stageDataDictionary[GunBloodGameData.Instance.currentStageId].Clear == false)
                {
                    // A saved list for this stage takes the place of a fresh read from stage data.
                    if (stageSaveHeap.heapDictionary.ContainsKey(stageId) == false)
                    {
                        OpponentContainer_Pre = GameDataUtil.GetOpponentUnitList_Pre(stageId);
                    }
                    else
                    {
                        // The saved list object itself is used, not a copy. CallOpponent's born Y
                        // changes, and any later Clear, act on the list held by stageSaveHeap.
                        OpponentContainer_Pre = stageSaveHeap.heapDictionary[stageId];
                    }

                    // Pools are made again for the list now in place, whether saved or rebuilt.
                    CreateAllCharacterPool();
                }
                else
                {
                    // Cleared in place, so this also empties the list object stageSaveHeap holds
                    // when it came from there.
                    OpponentContainer_Pre.Clear();
                }
            }


            //无尽模式预处理敌方队伍信息
            if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // Endless setup is the same as in Init: round reset, cap reread and a new random
                // stage.
                Endless_Round = -1;
                Endlless_MaxLevel = (int)GameData.Instance.globalDataDictionary["111"].value - 1;
                //默认随机一个关卡
                InstallEnemy();
            }
        }
        /// <summary>
        /// 生成一个玩家
        /// </summary>
        /// <param name="position">出生位置</param>
        /// <returns></returns>
        public Character GeneratePlayer(UnityEngine.Vector3 position)
        {
            // A fresh CharacterData that holds only the Id and the prefab name.
            CharacterData characterData = new CharacterData();
            // The Id "Player" makes GenerateOneUnit instantiate the prefab straight from Resources
            // instead of taking it from the pool.
            characterData.Id = "Player";
            characterData.resourceFileName = "Player";

            // The BornConfig pins the spawn to the given position instead of a random Y.
            return GenerateOneUnit(characterData, TeamType.Player, new BornConfig(position));
        }

        /// <summary>
        /// 为怪物换装
        /// </summary>
        /// <param name="obj">怪物游戏对象</param>
        /// <param name="characterData">角色配置数据类</param>
        private void ChangeSkin(GameObject obj, CharacterData characterData)
        {
            // A null data entry logs an error and leaves the skeletons unchanged.
            if (characterData == null)
            {
                Debugx.LogError("characterData = null, 换装失败");
                return;
            }

            // The default overload returns only active SkeletonAnimation components on the object
            // and its children.
            Spine.Unity.SkeletonAnimation[] tempSkeletonAnimations = obj.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>();

            // This id resets only the first skeleton to the "default" skin. It throws
            // IndexOutOfRangeException if the object has no SkeletonAnimation.
            if (characterData.Id.Equals("999"))
            {
                // After a skin change the slots go back to setup pose so the new skin's
                // attachments show. Apply then poses the skeleton again from the current animation
                // state.
                tempSkeletonAnimations[0].Skeleton.SetSkin("default");
                tempSkeletonAnimations[0].Skeleton.SetSlotsToSetupPose();
                tempSkeletonAnimations[0].AnimationState.Apply(tempSkeletonAnimations[0].Skeleton);
                return;
            }

            //没有经过合成的怪物-怪物
            if (characterData.level > 0)
            {
                for (int i = 0; i < tempSkeletonAnimations.Length; i++)
                {
                    // The Id "Base" returns on the first pass, so a Base unit with level above
                    // zero keeps its skin and gets no pose reset at all.
                    if (characterData.Id.Equals("Base"))
                    {
                        return;
                    }
                    else
                    {
                        // Every other unit with level above zero gets skin "1" on every skeleton.
                        tempSkeletonAnimations[i].Skeleton.SetSkin("1");
                        tempSkeletonAnimations[i].Skeleton.SetSlotsToSetupPose();
                        tempSkeletonAnimations[i].AnimationState.Apply(tempSkeletonAnimations[i].Skeleton);
                    }
                }
            }
            //通过合成的怪物 - 队友
            else
            {
                for (int i = 0; i < tempSkeletonAnimations.Length; i++)
                {
                    // Here Base units keep their skin but still get a setup-pose reset and an
                    // Apply. Other units switch to skin "1" first.
                    if (characterData.Id.Equals("Base") == false)
                    {
                        tempSkeletonAnimations[i].Skeleton.SetSkin("1");
                    }

                    tempSkeletonAnimations[i].Skeleton.SetSlotsToSetupPose();
                    tempSkeletonAnimations[i].AnimationState.Apply(tempSkeletonAnimations[i].Skeleton);
                }
            }
        }

        /// <summary>
        /// 为Npc换装
        /// </summary>
        /// <param name="prefab">Npc游戏对象</param>
        /// <param name="npcData">Npc配置数据类</param>
        private void ChangeSkin(GameObject prefab, NPCData npcData)
        {
            if (npcData == null)
            {
                Debugx.LogError("npcData = null, 换装失败");
                return;
            }

            // Tests the first three characters of the id. An id shorter than three characters
            // throws ArgumentOutOfRangeException.
            if (npcData.Id.Substring(0, 3).Equals("999"))
            {
                // Sets only initialSkinName on the first skeleton found, so the skin takes effect
                // when that SkeletonAnimation next initializes, not on the live skeleton.
                prefab.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().initialSkinName = "default";
                return;
            }

            Spine.Unity.SkeletonAnimation[] skeletonAnimations = prefab.GetComponentsInChildren<Spine.Unity.SkeletonAnimation>();

            for (int i = 0; i < skeletonAnimations.Length; i++)
            {
                // Every skeleton takes the skin name stored in the NPC data.
                skeletonAnimations[i].Skeleton.SetSkin(npcData.skinName);
                skeletonAnimations[i].Skeleton.SetSlotsToSetupPose();
                skeletonAnimations[i].AnimationState.Apply(skeletonAnimations[i].Skeleton);
            }
        }

        private void ChangeSkinForPlayer(GameObject player)
        {
            // The skin comes from the first equip id of profile "0".
            string selectedSkinId = GameData.Instance.profileDictionary["0"].EquipId[0];
            // Looks up the child named "Skeleton". A missing child or component throws on the next
            // line.
            Spine.Unity.SkeletonAnimation playerSkeletonAnimation = player.transform.FindDeepChild("Skeleton").GetComponent<Spine.Unity.SkeletonAnimation>();
            // The Spine skin name is the first iconName of the equip entry.
            playerSkeletonAnimation.Skeleton.SetSkin(GameData.Instance.equipDataDictionary[selectedSkinId].iconName[0]);
            playerSkeletonAnimation.Skeleton.SetSlotsToSetupPose();
            playerSkeletonAnimation.AnimationState.Apply(playerSkeletonAnimation.Skeleton);
        }

        /// <summary>
        /// 生成单体角色
        /// </summary>
        /// <param name="characterData">角色配置数据类</param>
        /// <param name="teamType">队伍类型</param>
        /// <param name="bornConfig">出生点配置</param>
        /// <returns></returns>
        public Character GenerateOneUnit(CharacterData characterData, TeamType teamType, BornConfig bornConfig = null)
        {
            //生成角色
            GameObject _CharacterRO;
            // The player is loaded and instantiated fresh. Every other unit comes from the
            // ResourceManager pool, keyed by the same path that CreateAllCharacterPool pre-warms
            // for mission stages.
            if (characterData.Id.Equals("Player"))
            {
                _CharacterRO = GameObject.Instantiate(Resources.Load("Prefab/Character/" + characterData.resourceFileName)) as GameObject;
            }
            else
            {
                _CharacterRO = ResourceManager.Instance.GetObjectFromPool("Prefab/Character/" + characterData.resourceFileName, true, 4, typeof(Character));
            }
            // Activated for both paths before GetComponent, Init and OnBorn run on it.
            _CharacterRO.SetActive(true);
            // The prefab must carry a Character component, or the calls below throw
            // NullReferenceException.
            Character _Character = _CharacterRO.GetComponent<Character>();
            // Player-side units use TeammateBornPositionX, the Player layer and facing 1. Any
            // other team type takes the enemy settings: EnemyBornPositionX, the Enemy layer and
            // facing -1.
            if (teamType == TeamType.Player)
            {
                // A bornConfig always wins. Without one, X comes from PointConfig and Y is random
                // in the range for the character type. A type that matches no case keeps its
                // current position and name.
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                        {
                            if (bornConfig != null)
                            {
                                _CharacterRO.transform.position = bornConfig.BornPosition;
                            }
                            else
                            {
                                _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.TeammateBornPositionX, ExtensionMethods.GetRandomValue(groundYRange), 0);
                            }

                            // The name suffix uses totalCount + 1, which is the InstanceId
                            // assigned below. The third spawn is named "... - No.3" and gets
                            // InstanceId 3.
                            _CharacterRO.name = "Player" + characterData.name + " - No." + (totalCount + 1).ToString();
                        }
                        break;
                    case CharacterType.Sky:
                        if (bornConfig != null)
                        {
                            _CharacterRO.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.TeammateBornPositionX, ExtensionMethods.GetRandomValue(skyYRange), 0);
                        }
                        // Sky allies differ from ground allies only in the Y range they draw from.
                        _CharacterRO.name = "Player" + characterData.name + " - No." + (totalCount + 1).ToString();
                        break;
                    case CharacterType.Ceiling:
                        if (bornConfig != null)
                        {
                            _CharacterRO.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.TeammateBornPositionX, ExtensionMethods.GetRandomValue(ceilingYRange), 0);
                        }
                        // Ceiling allies draw their Y from ceilingYRange.
                        _CharacterRO.name = "Player" + characterData.name + " - No." + (totalCount + 1).ToString();
                        break;
                    default:
                        break;
                }
                // The layer is set after placement, and the same way for every ally type.
                _CharacterRO.layer = ZendaRa.StrategyGameKit.Layer.Player;
                _Character.FacingDirection = 1;
            }
            else
            {
                switch (characterData.selfType)
                {
                    case CharacterType.Ground:
                        if (bornConfig != null)
                        {
                            _CharacterRO.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            // With no bornConfig, enemies start at the enemy born X.
                            _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.EnemyBornPositionX, ExtensionMethods.GetRandomValue(groundYRange), 0);
                        }
                        _CharacterRO.name = "Enemy" + characterData.name + " - No." + (totalCount + 1).ToString();
                        break;
                    case CharacterType.Sky:
                        if (bornConfig != null)
                        {
                            _CharacterRO.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.EnemyBornPositionX, ExtensionMethods.GetRandomValue(skyYRange), 0);
                        }
                        _CharacterRO.name = "Enemy" + characterData.name + " - No." + (totalCount + 1).ToString();
                        break;
                    case CharacterType.Ceiling:
                        if (bornConfig != null)
                        {
                            _CharacterRO.transform.position = bornConfig.BornPosition;
                        }
                        else
                        {
                            _CharacterRO.transform.position = new Vector3(FightSceneManager.Instance.PointConfig.EnemyBornPositionX, ExtensionMethods.GetRandomValue(ceilingYRange), 0);
                        }
                        _CharacterRO.name = "Enemy" + characterData.name + " - No." + (totalCount + 1).ToString();
                        break;
                    default:
                        break;
                }
                // Every non-Player team type ends up on the Enemy layer.
                _CharacterRO.layer = ZendaRa.StrategyGameKit.Layer.Enemy;
                _Character.FacingDirection = -1;
            }

            // Read after the switch, so it records the final placement, random Y included.
            _Character.BornPosition = _CharacterRO.transform.position;


            // Registered in its team list before Init. A team type that is neither Player nor
            // Opponent goes into no list.
            if (teamType == TeamType.Player)
            {
                PlayerTeamList.Add(_Character);
            }
            if (teamType == TeamType.Opponent)
            {
                OpponentTeamList.Add(_Character);
            }

            // Player and Monster have their own Init. Any Character that is not a Player is cast
            // to Monster, so another subclass would throw InvalidCastException.
            if (_Character is Player)
            {
                ((Player)_Character).Init(teamType, characterData);
            }
            else
            {
                ((Monster)_Character).Init(teamType, characterData);
            }

            // Pre-increment, so ids start at 1 and match the name suffix.
            _Character.InstanceId = ++totalCount;

            // OnBorn runs last, once position, layer, team list, Init and id are all in place.
            _Character.OnBorn();
          
            return _Character;
        }

        /// <summary>
        /// 生成角色
        /// </summary>
        /// <param name="characterData">角色配置数据类</param>
        /// <param name="teamType">角色队伍类型</param>
        /// <param name="npcData">Npc配置数据类</param>
        public IEnumerator GenerateUnits(CharacterData characterData, TeamType teamType, NPCData npcData = null)
        {
            //生成角色
            for (int i = 0; i < characterData.monsterData.count; i++)
            {
                // Each unit spawns at the default random position for its type, because no
                // BornConfig is passed.
                GenerateOneUnit(characterData, teamType);

                // Waits bornGap after every unit, the last one included. A count of 3 gives three
                // spawns and three waits.
                yield return Yielders.GetWaitForSeconds(characterData.bornGap);
            }
        }

        /// <summary>
        /// 按顺序召唤队友
        /// </summary>
        private IEnumerator CallTeammate()
        {
            // Count is read on every pass, so ids added while the coroutine runs are spawned too.
            for (int i = 0; i < TeammateContainer.Count; i++)
            {
                // Teammate ids are monster ids that are converted directly to CharacterData.
                GenerateOneUnit(GameDataUtil.MonsterData2CharacterData(GameData.Instance.monsterDataDictionary[TeammateContainer[i]]), TeamType.Player);

                // Float Random.Range, with both ends included.
                yield return Yielders.GetWaitForSeconds(Random.Range(bornGap_Min, bornGap_Max));
            }
        }


        /// <summary>
        /// 所有对手登场携程
        /// </summary>
        /// <returns></returns>
        public IEnumerator CallOpponent()
        {
            // mainPlayer is read only after this delay. The struggle checks and OpponentMove
            // depend on it.
            yield return Yielders.GetWaitForSeconds(0.2f);
            mainPlayer = GunBloodGameData.Instance.MainPlayer;

            if (GunBloodGameData.Instance.currentGameMode == GameMode.Mission)
            {
                //如果存储单位的容器不为空，先清空此容器
                characterPositionList.Clear();

                // Each pre-placed unit goes from NPC id to NPC data, then to its characterId,
                // MonsterData and CharacterData. npcData is attached so OpponentMove can later
                // find the entrance sound.
                for (int i = 0; i < OpponentContainer_Pre.Count; i++)
                {
                    CharacterPosition cp = new CharacterPosition();
                    cd = GameDataUtil.MonsterData2CharacterData(monsterDataDictionary[npcDataDictionary[OpponentContainer_Pre[i].Id].characterId]);
                    cd.npcData = npcDataDictionary[OpponentContainer_Pre[i].Id];
                    cp.characterData = cd;
                    // bc points at the unit's own BornConfig, so the Y written below changes the
                    // stored config each time CallOpponent runs.
                    bc = OpponentContainer_Pre[i].bornConfig;
                    //根据角色类型分配角色表现y值
                    if (monsterDataDictionary[npcDataDictionary[OpponentContainer_Pre[i].Id].characterId].selfType == CharacterType.Sky)
                    {
                        // Y is drawn from the range for the monster type. Any type other than Sky
                        // or Ground falls through to the ceiling range.
                        bc.BornPosition = bc.BornPosition.ModifyAxis(Axis.Y, skyYRange.GetRandomValue());
                    }
                    else if (monsterDataDictionary[npcDataDictionary[OpponentContainer_Pre[i].Id].characterId].selfType == CharacterType.Ground)
                    {
                        bc.BornPosition = bc.BornPosition.ModifyAxis(Axis.Y, groundYRange.GetRandomValue());
                    }
                    else
                    {
                        bc.BornPosition = bc.BornPosition.ModifyAxis(Axis.Y, ceilingYRange.GetRandomValue());
                    }
                    // positionNow starts at the born position, and OpponentMove slides it toward
                    // the player.
                    cp.positionNow = bc.BornPosition;
                    characterPositionList.Add(cp);
                }

                //按信息移动怪物
                StartCoroutine(OpponentMove());
            }


            //无尽模式开始生成怪物
            if (GunBloodGameData.Instance.currentGameMode == GameMode.Endless)
            {
                // An empty loop list skips the spawning and goes straight to the next random
                // stage.
                if (OpponentContainer_Loop.Count > 0)
                {
                    // Each endless stage plays its loop list twice, as passes 0 and 1.
                    // InstallEnemy sets the counter back to 0.
                    while (EndlessRepeatTimes < 2)
                    {
                        for (int i = 0; i < OpponentContainer_Loop.Count; i++)
                        {
                            // While the main player struggles, i-- and a 1 second wait retry the
                            // same unit, so spawns pause without skipping anyone. Struggling for
                            // 2.5 s delays the next spawn by 3 s.
                            if (mainPlayer.CurrentMovement == mainPlayer.StruggleMovement)
                            {
                                i--;

                                //挣扎状态中，使角色出生时间延后
                                yield return Yielders.GetWaitForSeconds(1.0f);
                            }
                            else
                            {
                                // The NPC id is the loop id plus Endless_Round. A non-numeric id
                                // throws FormatException, and an id missing from a dictionary
                                // throws KeyNotFoundException.
                                cd = GameDataUtil.MonsterData2CharacterData(monsterDataDictionary[npcDataDictionary[(int.Parse(OpponentContainer_Loop[i].Id) + Endless_Round).ToString()].characterId]);
                                cd.npcData = npcDataDictionary[(int.Parse(OpponentContainer_Loop[i].Id) + Endless_Round).ToString()];
                                GenerateOneUnit(cd, TeamType.Opponent);

                                // The wait after each spawn comes from the unit that was just
                                // spawned.
                                yield return Yielders.GetWaitForSeconds(OpponentContainer_Loop[i].nextGap);
                            }
                        }
                        // Counted after a full pass over the list.
                        EndlessRepeatTimes++;
                    }
                }

                // Picks the next stage and raises the round, up to the cap, before the next run
                // starts.
                InstallEnemy();
                StopCoroutine(CallOpponent());
                // The endless chain ends here once the fight is over. Each new run waits 0.2 s
                // again.
                if (FightSceneManager.Instance.GameEnd == false)
                {
                    StartCoroutine(CallOpponent());
                }
            }
        }

        #region 角色相关
        /// <summary>
        /// 敌方角色移动
        /// </summary>
        private IEnumerator OpponentMove()
        {
            // Runs every frame for the rest of the fight and keeps checking the list after it
            // empties.
            while (true)
            {
                for (int i = 0; i < characterPositionList.Count; i++)
                {
                    // An entry spawns once its X is less than 13 units from the main player's X.
                    // An entry at x 20 with the player at x 8 is 12 apart, so it spawns.
                    if (Mathf.Abs(characterPositionList[i].positionNow.x - mainPlayer.transform.position.x) < 13)
                    {
                        //生成正在播放动作的角色
                        GenerateOneUnit(characterPositionList[i].characterData, TeamType.Opponent, new BornConfig(characterPositionList[i].positionNow));

                        //角色出现音效
                        if (GameData.Instance.monsterDataDictionary[characterPositionList[i].characterData.npcData.characterId].comein.Equals("-1") == false)
                        {
                            // A comein value of "-1" plays no entrance sound.
                            AudioManager.Instance.PlayTone(GameData.Instance.monsterDataDictionary[characterPositionList[i].characterData.npcData.characterId].comein);
                        }

                        // Remove followed by i-- makes the entry that shifts into index i get
                        // checked on the same pass instead of being skipped.
                        characterPositionList.Remove(characterPositionList[i]);
                        i--;
                    }
                    else
                    {
                        // Entries stand still while the main player struggles.
                        if (mainPlayer.CurrentMovement != mainPlayer.StruggleMovement)
                        {
                            // X drops by speedforward per second of unscaled time, so changes to
                            // Time.timeScale do not slow the approach. Speed 2 over 0.5 s moves
                            // the entry 1 unit left.
                            characterPositionList[i].positionNow = new Vector3(characterPositionList[i].positionNow.x - characterPositionList[i].characterData.monsterData.speedforward * Time.unscaledDeltaTime, characterPositionList[i].positionNow.y, characterPositionList[i].positionNow.z);
                        }
                    }
                }
                // Resumes on the next frame.
                yield return null;
            }
        }
        #endregion

        #region 无尽关卡的敌方部署
        /// <summary>
        /// 安装敌人
        /// </summary>
        private void InstallEnemy()
        {
            // Each new stage starts again at pass 0 of its loop list.
            EndlessRepeatTimes = 0;

            // The round is capped. With a cap of 4, the rounds go 0 to 4 and then stay at 4 while
            // stages keep changing.
            if (Endless_Round < Endlless_MaxLevel)
            {
                Endless_Round++;
            }

            //随机选择一个无尽关卡
            GunBloodGameData.Instance.currentStageId = GameDataUtil.RandomAEndlessStage();
            // currentStageId is also written globally, so other readers see the newly chosen
            // endless stage.
            OpponentContainer_Loop = GameDataUtil.GetOpponentUnitList_Loop(GunBloodGameData.Instance.currentStageId);
        }
        #endregion

        #region 关卡角色池实例创建
        /// <summary>
        /// 开始前创建当前关卡所有出现的怪物的角色池实例
        /// </summary>
        private void CreateAllCharacterPool()
        {
            // The set is reused across Init and Reset, and cleared so that only this stage's
            // monsters are pooled.
            if (actors != null)
            {
                actors.Clear();
            }
            else
            {
                actors = new HashSet<string>();
            }
            for (int i = 0; i < OpponentContainer_Pre.Count; i++)
            {
                // Each distinct monster id is collected once, so a monster that appears several
                // times gets a single pool.
                if (actors.Contains(npcDataDictionary[OpponentContainer_Pre[i].Id].characterId) == false)
                {
                    actors.Add(npcDataDictionary[OpponentContainer_Pre[i].Id].characterId);
                }
            }
            foreach (var item in actors)
            {
                // Pool keys use the same "Prefab/Character/" + resourceFileName path that
                // GenerateOneUnit requests.
                ResourceManager.Instance.InitPool("Prefab/Character/" + monsterDataDictionary[item].resourceFileName, 5, PoolInflationType.INCREMENT, typeof(Character));
            }
        }

        #endregion

        /// <summary>
        /// 关卡Id
        /// </summary>
        string stageId;

        /// <summary>
        /// Set in CallOpponent after its first delay. OpponentMove and the struggle checks read it.
        /// </summary>
        Player mainPlayer;

        /// <summary>
        /// Scratch reference to the current unit's BornConfig. Edits through it change the stored
        /// config.
        /// </summary>
        BornConfig bc;

        /// <summary>
        /// Scratch data for the unit being built. It is overwritten for every unit in CallOpponent.
        /// </summary>
        CharacterData cd;
    }
}
