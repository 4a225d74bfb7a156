using UnityEngine;

namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The fixed table row of one hero: name, skill, unlock price, and the clip and voice names
    /// that the runner plays. Voices are played under the hero's prefix (RoleRunLogic.HeroTypeNameArr).
    /// </summary>
    public class HeroConfigInfo : HeroBase
    {
        public HeroConfigInfo(int _roleType, string _roleName, SkillType _skillType, string _unlockNeedStr)
        {
            HType = _roleType;
            CurRoleName = _roleName;
            SType = _skillType;
            UnlockNeedValue = _unlockNeedStr.Conver2CurrencyTypeValuePairArr();
            // every hero runs at RoleControl's default speed and sits at the same place in the plane
            AnimSpeed = 1.2f;
            PlanePos = new Vector3(0f, -0.2f, 0.1f);
        }

        public string CurRoleName { get; private set; }
        /// <summary> 英雄技能 </summary>
        public SkillType SType { get; private set; }
        /// <summary> 货币解锁价格（空表示初始拥有） </summary>
        public CurrencyTypeValuePair[] UnlockNeedValue { get; private set; }

        /// <summary>
        /// BHSon has two jump clips and takes one at random; every other hero has one.
        /// </summary>
        public override string GetJumpAnimName()
        {
            if (HType == HeroType.BHSon)
            {
                return "jump" + Random.Range(1, 3);
            }
            return "jump";
        }

        public override string GetLookBackAnimName()
        {
            return "LookBack";
        }

        public override string GetBeAttackSoundName()
        {
            return "Hurt";
        }

        public override string GetJumpSoundName()
        {
            return "Jump";
        }

        public override string GetAppearSoundName()
        {
            return "Appear";
        }

        public override string GetCheerSoundName()
        {
            return "Cheer";
        }

        public override string GetSelectedSoundName()
        {
            return "Selected";
        }
    }
}
