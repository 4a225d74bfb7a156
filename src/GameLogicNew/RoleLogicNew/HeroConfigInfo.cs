using UnityEngine;

namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The fixed table row of one hero: name, skill, unlock price, and the clip and voice names
    /// that the runner plays. Voices are played under the hero's prefix (RoleRunLogic.HeroTypeNameArr).
    /// </summary>
    public class HeroConfigInfo
    {
        public HeroConfigInfo(int _roleType, string _roleName, SkillType _skillType, string _unlockNeedStr, float _animSpeed, Vector3 _planePos)
        {
            ThisRoleType = _roleType;
            CurRoleName = _roleName;
            SType = _skillType;
            UnlockNeedValue = _unlockNeedStr.Conver2CurrencyTypeValuePairArr();
            AnimSpeed = _animSpeed;
            PlanePos = _planePos;
        }

        public int ThisRoleType { get; private set; }
        public string CurRoleName { get; private set; }
        /// <summary> 英雄技能 </summary>
        public SkillType SType { get; private set; }
        /// <summary> 货币解锁价格（空表示初始拥有） </summary>
        public CurrencyTypeValuePair[] UnlockNeedValue { get; private set; }
        /// <summary> 跑步动画速度 </summary>
        public float AnimSpeed { get; private set; }
        /// <summary> 坐纸飞机时飞机相对角色的位置 </summary>
        public Vector3 PlanePos { get; private set; }

        /// <summary>
        /// BHSon has two jump clips and takes one at random; every other hero has one.
        /// </summary>
        public string GetJumpAnimName()
        {
            if (ThisRoleType == HeroType.BHSon)
            {
                return "jump" + Random.Range(1, 3);
            }
            return "jump";
        }

        public string GetLookBackAnimName()
        {
            return "LookBack";
        }

        public string GetJumpSoundName()
        {
            return "Jump";
        }

        public string GetAppearSoundName()
        {
            return "Appear";
        }

        public string GetCheerSoundName()
        {
            return "Cheer";
        }

        public string GetSelectedSoundName()
        {
            return "Selected";
        }
    }
}
