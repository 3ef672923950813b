/*
 * Runs the intro that plays before a run. OnEnable parks Santa and the other characters at their
 * anchors and freezes StartAnimation on frame 0, keeping startCamera at depth -1. StartAnimation()
 * shows the chosen character, raises the camera depth and plays the clip. SantaReady or
 * OtherCharacterReady then hands control to the player, the follow camera and the running panel.
 * Which of the two does so depends on whether CharacterIndex is 9, the Santa case. DirectStart
 * performs that hand-off without playing the clip.
 */
using UnityEngine;

public class StartManager : MonoBehaviour {

    public static StartManager self;
    public Transform otherTrans;
    public Transform santaTrans;

    public GameObject[] otherCharacters;
    public GameObject santaClause;
    public Camera startCamera;

    public GameObject gift;
    private ModelControl santaController;
    private ModelControl otherCharacterController;
    void Awake()
    {
        self = this;
    }
    void OnEnable()
    {
        // startCamera stays at depth -1 until StartAnimation raises it to 0.1.
        startCamera.depth = -1;
        for (int i=0;i<otherCharacters.Length;i++)
        {
            otherCharacters[i].transform.parent = otherTrans;
            otherCharacters[i].transform.localPosition = Vector3.zero;
            otherCharacters[i].SetActive(false);
        }
        santaClause.transform.parent = santaTrans;
        santaClause.transform.localPosition = Vector3.zero;
        santaClause.transform.localRotation = Quaternion.identity;
        santaClause.GetComponent<ModelControl>().ChangeClothes(1);

        santaClause.SetActive(true);
        gift.SetActive(true);
        animation.Play("StartAnimation");
        // Setting speed 0 and time 0 after Play holds the clip on its first frame.
        animation["StartAnimation"].speed = 0;
        animation["StartAnimation"].time = 0;
    }

    void ChangeCharacter()
    {
        // Only the character at index is activated, and its controller is cached. An index at or
        // past the array length, such as 9 with five characters, activates none in the loop, so
        // element 0 is used instead. A negative index activates none and leaves the controller
        // unchanged.
        int index = PersistValues.self.CharacterIndex;
        for (int i = 0; i < otherCharacters.Length; i++)
        {
            otherCharacters[i].SetActive(i == index);
            if (i == index)
                otherCharacterController = otherCharacters[i].GetComponent<ModelControl>();
        }
        if (index>=otherCharacters.Length)
        {
            otherCharacters[0].SetActive(true);
            otherCharacterController = otherCharacters[0].GetComponent<ModelControl>();
        }
    }


    public void StartAnimation()
    {
        for (int i = 0; i < otherCharacters.Length; i++)
        {
            otherCharacters[i].transform.parent = otherTrans;
            otherCharacters[i].transform.localPosition = Vector3.zero;
            otherCharacters[i].transform.localRotation = Quaternion.identity;
        }
        ChangeCharacter();

        santaClause.transform.parent = santaTrans;
        santaClause.transform.localPosition = Vector3.zero;
        santaClause.transform.localRotation = Quaternion.identity;
        // santaController is assigned only here, so the Santa animation methods below need
        // StartAnimation to have run first.
        santaController = santaClause.GetComponent<ModelControl>();

        // The depth goes from -1 to 0.1, and the clip restarts from time 0 at normal speed.
        startCamera.depth = 0.1f;
        animation["StartAnimation"].time = 0;
        animation["StartAnimation"].speed = 1;
        animation.Play("StartAnimation");
    }

    void HideGifts()
    {
        gift.SetActive(false);
    }

    void SantaReady()
    {
        // Index 9 means Santa is the runner, so only this method ends the intro in that case.
        if (PersistValues.self.CharacterIndex==9)
        {
            animation.Stop();
            Player.self.SetModel(PersistValues.self.CharacterIndex);
            smoothfollow.self.StartRun();
            startCamera.depth = -1;
            PanelManager.self.ShowRunningPanel();
        }
    }

    void OtherCharacterReady()
    {
        if (PersistValues.self.CharacterIndex !=9)
        {
            animation.Stop();
            Player.self.SetModel(PersistValues.self.CharacterIndex);
            smoothfollow.self.StartRun();
            startCamera.depth = -1;
            PanelManager.self.ShowRunningPanel();
        }
        else
        {
            // In the Santa case, the fallback character from ChangeCharacter is hidden instead of
            // starting a run.
            otherCharacterController.gameObject.SetActive(false);
        }
    }

    void SantaHeadAnimation()
    {
        santaController.PlayHead();
    }

    void SantaAngryAnimation()
    {
        santaController.PlayAngry();
    }

    void SantaRun()
    {
        santaController.playRun();
    }

    void CharacterRun()
    {
        // otherCharacterController is set by ChangeCharacter, which StartAnimation calls.
        otherCharacterController.playRun();
    }

    /// <summary>
    /// ChangeCharacter runs first so that otherCharacterController exists before
    /// OtherCharacterReady may hide it. Of the two ready calls, exactly one performs the hand-off,
    /// chosen by whether the index is 9.
    /// </summary>
    public void DirectStart()
    {
        ChangeCharacter();
        SantaReady();
        OtherCharacterReady();
    }
}
