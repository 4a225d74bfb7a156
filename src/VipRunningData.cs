/*
 * Keeps the player's VIP level and the free revive and free PK-room counts, mirroring each to
 * LocalInfoLogic storage. The constructor loads stored values with isInit set, so the setters
 * neither write back nor refresh. After that, every change to the level or a count is persisted.
 * RefreshCurVipInfo refills all counts from the current tier's Vip and raises OnVipEvent. It runs
 * when the level changes and when ServerTimeManager reports a new date, so free uses reset each
 * day.
 */
using System;
public class VipRunningData
{
    private int curVipLevel;
    public static event Action<Vip> OnVipEvent;


    //运行参数
    private int freeReviveCount;
    private int freeCountPKRoom1;
    private int freeCountPKRoom2;
    private int freeCountPKRoom3;
    private int freeCountPKRoom4;

    /// <summary>
    /// While true, the property setters only assign the field; the constructor clears it once
    /// loading is done.
    /// </summary>
    bool isInit = true;
    public VipRunningData()
    {
        isInit = true;
        CurVipLevel = LocalInfoLogic.m_pIns.GetInt("CurVipLevel",0);
        for (int i = 1; i <= 4; ++i)
        {
            FreeReviveCount = LocalInfoLogic.m_pIns.GetInt("FreeReviveCount",0);
            FreeCountPKRoom1 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom1",0);
            FreeCountPKRoom2 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom2",0);
            FreeCountPKRoom3 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom3",0);
            FreeCountPKRoom4 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom4",0);
        }
        isInit = false;

        ServerTimeManager.OnDateChangeEvent += onDateChangeEventHandler;
    }

    void onDateChangeEventHandler(DateTime _newDate)	
    {
        RefreshCurVipInfo();
    }



    //VIP数据
    public int CurVipLevel
    {
        get
        {
            return curVipLevel;
        }
        private set
        {
            curVipLevel = value;
            if (!isInit)
            {
                LocalInfoLogic.m_pIns.SetInt("CurVipLevel", curVipLevel);
                // Changing the level refills the free counts at once, so an upgrade grants the new
                // tier's allowance immediately.
                RefreshCurVipInfo();
            }
        }
    }
    /// <summary>
    /// Compares against the tier count from VipManager, 3, so it is true only at the highest
    /// configured level.
    /// </summary>
    public bool IsMaxVipLevel
    {
        get
        {
            return CurVipLevel == Singleton<VipManager>.Instance.GetMaxVipLevel();
        }
    }
    public void UpdateVipLevel()
    {
        // Capped at 3; each step persists the level and refreshes the counts through the setter.
        if (CurVipLevel < 3)
            CurVipLevel++;
    }

    public void RefreshCurVipInfo()
    {
        Vip vip = GetVipInfo();
        // All four rooms get the same allowance: at level 2, each room and the revive count become
        // 2.
        FreeCountPKRoom4 = FreeCountPKRoom3 = FreeCountPKRoom2 = FreeCountPKRoom1 = vip.PKFreeCount;
        FreeReviveCount = vip.ReviveFreeCount;
        if(OnVipEvent != null)
            OnVipEvent(vip);
    }

    public int FreeReviveCount
    {
        get
        {
            return freeReviveCount;
        }
        private set
        {
            freeReviveCount = value;
            if (!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", freeReviveCount);
        }
    }

    public int FreeCountPKRoom1
    {
        get
        {
            return freeCountPKRoom1;
        }
        private set
        {
            freeCountPKRoom1 = value;
            if (!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom1", freeCountPKRoom1);
        }
    }

    public int FreeCountPKRoom2
    {
        get
        {
            return freeCountPKRoom2;
        }
        private set
        {
            freeCountPKRoom2 = value;
            if (!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom2", freeCountPKRoom2);
        }
    }

    public int FreeCountPKRoom3
    {
        get
        {
            return freeCountPKRoom3;
        }
        private set
        {
            freeCountPKRoom3 = value;
            if (!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom3", freeCountPKRoom3);
        }
    }

    public int FreeCountPKRoom4
    {
        get
        {
            return freeCountPKRoom4;
        }
        private set
        {
            freeCountPKRoom4 = value;
            if (!isInit)
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom4", freeCountPKRoom4);
        }
    }

    public bool CanRevive()
    {
        if (FreeReviveCount > 0)
            return true;

        return false;
    }
    
    public void FreeRevive()
    {
        // Does not check the count itself; call CanRevive first.
        --FreeReviveCount;
    }

    public int GetcurRoomCount(int _RoomId)
    {
        // Unknown room ids log an error and return -1.
        int count = -1;
        switch (_RoomId)
        {
            case 1:
                count = FreeCountPKRoom1;
                break;
            case 2:
                count = FreeCountPKRoom2;
                break;
            case 3:
                count = FreeCountPKRoom3;
                break;
            case 4:
                count = FreeCountPKRoom4;
                break;
            default:
                UnityEngine.Debug.LogError("Pk Room Not Found!!");
                break;
        }
        return count;
    }

    /// <summary>
    /// Consumes one free entry whenever it returns true, so calling it only to test availability
    /// uses up an entry.
    /// </summary>
    public bool CanEnterPKRoomFree(int _roomIndex)
    {
        switch (_roomIndex)
        {
            case 1:
                if (FreeCountPKRoom1 > 0)
                {
                    FreeCountPKRoom1--;
                    return true;
                }
                break;
            case 2:
                if (FreeCountPKRoom2 > 0)
                {
                    FreeCountPKRoom2--;
                    return true;
                }
                break;
            case 3:
                if (FreeCountPKRoom3 > 0)
                {
                    FreeCountPKRoom3--;
                    return true;
                }
                break;
            case 4:
                if (FreeCountPKRoom4 > 0)
                {
                    FreeCountPKRoom4--;
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Level 0 has no table entry and gets the fallback Vip, whose free counts are 0.
    /// </summary>
    public Vip GetVipInfo()
    {
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel);
    }

    public Vip GetVipInfo(int _add)
    {
        // _add is ignored at the top level; below it, a level past the table also gets the
        // fallback Vip.
        if (IsMaxVipLevel)
            return GetVipInfo();

        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel + _add);
    }
}
