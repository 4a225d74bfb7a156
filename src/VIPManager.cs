/*
 * Holds the fixed VIP tier table and the Vip value type that describes one tier's bonuses.
 * VipManager maps levels 1 to 3 to their coin rate, gem rate, free PK entries, free revives, prop
 * duration rate and item awards. Any other level is answered with a level-0 Vip that has rates of
 * 1 and no award map.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew.ItemLogic;


    public class VipManager
    {
        IDictionary<int, Vip> configMap;
        public VipManager()
        {
            if (configMap == null)
                configMap = new Dictionary<int, Vip>()
	            {
	                {
	                    1, new Vip(1, 1.2f, 0,1,1,1.2f, new Dictionary<int, int>() { {ItemType.IBDash,1},{ItemType.IBMoreHP,1},{ItemType.IBPlane,1}})
	                },  {
	                    2, new Vip(2, 1.5f, 0,2,2,1.3f,new Dictionary<int, int>() { {ItemType.IBDash,2},{ItemType.IBMoreHP,2},{ItemType.IBPlane,2}})
	                },  {
	                    3, new Vip(3, 2.0f, 0,3,3,1.5f, new Dictionary<int, int>() { {ItemType.IBDash,3},{ItemType.IBMoreHP,3},{ItemType.IBPlane,3}})
	                },
	            };
        }

        public Vip GetVipByLevel(int _level)
        {
            return ExMethod.GetValueByKey(configMap, _level, new Vip(0, 1, 1, 0,0,1, null));
        }

        /// <summary>
        /// Returns the number of configured tiers, 3, which callers treat as the top level, so keys
        /// must stay 1 to Count without gaps.
        /// </summary>
        public int GetMaxVipLevel()
        {
            return configMap.Count;
        }
    }

    public struct Vip
    {
        public int CurVipLevel;
        public float UPCoinRate;
        /// <summary>
        /// The bonus as shown to the player: a coin rate of 1.5 displays as 0.5.
        /// </summary>
        public float UPCoinRate4Show
        {
            get
            {
                return UPCoinRate - 1;
            }
        }

        public float UPGemRate;
        public int PKFreeCount;
        public int ReviveFreeCount;


        public IDictionary<int, int> AwardMap;

        public float PropExTimeLongRate;
        public float PropExTimeLongRate4Show
        {
            get
            {
                return PropExTimeLongRate - 1;
            }
        }

        public Vip(int _lv, float _coinRate,float _gemRate, int _pkCount,int _reviveCount,float _exTime, IDictionary<int, int> _map)
        {
            CurVipLevel = _lv;
            UPCoinRate = _coinRate;
            UPGemRate = _gemRate;
            PKFreeCount = _pkCount;
            ReviveFreeCount = _reviveCount;
            PropExTimeLongRate = _exTime;
            AwardMap = _map;
        }
    }
