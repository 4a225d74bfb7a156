/*
 * Gives each hero type its own AudioSource, so one hero's voice line can play while the previous
 * hero's line fades out. Start pairs the names in RoleRunLogic.HeroTypeNameArr with this object's
 * AudioSources in order. PlaySoundByName restarts the chosen source and hands the hero that played
 * before to FadeSoundByType. Update then lowers the volume of every fading source each frame until
 * it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Name		: 角色声音控制
/// </summary>

public class PlayerSoundState
{
	public AudioSource audioSource;
	public bool  isFading;
	public float fadingSpeed;
}

public class SoundPlayerController : MonoBehaviour
{
	public static SoundPlayerController m_pIns=null;

	/// <summary>
	/// Keyed by hero type name. It stays null when there are fewer AudioSources than names, and
	/// lookups for names not in the array throw.
	/// </summary>
	private Dictionary<string, PlayerSoundState>playerSoundStates;
	//记录渐渐消失的次数
	private int fadingCount;
	/// <summary>
	/// Hero whose line played last; empty until the first play.
	/// </summary>
	private string currentPlayerSoundType = string.Empty;

	private void Awake()
	{
		m_pIns = this;
	}

	void Start()
	{	
		AudioSource[] players = gameObject.GetComponents<AudioSource>();
		// Needs at least one AudioSource per hero type; any extra sources are left unassigned.
		if(RoleRunLogic.HeroTypeNameArr.Length <= players.Length)
		{
			playerSoundStates = new Dictionary<string, PlayerSoundState>();

			for(int i=0; i<RoleRunLogic.HeroTypeNameArr.Length; i++)
			{
				PlayerSoundState playerSoundState = new PlayerSoundState();
				playerSoundState.audioSource = players[i];
				playerSoundState.isFading = false;

				playerSoundStates.Add(RoleRunLogic.HeroTypeNameArr[i], playerSoundState);
				playerSoundState = null;
			}
		}
		else
		{
			Debug.LogError(">>>>>>>>>>>>>>>>>>>Player's audio source less "
			               +RoleRunLogic.HeroTypeNameArr.Length + "\t" + players.Length);
		}
	}

	//播放特定角色并指定角色语音
	public void PlaySoundByName(string _heroType, string _soundName)
	{
		// Clips are looked up by the hero type and the sound name concatenated.
		AudioClip soundClip = SoundController.m_pIns.GetSoundClipByName(_heroType + _soundName);

		if (null == soundClip)
		{
			return;
		}

		PlayerSoundState playerSoundState = playerSoundStates[_heroType];
		if(playerSoundState!=null && playerSoundState.audioSource != null)
		{
			//音量刷新为新设置的
			if (AudioManager.m_pIns != null)
			{
				// Restores the configured volume, which an earlier fade may have lowered to zero.
				playerSoundState.audioSource.volume = AudioManager.m_pIns.m_SoundVolume;
			}

			playerSoundState.audioSource.Stop();
			playerSoundState.audioSource.clip = soundClip;
			playerSoundState.audioSource.Play();

			// Only a different hero is faded, so repeating the same hero just restarts its own
			// line.
			if(currentPlayerSoundType != string.Empty && _heroType!=currentPlayerSoundType)
			{
				FadeSoundByType(currentPlayerSoundType);
			}
			currentPlayerSoundType = _heroType;
		}
		else
		{
			Debug.LogError("PlaySoundByName>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
		}
	}

	//渐渐消失
	public void FadeSoundByType(string _heroType = "")
	{
		if(_heroType == string.Empty)
		{
			return;
		}
		PlayerSoundState playerSoundState = playerSoundStates[_heroType];
		if(playerSoundState!=null && playerSoundState.audioSource != null)
		{
			playerSoundState.isFading = true;
			// Volume drops by 1 per second, so a source at 0.8 is silent after 0.8 seconds.
			playerSoundState.fadingSpeed = 1.0f; //自定义
			fadingCount++;	
		}
		else
		{
			Debug.LogError("FadeSoundByType>>>>>>>>>>>>>>>>>>>PlayerSoundState is null! ");
		}
	}

	// Update is called once per frame
	void Update () {

		//渐渐消失
		if(fadingCount > 0)
		{
			// Counts hero entries that are not fading this frame. When all are idle the counter is
			// zeroed, since a hero faded twice adds two to fadingCount but subtracts only one.
			int fadingFinishCount = 0;

			for(int i=0; i<RoleRunLogic.HeroTypeNameArr.Length; i++)
			{
				PlayerSoundState playerSoundState = playerSoundStates[RoleRunLogic.HeroTypeNameArr[i]];
				if(playerSoundState != null && playerSoundState.audioSource!=null && playerSoundState.isFading)
				{
					playerSoundState.audioSource.volume -= playerSoundState.fadingSpeed * Time.deltaTime;
					if(playerSoundState.audioSource.volume <= 0.0f)
					{
						playerSoundState.isFading = false;
						fadingCount--;
					}
				}
				else
				{
					fadingFinishCount ++;
				}
			}

			if(fadingFinishCount == RoleRunLogic.HeroTypeNameArr.Length)
			{
				fadingCount = 0;
			}
		}
	}
}
