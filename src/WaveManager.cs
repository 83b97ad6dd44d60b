/*
 * Shows Waves[0] at start; each nextWave, sent by GameManagerS at kill thresholds, hides the
 * current wave and four scaled seconds later shows the next, unless the last wave was already
 * current.
 */
using UnityEngine;
using System.Collections;

public class WaveManager : MonoBehaviour {
public GameObject[] Waves;
int wav_number;
	// Use this for initialization
	void Start () {
	Waves[wav_number].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void nextWave()
	{
	           Waves[wav_number].SetActive(false);
			   StartCoroutine(ShowNextWave());
	}
	
	  IEnumerator ShowNextWave()
    {
        yield return new WaitForSeconds(4f);
	
     if(wav_number < Waves.Length - 1)
        {
            wav_number ++;

            Waves[wav_number].SetActive(true);
		}
	
	}
}
