/*
 * Runs boss bomb attacks and a bald boss that can dodge hits. While StartCDCountFlag is set, the
 * game is not paused and the current boss is in NormalAppear, a cooldown counts up. When it runs
 * out, a new random cooldown is drawn and a coroutine places one to three drop markers on separate
 * lanes at x -2, 0 and 2, spaced 0.4 s apart. Each marker follows a point ZDis ahead of the
 * player, snapped onto bridges or cars. After its life runs out it makes the boss throw one random
 * weapon from the current boss's config at that point. ChangeBoss picks the config from Map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaldLogic : BossLogic
{
	public AudioClip AvoidClip;
	public EFFECT_TYPE AvoidEffectType;

	public override void BeAttack (int inDamage)
	{
		if(!CanBeAttack())
		{
			return ;
		}

		// Range(0,100) returns 0..99, so 20 of 100 values dodge: the hit only plays a sound and an
		// effect and deals no damage.
		if(UnityEngine.Random.Range(0,100) < 20)
			{
				MyDebug.LogError("Avoid The Attack This Time !!!!!");
				MyDebug.LogError("Play Effect And Sound For This Avoid !!!!");
				SoundController.m_pIns.PlaySound(AvoidClip);
				EffectFactory.m_pInstance.CreateEffect(AvoidEffectType);
				return;
			}
		ComputeDamage(inDamage);
	}
}

/// <summary>
/// Boss攻击信息管理器
/// </summary>
public class BossAttackInfoManager : MonoBehaviour
{
	public class DropTipAnim
	{
		public float PosX;
		public GameObject AnimObj;
		public float Life;
		private float lifeTimer;
		private bool onceState;
		[SerializeField]private float adjustValue1 = 0.4f;
		[SerializeField]private float adjustValue2 = 0.9f;

		public DropTipAnim(float _posX,float _life = 2f)
		{
			PosX = _posX;
			Life = _life;
			// Needs BossAttackInfoManager.m_pIns set already, because the marker prefab comes from
			// it.
			AnimObj = Instantiate(m_pIns.DropPointAnimPrefab) as GameObject;
			AnimObj.transform.GetChild(0).animation.Play();
			onceState = false;
			lifeTimer = 0f;
		}

		public void CallUpdate( bool _state)
		{
			// A false state destroys the marker at once; updateAnimLst then drops the entry once
			// AnimObj reads as null.
			if(!_state)
			{
				lifeTimer = 0f;
				Destroy(AnimObj);
				return ;
			}
			// Recomputed every frame, so the marker keeps moving with the player even after the
			// throw.
			Vector3 generatePoint =  new Vector3( PosX,0.08f,RoleControl.m_pIns.transform.position.z + BossAttackInfoManager.ZDis);
			playDropPointTipAnim(AnimObj,ref generatePoint);
			// The warning sound plays on every 50th frame while the marker is alive.
			if(Time.frameCount % 50 == 0 )
			{
				SoundController.m_pIns.PlaySound(m_pIns.BombWarningClip);
			}
			// onceState makes sure each marker throws only once.
			if(onceState)
				return ;
			if(lifeTimer < Life)
			{
				lifeTimer += Time.deltaTime;
			}else
			{
				onceState = true;
				lifeTimer = 0 ;
				BossLogicManager.m_pIns.CurBossLogic.PlayAttackAnim();
				int index = UnityEngine.Random.Range(0,m_pIns.CurBossInfo.BombTypeLst.Count);
				// A bomb type picks the prefab at index (enum value - 1), so WeaponPrefabLst order
				// has to follow BossWeaponType values.
				GameObject weaponPrefab = m_pIns.WeaponPrefabLst[(int)m_pIns.CurBossInfo.BombTypeLst[index]-1];
				GameObject clone = Instantiate(weaponPrefab) as GameObject;
				BossWeapon bossWeapon = clone.GetComponent<BossWeapon>();
				clone.transform.position = BossLogicManager.m_pIns.CurBossLogic.transform.position + new Vector3(0,1f,-1f);
				bossWeapon.PlayThrowAnim(clone.transform.position,generatePoint);
				bossWeapon.BindDropTipAnimObj(AnimObj);
			}
		}

		private ROW_TYPE computeRowType(float _x)
		{
			// A lane is recognised within 0.1 of x = 2 (RIGHT) or x = -2 (LEFT); any other x is
			// MIDDLE.
			if(Mathf.Abs(_x - 2) < 0.1f)
			{
				return ROW_TYPE.RIGHT;
			}
			else if(Mathf.Abs(_x + 2) < 0.1f)
			{
				return ROW_TYPE.LEFT;
			}else
			{
				return ROW_TYPE.MIDDLE;
			}
		}

		private void playDropPointTipAnim(GameObject _animObj, ref Vector3 _dropPoint )
		{
			correctDropPointHeight(ref _dropPoint);
			_animObj.transform.position = _dropPoint;
		}

		private void correctDropPointHeight(ref Vector3 _dropPoint )
		{
			// Casts down from ZDis above the point for up to 15 units. Only a layer-10 hit whose
			// tag starts with the bridge, car or flower-car string moves y to the hit height;
			// otherwise y stays at 0.08.
			Ray ray = new  Ray(_dropPoint + new Vector3(0,BossAttackInfoManager.ZDis,0),new Vector3(0,-1,0));
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit,15f))
			{
				if(hit.collider.gameObject.layer == 10)
				{
					if(hit.collider.gameObject.tag.StartsWith(CommonStr.Instance.BridgeStr)||
              			hit.collider.gameObject.tag.StartsWith(CommonStr.Instance.CarStr)||
              			hit.collider.gameObject.tag.StartsWith(CommonStr.Instance.FlowerCarStr))
					{
						_dropPoint.y = hit.point.y;
						return ;
					}
				}
			}
		}	
	}
	public static BossAttackInfoManager m_pIns;
	public List<GameObject> WeaponPrefabLst;
	public IDictionary<ConfigBossType,BossAttackInfo> Map;		
	public BossAttackInfo CurBossInfo;
	
	public GameObject DropPointAnimPrefab;
	public AudioClip BombWarningClip;

	/// <summary>
	/// Used both as the distance ahead of the player and as the height the ground ray starts from.
	/// </summary>
	public static float ZDis = 8;
	private float CDTime;
	private float cdTimer;
	public bool StartCDCountFlag;
	
	private IList<DropTipAnim> animObjLst = new List<DropTipAnim>();

	private void Awake()
	{
		m_pIns = this;
		init();
	}

	private void init()
	{
		// Each entry gives the cooldown range in seconds, the bomb count range, the bomb types to
		// choose from, and the FightBackPro value.
		Map = new Dictionary<ConfigBossType, BossAttackInfo>(){
			{ConfigBossType.BOSS_BALD,
				new BossAttackInfo(ConfigBossType.BOSS_BALD,new Range<float>(5,8),new Range<int>(1,2),new List<BossWeaponType>(){BossWeaponType.Bomb1,BossWeaponType.Bomb2},10)
			},
			{ConfigBossType.BOSS_BEAR,
				new BossAttackInfo(ConfigBossType.BOSS_BEAR,new Range<float>(6,9),new Range<int>(1,3),new List<BossWeaponType>(){BossWeaponType.Bomb2,BossWeaponType.Bomb3},30)
			},
			{ConfigBossType.BOSS_MARS,
				new BossAttackInfo(ConfigBossType.BOSS_MARS,new Range<float>(7,10),new Range<int>(1,3),new List<BossWeaponType>(){BossWeaponType.Bomb3,BossWeaponType.Bomb4},40)
			},
		};
	}

	public void ChangeBoss(int _index)
	{
		// The int is cast to ConfigBossType; an index with no entry makes the dictionary lookup
		// throw.
		CurBossInfo = Map[(ConfigBossType)_index];
	}

	public void OutCallAttack()
	{
	}

	private IEnumerator attack()
	{
		BossLogicManager.m_pIns.CurBossLogic.PlayAttackAnim();
		// The int overload excludes its upper bound, so Max + 1 is passed to include Max.
		int tBombCount = UnityEngine.Random.Range(CurBossInfo.BombCount.Min,CurBossInfo.BombCount.Max + 1);
		IList<float> tXLst =  new List<float>(){-2,0,2};		
		// Three lanes exist, so the count is clamped to 1..3. Each pick removes its lane, so bombs
		// never share a lane; e.g. BEAR's 1..3 becomes Range(1,4).
		if(tBombCount > 3)
			tBombCount = 3;
		else if(tBombCount < 1)
			tBombCount = 1;
		for(int i = 0; i < tBombCount; i ++ )
		{
			int tXIndex = UnityEngine.Random.Range(0,tXLst.Count);
			animObjLst.Add(new DropTipAnim(tXLst[tXIndex], 3f));
			tXLst.RemoveAt(tXIndex);
			yield return new WaitForSeconds(0.4f);
		}
	}
	
	private void updateAnimLst()
	{
		if(GameUIController.m_pIns.m_PauseGame)
			return ;
		for(int i = 0; i < animObjLst.Count; i ++ )
		{
			DropTipAnim tAnim = animObjLst[i];
			if(tAnim.AnimObj != null)
				tAnim.CallUpdate(BossLogicManager.m_pIns.CurBossLogic != null && BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear);
			else
			{
				// Removing at i-- keeps the loop from skipping the element that moves into slot i.
				animObjLst.RemoveAt(i--);
			}
		}
	}

	/// <summary>
	/// 第一次被调用一个随机的CD时间,
	/// 
	/// </summary>
	private void innerCallAttack()
	{
		// The float Range includes both ends, e.g. 5-8 s for BALD. CDTime starts at 0, so the
		// first counted frame attacks at once and later attacks wait the drawn cooldown.
		CDTime = UnityEngine.Random.Range(CurBossInfo.AttackCD.Min,CurBossInfo.AttackCD.Max);
		StartCoroutine(attack());
	}
	
	private void cdCount()
	{
		if(cdTimer < CDTime)
		{
			cdTimer += Time.deltaTime;
		}else
		{
			innerCallAttack();
			cdTimer = 0;
		}
	}

	private void Update()
	{
		// Markers keep updating even when cooldown counting is off.
		updateAnimLst();
		if(!StartCDCountFlag)
			return ;
		if(GameUIController.m_pIns.m_PauseGame)
			return ;
		if(BossLogicManager.m_pIns.CurBossLogic != null && BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear)
		{
			cdCount();
		}
	}
}

public class BossAttackInfo
{
	public ConfigBossType BossLevel;
	public Range<float> AttackCD;
	public Range<int> BombCount;
	public IList<BossWeaponType> BombTypeLst;
	public float FightBackPro;

	public BossAttackInfo(ConfigBossType _bossLevel, Range<float> _attackCD,Range<int> _bombCount,IList<BossWeaponType> _bombTypeLst ,float _pro)
	{
		BossLevel = _bossLevel;
		AttackCD = _attackCD;
		BombCount = _bombCount;
		BombTypeLst = _bombTypeLst;
		FightBackPro = _pro;
	}
}

public class Range<T>
{
	/// <summary>
	/// Min and Max have private setters, so a Range cannot change after it is built.
	/// </summary>
	public Range(T _min , T _max)
	{
		Min = _min;
		Max = _max;
	}
	public T Min{get;private set;}
	public T Max{get; private set;}
}
