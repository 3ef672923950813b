/*
 * Wraps one character model's legacy Animation clips and AudioSources so Player can switch poses
 * with simple play calls. Clip names come from inspector strings. Awake tunes the run and jump
 * clips, and each frame the book object is shown only while the idle clip plays. The ragdoll
 * methods swap the live model for a spawned ragdoll and back, and ChangeClothes replaces the cloth
 * texture.
 */
using UnityEngine;

public class ModelControl : MonoBehaviour 
{
	public string runName;
	public string jumpName;
	public string slipeName;
	public string skateName;
	public string idleName;
	public string headName;
	public string anryName;
	
	public AudioSource hitWallSound;
	public AudioSource slideSound;
	public AudioSource fallSound;
	public AudioSource runSound;
	public AudioSource jumpSound;

	public GameObject book;

	public GameObject ragdollPrefab;

	private GameObject ragdoll;

	public Texture2D[] clothes;

	public Transform clothTrans;

	public Animation ani;

	void Awake()
	{
		// Each clip name field must name an existing clip on ani, since Awake indexes the clips by
		// name.
		ani[runName].speed = 1.2f;
		// ClampForever holds the last jump frame after the clip ends instead of looping, and the
		// 0.3 speed stretches the clip out.
		ani[jumpName].wrapMode = WrapMode.ClampForever;
		ani[jumpName].speed = 0.3f;
	}

	void Update()
	{
		if(book == null)
		{
			return;
		}
		if(!ani.IsPlaying(idleName))
		{
			book.SetActive(false);
		}
		else
		{
			book.SetActive(true);
		}
	}

	public void playRun()
	{
		ani.Play(runName);
		// Player calls this every physics step, so the guard keeps the looping run sound from
		// restarting.
		if(!runSound.isPlaying)
		{
			runSound.Play();
		}
	}

	public void playJump()
	{
		ani.Play(jumpName);
		if(runSound.isPlaying)
		{
			runSound.Stop();
		}
	}

	public void playSlide()
	{
		ani.Play(slipeName);
		if(runSound.isPlaying)
		{
			runSound.Stop();
		}
		if(!slideSound.isPlaying)
		{
			slideSound.Play();
		}
	}
	public void playSkate()
	{
		ani.Play(skateName);
	}

	public void playIdle()
	{
		ani.Play(idleName);
	}

	public void PlayHead()
	{
		ani.Play(headName);
	}

	public void PlayAngry()
	{
		ani.Play(anryName);
	}

	public void StopPlay()
	{
		ani.Stop();
	}

	public void HitWallSound()
	{
		if(hitWallSound.isPlaying)
		{
			return;
		}
		hitWallSound.Play();
	}

	public void JumpSound()
	{
		jumpSound.Play();
	}

	public void FallSound()
	{
		if(!fallSound.isPlaying)
		{
			fallSound.Play();
		}
	}

	public void EnableRagdoll()
	{
		gameObject.SetActive(false);
		// The model is hidden and the ragdoll is spawned at its pose, and the reference is kept so
		// DisableRagdoll can destroy it.
		ragdoll = (GameObject)Object.Instantiate(ragdollPrefab,transform.position,transform.rotation);
	}

	public void DisableRagdoll()
	{
		gameObject.SetActive(true);
		playIdle();
		// The null check lets this run safely from Init even when no ragdoll was ever spawned.
		if(ragdoll != null)
		{
			Object.Destroy(ragdoll);
			ragdoll = null;
		}
	}

	public void ChangeClothes(int index)
	{
		// sharedMaterial changes the material shared by every renderer that uses it, not a
		// per-object copy, and index must fall within clothes.
		clothTrans.renderer.sharedMaterial.SetTexture("_MainTex",clothes[index]);
	}

}
