/*
 * Decides the sequence of road pieces a run is built from, as pool tags in NewRoadInfo entries.
 * Awake publishes the single instance in self; each generateNextRoad call fills the caller's list
 * with either a turn piece or a transition from the previous level, then, through getRoad, the
 * body pieces for the current level. Most pickers pass their result through Settings, which
 * advances the shared counters m_step and skillCount, swaps in tutorial pieces early in a run, and
 * flags coins, skills and a treasure. ObjectUtil reads levelChangeCount and m_step to scale its
 * odds, and reset returns the run to level 4.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {
    //定义插点类型 1
    private const int level1 = 500;
    //定义直线类型 2
    private const int level2 = 400;
    //定义终点类型 3
    private const int level3 = 600;
    //定义随机增加长度
    private const int ran_length = 250;

    /// <summary>
    /// Set in Awake; other scripts reach the manager only through this, so the scene should hold
    /// one instance.
    /// </summary>
    public static RoadManager self;

    /// <summary>
    /// Tags per level: turnN starts a stretch when the level is unchanged, firstN, secondN and
    /// thirdN fill it in getRoad. Each matching index field keeps the last pick so a tag is never
    /// drawn twice in a row, which needs at least two entries or the redraw loop never ends.
    /// </summary>
    public string[] turn1;
    public string[] first1;
    public string[] second1;
    public string[] third1;
    private int turn1Index = 0;
    private int first1Index = 0;
    private int second1Index = 0;
    private int third1Index = 0;
    public string[] turn2;
    public string[] first2;
    public string[] second2;
    public string[] third2;
    private int turn2Index = 0;
    private int first2Index = 0;
    private int second2Index = 0;
    private int third2Index = 0;
    public string[] turn3;
    public string[] first3;
    public string[] second3;
    public string[] third3;
    private int turn3Index = 0;
    private int first3Index = 0;
    private int second3Index = 0;
    private int third3Index = 0;
    /// <summary>
    /// Level 4 uses the GameObjects' names as tags; getTurn4 and getNormal4 avoid two indices at
    /// once, so this needs at least three entries.
    /// </summary>
    public GameObject[] turn4;
    /// <summary>
    /// Substituted by Settings while m_step is at most 60, indexed by m_step / 30, so at least
    /// three entries are needed.
    /// </summary>
    public GameObject[] tutorial;

    public int index = 0;
    /// <summary>
    /// Last turn4 picks of getTurn4 and getNormal4; each picker avoids both values.
    /// </summary>
    public int turnIndex = 0;
    public int normalIndex = 0;

    public string[] level1traps;
    public string[] level2traps;
    public string[] level3traps;
    /// <summary>
    /// Closing pieces used when leaving a level, chosen by the old level only: level1to2 after 1,
    /// level2to3 after 2, level3to2 after 3, level4to after 4.
    /// </summary>
    public string level1to2;
    public string level2to3;
    public string level3to2;
    public string level4to;

    /// <summary>
    /// Advanced by Settings per piece, 10 or 30 on level 4, rather than by clock time.
    /// </summary>
    public float m_step; // 整个游戏的时间计数
    /// <summary>
    /// Value of m_step when the current level began; the difference decides when a level change
    /// happens.
    /// </summary>
    public float m_curStep; // 当前滚道的时间计数

    /// <summary>
    /// Levels 1 to 4; reset starts every run on 4.
    /// </summary>
    public int m_curLevel; // 当前滚道
    public int m_preLevel; // 前一个滚道

    /// <summary>
    /// Allows at most one treasure per run; reset re-arms it.
    /// </summary>
    private bool canPutTreasure = false;
    /// <summary>
    /// Flipped by each turn piece, so coin display alternates between stretches.
    /// </summary>
    private bool showCoin = false;
    [HideInInspector]
    public int levelChangeCount = 0;
    /// <summary>
    /// Stretches generated on the current level since entering it; getRoad takes it modulo 4 or 5
    /// to vary the layout.
    /// </summary>
    private int curStreet = 0;

    void Awake() {
        self = this;
        // Running reset here makes the first run start from the same state as a restart.
        reset();
    }

    public void reset() {
        // Stopping by name only affects a coroutine started with the string form of
        // StartCoroutine.
        StopCoroutine("checkVersion");
        skillCount = 0;
        canPutTreasure = true;
        showCoin = false;
        m_step = 0;
        m_curStep = 0;
        // Starting on level 4 means the first call without a level change adds a turn4 and a
        // normal4 piece.
        m_curLevel = 4;
        levelChangeCount = 1;
        curStreet = 0;
    }

    public void generateNextRoad(List<NewRoadInfo> _infos) {
        int offset = 0;
        m_preLevel = m_curLevel;
        // When isPayVersion is not 1, a level change comes 100 steps sooner and always goes to
        // level 3.
        if (isPayVersion != 1) {
            offset = 100;
        } else {
            offset = 0;
        }
        // Example: with isPayVersion 1 and m_curStep 0, the change happens on the first call where
        // m_step has reached 250.
        if (m_step - m_curStep >= ran_length - offset) {
            m_curStep = m_step;
            // 随机生成下一段滚道
            if (isPayVersion != 1) {
	            // If the level is already 3 this counts as no change, and curStreet keeps growing.
	            m_curLevel = 3;
			} else {
	            // Redrawn from 1..4 until it differs, so this branch always changes the level.
	            do {
                    m_curLevel = Random.Range(1, 5);
                } while (m_preLevel == m_curLevel);
			}
        }
        //进入新的滚道
        if (m_preLevel != m_curLevel) {
            levelChangeCount++;
            curStreet = 0;
        } else {
            curStreet++;
        }
        // Staying adds one turn piece, two on level 4; changing adds the old level's closing
        // piece, the shared connector and the entry for the new level, e.g. from 2 to 3 it adds
        // level2to3, scene_connect, scene_to3.
        switch (m_curLevel) {
                // ****************************************第一种类型滚道********************************************
            case 1:
                // default covers staying on level 1, since each other previous level has its own
                // case.
                switch (m_preLevel) {
                    default:
                        _infos.Add(getTurn1());
                        break;
                    case 2:
                        _infos.Add(get2connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo1());
                        break;
                    case 3:
                        _infos.Add(get3connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo1());
                        break;
                    case 4:
                        _infos.Add(get4connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo1());
                        break;
                }
                break;
                // ****************************************第二种类型滚道********************************************
            case 2:
                switch (m_preLevel) {
                    default:
                        _infos.Add(getTurn2());
                        break;
                    case 1:
                        _infos.Add(get1connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo2());
                        break;
                    case 3:
                        _infos.Add(get3connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo2());
                        break;
                    case 4:
                        _infos.Add(get4connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo2());
                        break;
                }
                break;
                // ****************************************第三种类型滚道********************************************
            case 3:
                switch (m_preLevel) {
                    default:
                        _infos.Add(getTurn3());
                        break;
                    case 1:
                        _infos.Add(get1connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo3());
                        break;
                    case 2:
                        _infos.Add(get2connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo3());
                        break;
                    case 4:
                        _infos.Add(get4connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo3());
                        break;
                }
                break;
                // ****************************************第四种类型滚道********************************************
            case 4:
                switch (m_preLevel) {
                    default:
                        _infos.Add(getTurn4());
                        _infos.Add(getNormal4());
                        break;
                    case 1:
                        _infos.Add(get1connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo4());
                        break;
                    case 2:
                        _infos.Add(get2connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo4());
                        break;
                    case 3:
                        _infos.Add(get3connect());
                        _infos.Add(getConnect());
                        _infos.Add(getTo4());
                        break;
                }
                break;
        }
        // Body pieces follow the turn or transition; for level 4 getRoad adds none.
        getRoad(_infos);
    }

    /// <summary>
    /// Unless isPayVersion is 1, waits 15 seconds, shows the payment tip with onPayResult as
    /// callback and disables Player until a result arrives.
    /// </summary>
    IEnumerator checkVersion() {
		if (isPayVersion == 1) {
			yield break;
		}
		yield return new WaitForSeconds(15);
		PaymentUtils.self.showPaymentTips(1, onPayResult);
		Player.self.enabled = false;
	}
	
	/// <summary>
	/// Result 1 stores isPayVersion as 1 and resumes play; -1 leaves Player disabled; any other
	/// value, 999 included, restarts the player and shows only the main panel.
	/// </summary>
	void onPayResult(int result) {
		if (result == 999)  {
			Player.self.enabled = true;
			Player.self.Restart();
            PanelManager.self.failPanel.SetActive(false);
            PanelManager.self.pausePanel.SetActive(false);
            PanelManager.self.playPanel.SetActive(false);
            PanelManager.self.mainPanel.SetActive(true);
		} else if (result == 1) {
            Player.self.enabled = true;
			isPayVersion = 1;
		} else if (result != -1) {
		    Player.self.enabled = true;
            Player.self.Restart();
            PanelManager.self.failPanel.SetActive(false);
            PanelManager.self.pausePanel.SetActive(false);
            PanelManager.self.playPanel.SetActive(false);
            PanelManager.self.mainPanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Kept in PlayerPrefs under an MD5Code-encoded key and value, with encoded 0 as default; each
	/// read decodes and runs int.Parse, which throws if the text is not an integer.
	/// </summary>
	public int isPayVersion {
		get  {
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode("isPayVersion"), MD5Code.Encode("0"))));
		}
		set  {
			PlayerPrefs.SetString(MD5Code.Encode("isPayVersion"), MD5Code.Encode("" + value));
		}
	}

    /// <summary>
    /// Appends body pieces chosen by curStreet: levels 1 and 2 cycle four patterns, level 3 five,
    /// level 4 none. Example: level 3 with curStreet 6 uses 6 % 5 = 1, giving second, third, first.
    /// </summary>
    public void getRoad(List<NewRoadInfo> _infos) {
        switch (m_curLevel) {
                // ****************************************第一种类型滚道********************************************
            case 1:
                switch (curStreet % 4) {
                    case 0:
                        _infos.Add(getFirst1());
                        _infos.Add(getSecond1());
                        _infos.Add(getSecond1());
                        break;
                    case 1:
                        _infos.Add(getSecond1());
                        break;
                    case 2:
                        _infos.Add(getSecond1());
                        _infos.Add(getThird1());
                        break;
                    case 3:
                        _infos.Add(getSecond1());
                        _infos.Add(getSecond1());
                        _infos.Add(getThird1());
                        break;
                }
                break;
                // ****************************************第二种类型滚道********************************************
            case 2:
                switch (curStreet % 4) {
                    case 0:
                        _infos.Add(getFirst2());
                        _infos.Add(getSecond2());
                        _infos.Add(getSecond2());
                        break;
                    case 1:
                        _infos.Add(getSecond2());
                        _infos.Add(getFirst2());
                        _infos.Add(getSecond2());
                        break;
                    case 2:
                        _infos.Add(getThird2());
                        _infos.Add(getSecond2());
                        _infos.Add(getSecond2());
                        break;
                    case 3:
                        _infos.Add(getFirst2());
                        _infos.Add(getSecond2());
                        break;
                }
                break;
                // ****************************************第三种类型滚道********************************************
            case 3:
                switch (curStreet % 5) {
                    case 0:
                        _infos.Add(getFirst3());
                        _infos.Add(getSecond3());
                        break;
                    case 1:
                        _infos.Add(getSecond3());
                        _infos.Add(getThird3());
                        _infos.Add(getFirst3());
                        break;
                    case 2:
                        _infos.Add(getSecond3());
                        _infos.Add(getSecond3());
                        break;
                    case 3:
                        _infos.Add(getThird3());
                        break;
                    case 4:
                        _infos.Add(getSecond3());
                        break;
                }
                break;
        }
    }

    // 第一段滚道
    private NewRoadInfo getTurn1() {
        // Starting from the last index forces at least one draw and keeps redrawing until the pick
        // differs.
        int ran = turn1Index;
        while (ran == turn1Index) {
            ran = Random.Range(0, turn1.Length);
        }
        turn1Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = turn1[ran];
        Settings(road);
        // Flipped after Settings, so this turn piece keeps the old coin flag and the pieces after
        // it get the new one.
        showCoin = !showCoin;
        return road;
    }
    private NewRoadInfo getFirst1() {
        // Same no-repeat draw as the turn picker, without touching showCoin.
        int ran = first1Index;
        while (ran == first1Index) {
            ran = Random.Range(0, first1.Length);
        }
        first1Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = first1[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getSecond1() {
        int ran = second1Index;
        while (ran == second1Index) {
            ran = Random.Range(0, second1.Length);
        }
        second1Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = second1[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getThird1() {
        int ran = third1Index;
        while (ran == third1Index) {
            ran = Random.Range(0, third1.Length);
        }
        third1Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = third1[ran];
        Settings(road);
        return road;
    }

    // 第二段滚道
    private NewRoadInfo getTurn2() {
        int ran = turn2Index;
        while (ran == turn2Index) {
            ran = Random.Range(0, turn2.Length);
        }
        turn2Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = turn2[ran];
        Settings(road);
        // As on level 1, the flip follows Settings, so it reaches only later pieces.
        showCoin = !showCoin;
        return road;
    }
    private NewRoadInfo getFirst2() {
        int ran = first2Index;
        while (ran == first2Index) {
            ran = Random.Range(0, first2.Length);
        }
        first2Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = first2[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getSecond2() {
        int ran = second2Index;
        while (ran == second2Index) {
            ran = Random.Range(0, second2.Length);
        }
        second2Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = second2[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getThird2() {
        int ran = third2Index;
        while (ran == third2Index) {
            ran = Random.Range(0, third2.Length);
        }
        third2Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = third2[ran];
        Settings(road);
        return road;
    }

    // 第三段滚道
    private NewRoadInfo getTurn3() {
        int ran = turn3Index;
        while (ran == turn3Index) {
            ran = Random.Range(0, turn3.Length);
        }
        turn3Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = turn3[ran];
        Settings(road);
        // As on level 1, the flip follows Settings, so it reaches only later pieces.
        showCoin = !showCoin;
        return road;
    }
    private NewRoadInfo getFirst3() {
        int ran = first3Index;
        while (ran == first3Index) {
            ran = Random.Range(0, first3.Length);
        }
        first3Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = first3[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getSecond3() {
        int ran = second3Index;
        while (ran == second3Index) {
            ran = Random.Range(0, second3.Length);
        }
        second3Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = second3[ran];
        Settings(road);
        return road;
    }
    private NewRoadInfo getThird3() {
        int ran = third3Index;
        while (ran == third3Index) {
            ran = Random.Range(0, third3.Length);
        }
        third3Index = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = third3[ran];
        Settings(road);
        return road;
    }

    // 第四段滚道
    private NewRoadInfo getTurn4() {
        // Avoids both the last turn and last normal picks, then records the turn; with getNormal4
        // following, the two level 4 pieces of one stretch never share a tag.
        int ran = turnIndex;
        while (ran == turnIndex || ran == normalIndex) {
            ran = Random.Range(0, turn4.Length);
        }
        turnIndex = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = turn4[ran].name;
        Settings(road);
        showCoin = !showCoin;
        return road;
    }
    private NewRoadInfo getNormal4() {
        // Starts from the turnIndex getTurn4 has just set, so the loop always draws at least once.
        int ran = turnIndex;
        while (ran == turnIndex || ran == normalIndex) {
            ran = Random.Range(0, turn4.Length);
        }
        normalIndex = ran;
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = turn4[ran].name;
        Settings(road);
        return road;
    }

    // 连接滚道
    private NewRoadInfo get1connect() {
        // Closing pieces go through Settings, but scene_connect and the scene_to entries below
        // skip it, so they neither advance m_step nor carry coin, skill or treasure flags.
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = level1to2;
        Settings(road);
        return road;
    }
    private NewRoadInfo get2connect() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = level2to3;
        Settings(road);
        return road;
    }
    private NewRoadInfo get3connect() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = level3to2;
        Settings(road);
        return road;
    }
    private NewRoadInfo get4connect() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = level4to;
        Settings(road);
        return road;
    }
    private NewRoadInfo getConnect() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = "scene_connect";
        return road;
    }
    // 跳转滚道
    private NewRoadInfo getTo1() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = "scene_to1";
        return road;
    }
    private NewRoadInfo getTo2() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = "scene_to2";
        return road;
    }
    private NewRoadInfo getTo3() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = "scene_to3";
        return road;
    }
    private NewRoadInfo getTo4() {
        NewRoadInfo road = new NewRoadInfo();
        road.Tag = "scene_to4";
        return road;
    }

    /// <summary>
    /// Steps since the last skill or treasure piece; cleared by reset and by Settings.
    /// </summary>
    private int skillCount = 0;
    /// <summary>
    /// Per-piece bookkeeping shared by all pickers except the connector and entry pieces.
    /// </summary>
    private void Settings(NewRoadInfo nri) {
        // While m_step is at most 60 the drawn tag is replaced: 0..29 uses tutorial[0], 30..59
        // tutorial[1], 60 tutorial[2]; the picker's no-repeat index has already advanced.
        if (m_step <= 60) {
	        nri.Tag = tutorial[(int) (m_step / 30)].name;
	    }
	    // Each piece adds 10 to both counters, 30 on level 4, so level 4 reaches the change
	    // threshold in a third as many pieces.
	    m_step += 10;
        skillCount += 10;
        if (m_curLevel == 4) {
	        m_step += 20;
	        skillCount += 20;
	    }
        nri.ShowCoin = showCoin;
        // Every 200 counted steps one piece gets a skill, e.g. after 20 ordinary pieces or 7 on
        // level 4 (210); the counter restarts at 0, dropping the overshoot.
        if (skillCount >= 200) {
            nri.ShowSkill = true;
            skillCount = 0;
            // Half the time, while no treasure has been placed this run, the skill is replaced by
            // the treasure.
            if (canPutTreasure && Random.Range(0, 100) < 50) {
                canPutTreasure = false;
                nri.ShowTreasure = true;
                nri.ShowSkill = false;
            }
        }
    }
}
