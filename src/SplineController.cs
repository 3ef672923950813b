/*
 * A smooth curve (Catmull-Rom) through this object's child transforms, taken in name order. t runs
 * from 0 to 1 over the whole curve; duration is the time getPointAtTime takes from end to end.
 * endPointsMode says how the ends are handled, orientationMode whether the rotation comes from the
 * nodes or follows the curve, and wrapMode whether time past the end stops or loops.
 */
using UnityEngine;
using System.Collections;

public class SplineController : MonoBehaviour {
	public float duration = 10;
	public eEndPointsMode endPointsMode = eEndPointsMode.AUTO;
	public eOrientationMode orientationMode = eOrientationMode.NODE;
	public eWrapMode wrapMode = eWrapMode.ONCE;

	private const int lengthSteps = 16;
	private Vector3[] points;
	private Quaternion[] rotations;
	private int segmentCount;
	private float[] lengths;

	/// <summary>
	/// Rebuilds the curve from the nodes where they stand now. byLength true spaces t by distance
	/// along the curve, so equal steps of t are equal distances (coins, a trap at a steady pace);
	/// false gives every stretch between two nodes the same share of t, so the nodes set the pace.
	/// </summary>
	public void Setup(bool byLength) {
		Transform[] nodes = new Transform[transform.GetChildCount()];
		for (int i = 0; i < nodes.Length; i++) {
			nodes[i] = transform.GetChild(i);
		}
		System.Array.Sort(nodes, new GameObjectNameComparer());
		int n = nodes.Length;
		int[] order;
		switch (endPointsMode) {
			case eEndPointsMode.AUTOCLOSED:
				order = new int[n + 3];
				for (int i = 0; i < order.Length; i++) {
					order[i] = (i - 1 + n) % n;
				}
				break;
			case eEndPointsMode.EXPLICIT:
				order = new int[n];
				for (int i = 0; i < n; i++) {
					order[i] = i;
				}
				break;
			default:
				order = new int[n + 2];
				for (int i = 0; i < order.Length; i++) {
					order[i] = Mathf.Clamp(i - 1, 0, n - 1);
				}
				break;
		}
		points = new Vector3[order.Length];
		rotations = new Quaternion[order.Length];
		for (int i = 0; i < order.Length; i++) {
			points[i] = n > 0 ? nodes[order[i]].position : transform.position;
			rotations[i] = n > 0 ? nodes[order[i]].rotation : transform.rotation;
		}
		segmentCount = Mathf.Clamp(points.Length - 3, 0, points.Length);
		lengths = null;
		if (byLength && segmentCount > 0) {
			lengths = new float[segmentCount * lengthSteps + 1];
			Vector3 previous = getSegmentPoint(0, 0);
			for (int i = 1; i < lengths.Length; i++) {
				Vector3 p = getSegmentPoint((i - 1) / lengthSteps, (float)(((i - 1) % lengthSteps) + 1) / lengthSteps);
				lengths[i] = lengths[i - 1] + Vector3.Distance(previous, p);
				previous = p;
			}
		}
	}

	public Vector3 getPoint(float t) {
		int segment;
		float u;
		locate(t, out segment, out u);
		return getSegmentPoint(segment, u);
	}

	public Quaternion getQuaternion(float t) {
		int segment;
		float u;
		locate(t, out segment, out u);
		if (orientationMode == eOrientationMode.TANGENT) {
			Vector3 ahead = getSegmentPoint(segment, u + 0.01f) - getSegmentPoint(segment, u - 0.01f);
			return Quaternion.LookRotation(ahead, Vector3.up);
		}
		return Quaternion.Lerp(rotations[segment + 1], rotations[segment + 2], u);
	}

	public Vector3 getPointAtTime(float seconds) {
		float t = seconds / duration;
		return getPoint(wrapMode == eWrapMode.LOOP ? Mathf.Repeat(t, 1) : Mathf.Clamp01(t));
	}

	/// <summary>
	/// The segment and the fraction within it for t from 0 to 1.
	/// </summary>
	private void locate(float t, out int segment, out float u) {
		t = Mathf.Clamp01(t);
		segment = 0;
		u = 0;
		if (segmentCount == 0) {
			return;
		}
		if (lengths == null) {
			float s = t * segmentCount;
			segment = Mathf.Clamp((int)s, 0, segmentCount - 1);
			u = s - segment;
			return;
		}
		float distance = t * lengths[lengths.Length - 1];
		int i = 1;
		while (i < lengths.Length - 1 && lengths[i] < distance) {
			i++;
		}
		float part = lengths[i] - lengths[i - 1];
		float step = (i - 1) + (part > 0 ? (distance - lengths[i - 1]) / part : 0);
		segment = Mathf.Clamp((int)(step / lengthSteps), 0, segmentCount - 1);
		u = step / lengthSteps - segment;
	}

	/// <summary>
	/// Catmull-Rom between points[segment + 1] and points[segment + 2].
	/// </summary>
	private Vector3 getSegmentPoint(int segment, float u) {
		if (segmentCount == 0) {
			return points[0];
		}
		Vector3 p0 = points[segment], p1 = points[segment + 1], p2 = points[segment + 2], p3 = points[segment + 3];
		return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
	}
}
