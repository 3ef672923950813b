/*
 * Slides the menu root between two anchor transforms. MoveLeft activates the right panels and the
 * back panel, lerps from the right anchor to the left, then hides the left panels. MoveRight
 * reactivates the left panels, lerps back, then hides the right side and each of its direct
 * children. Both coroutines advance the shared startTime field.
 */
using UnityEngine;
using System.Collections;

public class PanelInOut: MonoBehaviour
{
    public Transform left;
    public Transform right;
    public bool moveLeft;
    public bool moveRight;
    public float startTime;
    public GameObject leftPanels;
    public GameObject rightPanels;
    public GameObject backBookPanel;
    void Awake()
    {
        rightPanels.SetActive(false);
        backBookPanel.SetActive(false);
    }

    void DisablePanels(Transform _trans)
    {
        // Only the direct children of _trans are deactivated; rightPanels itself is hidden just
        // before this is called.
        for (int i = 0, count = _trans.GetChildCount(); i < count; i++)
        {
            _trans.GetChild(i).gameObject.SetActive(false);
        }
    }

    void MoveLeft()
    {
        StartCoroutine(ExecuteMoveLeft());
    }

    IEnumerator ExecuteMoveLeft()
    {
        startTime = 0;
        rightPanels.SetActive(true);
        backBookPanel.SetActive(true);
        while (startTime <= 1.0f)
        {
            // Progress grows by 5 per second, so the slide takes about 0.2 s. A last step above 1
            // is clamped by Vector3.Lerp to the end anchor.
            startTime += Time.deltaTime * 5;
            transform.position = Vector3.Lerp(right.position, left.position, startTime);
            yield return 1;
        }
        // The left panels are hidden only after the slide, so they stay visible while moving out.
        leftPanels.SetActive(false);
    }

    void MoveRight()
    {
        StartCoroutine(ExecuteMoveRight());
    }

    IEnumerator ExecuteMoveRight()
    {
        startTime = 0;
        leftPanels.SetActive(true);
        while (startTime <= 1.0f)
        {
            startTime += Time.deltaTime * 5;
            transform.position = Vector3.Lerp(left.position, right.position, startTime);
            yield return 1;
        }
        rightPanels.SetActive(false);
        backBookPanel.SetActive(false);
        // Closing every child means the sub-panel a button opened is closed the next time the menu
        // slides back.
        DisablePanels(rightPanels.transform);
    }
}
