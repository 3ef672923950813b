/*
 * Describes one road piece by its m_start and m_end transforms and forwards show requests to the
 * ObjectUtil on the same object. translateToParentPosition gives the root position that puts
 * m_start on a given point, and m_end then gives where and how the next piece attaches.
 */
using UnityEngine;

public class RoadUtil : MonoBehaviour {
    public delegate void RecycleObjects();
    public RecycleObjects m_recycleObjectDelegate;

    private ObjectUtil objUtil;

    void Awake() {
        objUtil = this.GetComponent<ObjectUtil>();
    }

    void Start() {
        m_recycleObjectDelegate += recycle;
    }

    public Vector3 translateToParentPosition(Vector3 v) {
	    return v - m_start.position + transform.position;
	}
	
	public Vector3 getNextPosition() {
	    return m_end.position;
	}
	
	public Quaternion getNextRotation() {
	    return m_end.rotation;
	}

    public void ShowCoin(bool flag) {
        objUtil.ShowCoins(flag);
    }

    public void ShowSkill(bool flag) {
        objUtil.ShowSkill(flag);
    }

    public void ShowTreasure(bool flag) {
        objUtil.ShowTreasure(flag);
    }

    public void ShowTrap() {
        objUtil.ShowTrap();
    }

    public Transform m_start;
    public Transform m_end;
    
    private void recycle() {

	}
}
