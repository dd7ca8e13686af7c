/*
 * Runs a race round: a slow-motion 3-2-1-GO countdown starts the clock, Update counts sure down
 * and shows it, and reaching zero runs Finish, which hides the driving UI and shows finalObje.
 * Escape switches between Pause, which freezes time, and Resume, which plays a short countdown
 * again. MainMenu and Retry restore normal time and load a scene. The clock stays stopped until
 * animasyonBitir is set, which happens when a countdown is started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class geriSayim : MonoBehaviour
{
	public TextMesh i;

	public AudioClip ses1;

	public AudioClip ses2;

	public bool animasyonBitir;

	public GameObject animasyonCamera;

	public GameObject arabaCamera;

	public float sure = 180f;

	public TextMesh sureYazi;

	public GameObject OyunButtonlar;

	public GameObject PauseButtonlar;

	public GameObject arabaSesler;

	public GameObject ustBar;

	public GameObject finalObje;

	public GameObject Son10Saniye;

	public GameObject loading;

	public bool reklamAc = true;

	public bool tusBasildi;

	public virtual IEnumerator Finish()
	{
		// At a scale of 0.1, the 0.3 s wait gives about three real seconds of slow motion before
		// the end screen.
		Time.timeScale = 0.1f;
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1f;
		ustBar.SetActive(false);
		OyunButtonlar.SetActive(false);
		PauseButtonlar.SetActive(false);
		arabaSesler.SetActive(false);
		finalObje.SetActive(true);
	}

	public virtual IEnumerator Start()
	{
		// Resets the time scale, since Pause leaves it at zero. If animasyonBitir is already set,
		// the countdown waits for geriSayimButton instead.
		Time.timeScale = 1f;
		yield return new WaitForSeconds(0f);
		if (!animasyonBitir)
		{
			StartCoroutine(geriSayimBaslat());
			animasyonBitir = true;
		}
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
			// tusBasildi latches the key so that holding Escape acts only once, and it clears on
			// release. Pausing is blocked once the final screen shows.
			if (!tusBasildi && !finalObje.active)
			{
				tusBasildi = true;
				if (OyunButtonlar.active == enabled)
				{
					Pause();
				}
				else
				{
					StartCoroutine(Resume());
				}
			}
		}
		else if (tusBasildi)
		{
			tusBasildi = false;
		}
		// Setting sure to -10 moves it out of this band, so Finish starts only once.
		if (sure <= 0f && sure > -5)
		{
			sure = -10f;
			StartCoroutine(Finish());
		}
		else if (sure > 0f)
		{
			if (animasyonBitir)
			{
				sure -= Time.deltaTime;
				// Rounds to whole seconds, so 179.6 shows as 180.
				sureYazi.text = string.Format("{0:0.}", sure) + " second";
			}
			// Son10Saniye shows only while between 9 and 12 seconds remain.
			if (sure < 12 && sure > 9)
			{
				Son10Saniye.SetActive(true);
			}
			else
			{
				Son10Saniye.SetActive(false);
			}
		}
		if (sure <= 5 && reklamAc)
		{
			reklamAc = false;
		}
	}

	public virtual void geriSayimButton()
	{
		animasyonBitir = true;
		StartCoroutine(geriSayimBaslat());
	}

	public virtual IEnumerator geriSayimBaslat()
	{
		// WaitForSeconds uses scaled time, so at 0.1 each 0.1 s wait lasts about one real second.
		Time.timeScale = 0.1f;
		animasyonCamera.SetActive(false);
		arabaCamera.SetActive(true);
		i.text = string.Empty;
		yield return new WaitForSeconds(0.1f);
		i.text = "3";
		GetComponent<AudioSource>().PlayOneShot(ses2);
		yield return new WaitForSeconds(0.1f);
		i.text = "2";
		GetComponent<AudioSource>().PlayOneShot(ses2);
		yield return new WaitForSeconds(0.1f);
		i.text = "1";
		GetComponent<AudioSource>().PlayOneShot(ses2);
		yield return new WaitForSeconds(0.1f);
		i.text = "GO GO GO";
		GetComponent<AudioSource>().PlayOneShot(ses1);
		// Normal speed returns at GO, and the text clears one second later.
		Time.timeScale = 1f;
		yield return new WaitForSeconds(1f);
		i.text = string.Empty;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public virtual void Pause()
	{
		ustBar.SetActive(false);
		OyunButtonlar.SetActive(false);
		PauseButtonlar.SetActive(true);
		arabaSesler.SetActive(false);
		// A scale of zero makes deltaTime zero, so the clock in Update halts.
		Time.timeScale = 0f;
	}

	public virtual IEnumerator Resume()
	{
		// Before a countdown has been started, Resume restores the UI but leaves time at 0.1.
		if (animasyonBitir)
		{
			Time.timeScale = 0.1f;
			arabaSesler.SetActive(true);
			OyunButtonlar.SetActive(true);
			PauseButtonlar.SetActive(false);
			ustBar.SetActive(true);
			i.text = "3";
			GetComponent<AudioSource>().PlayOneShot(ses2);
			yield return new WaitForSeconds(0.1f);
			i.text = "2";
			GetComponent<AudioSource>().PlayOneShot(ses2);
			yield return new WaitForSeconds(0.1f);
			i.text = "1";
			GetComponent<AudioSource>().PlayOneShot(ses2);
			yield return new WaitForSeconds(0.1f);
			i.text = "go";
			GetComponent<AudioSource>().PlayOneShot(ses2);
			Time.timeScale = 1f;
			yield return new WaitForSeconds(1f);
			i.text = string.Empty;
		}
		else
		{
			arabaSesler.SetActive(true);
			OyunButtonlar.SetActive(true);
			PauseButtonlar.SetActive(false);
			Time.timeScale = 0.1f;
		}
	}

	public virtual void MainMenu()
	{
		Time.timeScale = 1f;
		finalObje.SetActive(false);
		arabaSesler.SetActive(false);
		OyunButtonlar.SetActive(false);
		PauseButtonlar.SetActive(false);
		ustBar.SetActive(false);
		loading.SetActive(true);
		Application.LoadLevel("lobby");
	}

	public virtual void Retry()
	{
		Time.timeScale = 1f;
		finalObje.SetActive(false);
		arabaSesler.SetActive(false);
		OyunButtonlar.SetActive(false);
		PauseButtonlar.SetActive(false);
		ustBar.SetActive(false);
		loading.SetActive(true);
		Application.LoadLevel(Application.loadedLevel);
	}
}
