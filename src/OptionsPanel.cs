/*
 * Settings screen. On enable the two sliders load the persisted music and effect volumes, and each
 * slider change writes its value back to PersistValues. OpenHomeWeb logs the stored home-page URL
 * and opens it.
 */
using UnityEngine;

public class OptionsPanel : MonoBehaviour {
    public UISlider musicSilder;
    public UISlider effectSlider;

	void OpenHomeWeb()
	{
        Debug.Log("open home page " + PersistValues.self.HomePageURL);
		Application.OpenURL(PersistValues.self.HomePageURL);
	}

    void OnEnable()
    {
        // Loading on every enable means the sliders reflect values changed anywhere since the last
        // visit.
        musicSilder.sliderValue = PersistValues.self.MusicVolumn;
        effectSlider.sliderValue = PersistValues.self.EffectVolumn;
    }

    void OnEffectChange(float vol)
    {
        PersistValues.self.EffectVolumn = vol;
    }

    void OnMusicChange(float vol)
    {
        PersistValues.self.MusicVolumn = vol;
    }
}
