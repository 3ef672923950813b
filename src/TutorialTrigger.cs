/*
 * Keeps a flag for each tutorialKey in PlayerPrefs through MD5Code, defaulting to 0. Enabling
 * hides the trigger when the flag is 1. Entry while the flag is 0 sets it to 1 and shows the
 * tutorial of this type.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {

		public string tutorialKey;
		public TutorialType type;
		bool teach = false;

		void OnEnable()
		{
				if (int.Parse (MD5Code.Decode (PlayerPrefs.GetString (MD5Code.Encode (tutorialKey), MD5Code.Encode ("0")))) == 1) {
					gameObject.SetActive(false);
				}
		}
		
		void OnTriggerEnter () {
				if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString(MD5Code.Encode(tutorialKey), MD5Code.Encode("0")))) == 0)
				{
						PlayerPrefs.SetString(MD5Code.Encode(tutorialKey), MD5Code.Encode("1"));
						RunningPanel.self.ShowTutorial(type);
				}
		}
}
