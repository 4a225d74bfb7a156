using System.Collections.Generic;

namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// What the player has of one hero: its state (locked, owned, equipped) and the level of each
    /// property, saved under "Hero{t}State" and "Hero{t}Level{property}" so they survive a restart.
    /// Levels start at 1.
    /// </summary>
    public class RoleRunningInfoBase
    {
        public RoleRunningInfoBase(int _roleType, HERO_STATE _defaultState)
        {
            roleType = _roleType;
            HeroState = (HERO_STATE)LocalInfoLogic.m_pIns.GetInt(stateKey, (int)_defaultState);

            propertyLevelMap = new Dictionary<RolePropertyType, int>();
            foreach (RolePropertyType _type in System.Enum.GetValues(typeof(RolePropertyType)))
            {
                propertyLevelMap.Add(_type, LocalInfoLogic.m_pIns.GetInt(levelKey(_type), 1));
            }
        }

        private int roleType;
        private IDictionary<RolePropertyType, int> propertyLevelMap;

        private string stateKey
        {
            get { return "Hero" + roleType + "State"; }
        }

        private string levelKey(RolePropertyType _type)
        {
            return "Hero" + roleType + "Level" + _type;
        }

        public HERO_STATE HeroState { get; private set; }

        public void ChangeState(HERO_STATE _state)
        {
            HeroState = _state;
            LocalInfoLogic.m_pIns.SetInt(stateKey, (int)_state);
        }

        public int GetPropertyCurLevel(RolePropertyType _type)
        {
            return propertyLevelMap[_type];
        }

        public void SetPropertyCurLevel(RolePropertyType _type, int _level)
        {
            propertyLevelMap[_type] = _level;
            LocalInfoLogic.m_pIns.SetInt(levelKey(_type), _level);
        }
    }
}
