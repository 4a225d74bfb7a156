/*
 * Holds shop upgrade state: flags for forced flows and a count of upgradable items. Setting
 * CouldUpgradeItemNumbers raises OnCouldUpgradeNumChangeEvent with the new value, even when the
 * value is unchanged.
 */
using LitJson;
using System;


public class PowerupLogic
{
	private int couldUpgradeItemNumbers;

	public bool IsFirst;
	public bool IsForcePowerup;
	public bool IsForceUpgradeRole;


	public PowerupLogic()
	{
		this.CouldUpgradeItemNumbers = 0;
		IsForcePowerup=false;
	}


	public event Action<int> OnCouldUpgradeNumChangeEvent ;

	public  int CouldUpgradeItemNumbers
	{
		get{
			return this.couldUpgradeItemNumbers;
		}

		set{
			this.couldUpgradeItemNumbers = value;

			if(null != OnCouldUpgradeNumChangeEvent)
			{
				OnCouldUpgradeNumChangeEvent(this.couldUpgradeItemNumbers);
			}
		}
	}

	public void ForcePowerup()
	{
		IsForcePowerup = true;
	}

	
}
