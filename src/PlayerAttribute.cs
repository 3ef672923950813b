/*
 * Holds one run's stats behind properties with side effects. Writing Armor raises the static
 * ArmorEvent and picks a clothes texture on Player.self. Writing CurCoin also adds score scaled by
 * the multiplier and Player.self.playTime, and writing CurDistance shows a milestone every 500
 * units. ResetAttribute sets the starting values and InitArmor sets armor from upgrades, while
 * UpdateAttribute regains one energy per second when called every frame.
 */
using UnityEngine;

public class PlayerAttribute
{
	public delegate void AttributeHandler();

	public static event AttributeHandler ArmorEvent;

	private int armor;

	private float energy;

	private int curCoin;

	private float curScore;

	private float curDistance;

	private bool colorCrystal;

	private int revivable;

	private int multiplier;

	private float energyRecoverTime;

	private float reviveDistance;

	private int tipDistance;

	public void ResetAttribute()
	{
		reviveDistance = 1000;
		tipDistance = 500;
		energy = 100;
		curCoin = 0;
		curScore = 0;
		curDistance = 0;
		energyRecoverTime = 1;
		revivable = 0;
		colorCrystal = false;
		// Multiplier is 2 when the stored amount for id 20008 is positive and 1 otherwise, read
		// with the same encoded key scheme as ConsumerItem.
		multiplier = int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("20008_amount"),MD5Code.Encode("0")))) > 0 ? 2 : 1;
	}

	public void UpdateAttribute()
	{
		energyRecoverTime -= Time.deltaTime;
		if(energyRecoverTime < 0)
		{
			Energy ++;
			energyRecoverTime = 1;
		}
	}

	public int Armor
	{
		get
		{
			return armor;
		}
		set
		{
			armor = value;
			if(ArmorEvent != null)
			{
				ArmorEvent();
			}
			// Any armor of 1 or more selects texture 1, and armor 0 selects texture 0.
			Player.self.ChangeClothes(Mathf.Min(value,1));
		}
	}

	public float Energy
	{
		get
		{
			return energy;
		}
		set
		{
			energy = Mathf.Clamp(value,0,100);
		}
	}

	public int CurCoin
	{
		get
		{
			return curCoin;
		}
		set
		{
			// The assigned value is read as the old count plus a gain, e.g. curCoin 10 set to 11
			// with multiplier 2 and playTime 1.5 adds 3 to the score and stores 12.
			CurScore += (value-curCoin)*multiplier*Player.self.playTime;
			curCoin += (value-curCoin)*multiplier;
		}
	}

	public float CurScore
	{
		get
		{
			return curScore;
		}
		set
		{
			curScore = value;
		}
	}

	public float CurDistance
	{
		get
		{
			return curDistance;
		}
		set
		{
			curDistance = value;
			// Shows at most one milestone per write, with the next one 500 further on.
			if(tipDistance <= curDistance)
			{
				RunningPanel.self.ShowDistance(tipDistance);
				tipDistance += 500;
			}
		}
	}

	public bool ColorCrystal
	{
		get
		{
			return colorCrystal;
		}
		set
		{
			colorCrystal = value;
		}
	}

	public int Revivable
	{
		get
		{
			return revivable;
		}
		set
		{
			revivable = value;
		}
	}

	public int Multiplier
	{
		get
		{
			return multiplier;
		}
		set
		{
			multiplier = value;
		}
	}

	public void InitArmor()
	{
		// One base armor plus a bonus indexed by the upgrade level of id 20001.
		Armor = 1 + UpgradeItem.vitalIncrease[UpgradeItem.GetLevelById("20001")];
	}
}
