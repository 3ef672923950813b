/*
 * Fills one road piece with pickups and traps taken from ObjectPool, and hands them back when the
 * piece is disabled. Awake caches the spline controllers under coin, the anchors under skill and
 * the trap components on this object, so the Show methods must run after Awake. ShowCoins,
 * ShowSkill, ShowTreasure and ShowTrap each pick at random from those caches and keep what they
 * spawn in coins, skillObj and treasureObj. OnDisable returns those to the pool and calls Recycle
 * on every trap component present.
 */
using UnityEngine;

public class ObjectUtil : MonoBehaviour {
    public GameObject coin;//金币
    public GameObject other;//其他
    public GameObject skill;//技能
    /// <summary>
    /// Pickups placed along one spline; it also sizes the coins array in Awake, so it must not grow
    /// after Awake.
    /// </summary>
    public int coinCount = 15;
    /// <summary>
    /// Anchors for skill and treasure pickups, one per child of skill; stays null if skill is
    /// missing or childless, and ShowSkill and ShowTreasure need at least one.
    /// </summary>
    private Transform[] item_pos;
    public GameObject bridge;
    /// <summary>
    /// One entry per child of coin, in child order; a child without a SplineController leaves a
    /// null slot.
    /// </summary>
    private SplineController[] coinControllers;
    private int controllerCount;
    private GameObject[] coins;
    /// <summary>
    /// When set, each coin is pushed sideways by shiftWidth times -1, 0 or 1.
    /// </summary>
    public bool shiftCoin = false;
	public int shiftWidth = 15;
    /// <summary>
    /// Pool tags ShowSkill draws from with equal chance.
    /// </summary>
    private string[] skillTags = new string[]{"magnet", "invincible"};
    private GameObject skillObj;
    private GameObject treasureObj;

    private Trap01Util trap01 = null;
	private Trap02Util trap02 = null;
	private Trap03Util trap03 = null;
	private Trap04Util trap04 = null;
	private Trap05Util trap05 = null;
    private Trap06Util trap06 = null;
    private Trap07Util trap07 = null;
	private Trap08Util trap08 = null;
    private Trap09Util trap09 = null;
    private Trap10Util trap10 = null;
    private Trap11Util trap11 = null;
    private Trap12Util trap12 = null;
    private Trap13Util trap13 = null;
    private Trap14Util trap14 = null;
	private Trap15Util trap15 = null;
	/// <summary>
	/// Pool tags of traps allowed on this piece; the last two characters must parse as an integer,
	/// and 1 to 15 select the matching trap component.
	/// </summary>
	public string[] activeTrapTags = null;

    void Awake() {
        controllerCount = coin.transform.GetChildCount();
        if (controllerCount > 0) {
            coinControllers = new SplineController[controllerCount];
            for (int i = 0; i < controllerCount; i++) {
                coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
            }
	    }
        // Allocated once; OnDisable scans it for non-null entries to return to the pool.
        coins = new GameObject[coinCount];
        if (skill != null) {
	        int count = skill.transform.GetChildCount();
	        if (count > 0) {
	            item_pos = new Transform[count];
	            for (int i = 0; i < count; i++) {
	                item_pos[i] = skill.transform.GetChild(i);
	            }
	        }
        }

        // Each lookup is null when that component is absent; OnDisable checks for this, while
        // ShowTrap calls Init directly, so every trap number used in activeTrapTags needs its
        // component here.
        trap01 = this.GetComponent<Trap01Util>();
        trap02 = this.GetComponent<Trap02Util>();
        trap03 = this.GetComponent<Trap03Util>();
        trap04 = this.GetComponent<Trap04Util>();
        trap05 = this.GetComponent<Trap05Util>();
        trap06 = this.GetComponent<Trap06Util>();
        trap07 = this.GetComponent<Trap07Util>();
        trap08 = this.GetComponent<Trap08Util>();
        trap09 = this.GetComponent<Trap09Util>();
        trap10 = this.GetComponent<Trap10Util>();
        trap11 = this.GetComponent<Trap11Util>();
        trap12 = this.GetComponent<Trap12Util>();
        trap13 = this.GetComponent<Trap13Util>();
        trap14 = this.GetComponent<Trap14Util>();
	    trap15 = this.GetComponent<Trap15Util>();
    }

    public void ShowCoins(bool show) {
        // The roll must exceed 50 - 2 * levelChangeCount, so odds rise with level changes: at 1
        // change it is above 48, 51 of the values 0..99 pass; from 26 changes every roll passes.
        if (show && controllerCount > 0 && Random.Range(0, 100) > 50 - RoadManager.self.levelChangeCount * 2) {
            int index = Random.Range(0, controllerCount);
            SplineController spline = coinControllers[index];
            // The chosen spline is set up before any point or rotation is sampled from it.
            spline.Setup(true);
            float startLocation = 0;
            for(int i = 0; i < coinCount; i++) {
                // Without ColorCrystal, every pickup is the plain item 01.
                if (!Player.self.attribute.ColorCrystal) {
		            coins[i] = ObjectPool.self.getObject("item 01");
		        } else {
		            // The 0..100 roll is scaled by 1 - 0.0005 * m_step, clamped to 0.3..1, so rare
		            // items grow likelier: at m_step 600 the factor is 0.7 and item 04 needs a raw
		            // roll below about 1.43 instead of 1.
		            float random = Random.Range(0f, 100f) * Mathf.Clamp(1 - RoadManager.self.m_step * 0.0005f, 0.3f, 1);
		            // At factor 1 this gives item 04 1%, item 03 2%, item 02 3% and item 01 the
		            // remaining 94%.
		            if (random < 1) {
		                coins[i] = ObjectPool.self.getObject("item 04");
		            }
		            else if (random < 3) {
		                coins[i] = ObjectPool.self.getObject("item 03");
		            }
		            else if (random < 6) {
		                coins[i] = ObjectPool.self.getObject("item 02");
		            }
		            else {
		                coins[i] = ObjectPool.self.getObject("item 01");
		            }
		        }
		        // Coins sit at fractions i / coinCount, e.g. with 15 coins at 0, 1/15 up to 14/15,
		        // so the last stops short of the spline's end.
		        coins[i].transform.rotation = spline.getQuaternion((float)i / coinCount);
	            coins[i].transform.position = spline.getPoint((float)i / coinCount);
                if (shiftCoin) {
                    // The lane is re-rolled at i = 0, 10, 20, so coins come in runs of up to ten
                    // in one lane; integer Random.Range(-1, 2) yields -1, 0 or 1.
                    if (i % 10 == 0) {
                        startLocation = Random.Range(-1, 2);
                    }
                    // The offset follows each coin's own right axis, which comes from the spline
                    // rotation set above.
                    coins[i].transform.position += coins[i].transform.right * startLocation * shiftWidth;
                }
		        coins[i].SetActive(true);
            }
        }
    }

    public void ShowSkill(bool show) {
        if (show) {
            string tag = skillTags[Random.Range(0, skillTags.Length)];
            Transform anchor = item_pos[Random.Range(0, item_pos.Length)];
            skillObj = ObjectPool.self.getObject(tag);
            skillObj.transform.rotation = anchor.rotation;
            skillObj.transform.position = anchor.position;
            skillObj.SetActive(true);
        }
    }

    public void ShowTreasure(bool show) {
        if (show) {
            Debug.Log("show Treasure");
            // The default is a random 1..30, replaced while DailyMissionComplete is below 7: below
            // 1 uses DailyMissionIndex1, below 3 DailyMissionIndex2, below 7 DailyMissionIndex3.
            int index = Random.Range(1, 31);
            int missionIndex = DailyOnLine.self.DailyMissionComplete;
            if (missionIndex < 1) {
                index = DailyOnLine.self.DailyMissionIndex1;
            } else if (missionIndex < 3) {
                index = DailyOnLine.self.DailyMissionIndex2;
            } else if (missionIndex < 7) {
                index = DailyOnLine.self.DailyMissionIndex3;
            }
            // The index is zero-padded to two digits, so 7 becomes the tag item 07.
            treasureObj = ObjectPool.self.getObject("item " + string.Format("{0:D2}", index));
            Transform anchor = item_pos[Random.Range(0, item_pos.Length)];
            treasureObj.transform.rotation = anchor.rotation;
            treasureObj.transform.position = anchor.position;
            treasureObj.SetActive(true);
        }
    }

    public void ShowTrap() {
	    // Traps are skipped when the roll falls below 30 - levelChangeCount; at 1 change that is
	    // 29 of 100 values, so about 71% of pieces get a trap, and from 30 changes every piece
	    // does.
	    if (activeTrapTags == null || activeTrapTags.Length <= 0 || Random.Range(0, 100) < 30 - RoadManager.self.levelChangeCount) {
	        return;
	    }
	    string tag = activeTrapTags[Random.Range(0, activeTrapTags.Length)];
	    // Takes the last two characters, e.g. a tag ending in 07 gives 7; a non-numeric suffix
	    // makes int.Parse throw FormatException.
	    int trapIndex = int.Parse(tag.Substring(tag.Length - 2));
	    // Numbers outside 1 to 15 match no case and spawn nothing.
	    switch (trapIndex) {
	        case 1:
	            trap01.Init(tag);
	            break;
	        case 2:
	            trap02.Init(tag);
	            break;
	        case 3:
	            trap03.Init(tag);
	            break;
	        case 4:
	            trap04.Init(tag);
	            break;
	        case 5:
	            trap05.Init(tag);
	            break;
            case 6:
                trap06.Init(tag);
                break;
            case 7:
                trap07.Init(tag);
                break;
            case 8:
                trap08.Init(tag);
                break;
            case 9:
                trap09.Init(tag);
                break;
            case 10:
                trap10.Init(tag);
                break;
            case 11:
                trap11.Init(tag);
                break;
            case 12:
                trap12.Init(tag);
                break;
            case 13:
                trap13.Init(tag);
                break;
            case 14:
                trap14.Init(tag);
                break;
	        case 15:
	            trap15.Init(tag);
	            break;
	    }
	}

	void OnEnable() {
        if (other != null) {
            // Reactivated on every enable of this piece.
            other.SetActive(true);
        }
    }

    void OnDisable() {
        // Clearing each slot after returning it keeps a later disable from handing the same coin
        // back twice.
        for (int i = 0; i < coins.Length; i++) {
            if (coins[i] != null) {
                ObjectPool.self.addObject(coins[i]);
                coins[i] = null;
            }
        }
        if (skillObj != null) {
            ObjectPool.self.addObject(skillObj);
            skillObj = null;
        }
        if (treasureObj != null) {
            ObjectPool.self.addObject(treasureObj);
            treasureObj = null;
        }
        // Every trap component present is recycled, whether or not ShowTrap chose it.
        if (trap01 != null) {
	        trap01.Recycle();
	    }
	    if(trap02 != null) {
	        trap02.Recycle();
	    }
	    if(trap03 != null) {
	        trap03.Recycle();
	    }
	    if(trap04 != null) {
	        trap04.Recycle();
	    }
	    if(trap05 != null) {
	        trap05.Recycle();
	    }
	    if(trap06 != null) {
	        trap06.Recycle();
	    }
	    if(trap07 != null) {
	        trap07.Recycle();
	    }
	    if(trap08 != null) {
	        trap08.Recycle();
	    }
	    if(trap09 != null) {
	        trap09.Recycle();
	    }
	    if(trap10 != null) {
	        trap10.Recycle();
	    }
	    if(trap11 != null) {
	        trap11.Recycle();
	    }
	    if(trap12 != null) {
	        trap12.Recycle();
	    }
	    if(trap13 != null) {
	        trap13.Recycle();
	    }
	    if(trap14 != null) {
	        trap14.Recycle();
	    }
        if (trap15 != null) {
            trap15.Recycle();
        }
	}
}
