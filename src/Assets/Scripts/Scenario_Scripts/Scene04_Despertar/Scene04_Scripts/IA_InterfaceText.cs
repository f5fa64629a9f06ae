/*
 * Types a string into a UI Text one character every 0.02 seconds, playing a random word sound per
 * character and, rarely, a brief rewire effect. When typing ends it swaps panels, fades out the
 * intro music, starts the ambient music, plays Panel_Out and triggers the Matt001 event on the
 * GameController's EventManager. Start registers the component with GameManager and caches its
 * AudioSource in the static _ComandoWords.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class IA_InterfaceText : Rewired {

	public Text Interface;
    public static AudioSource _ComandoWords;
    public static AudioClip _SoundMegaGlitchDespertar;

    // Use this for initialization
    void Start ()
    {
        GameManager._IA_Interface = this;
	    _ComandoWords = GetComponent<AudioSource>();
	}

    public void IA_Text(string chain)
    {
        StartCoroutine(WriteChain(chain));
    }

    /// <summary>
    /// Random.Range(0f, 10f) below 0.001 fires Rewire for roughly one character in ten thousand. An
    /// empty chain skips the loop and runs the ending steps at once.
    /// </summary>
    IEnumerator WriteChain(string chain)
    {
        float rand = 0;
        while (chain.Length > 0)
        {
            rand = Random.Range(0f, 10f);
            if (rand < 0.001f)
            {
                StartCoroutine(Rewire());
            }

            int nComandoWords = SoundManager._nComandoWords;
            Interface.text += chain.Substring(0, 1);
            chain = chain.Substring(1, chain.Length - 1);
            if (nComandoWords > 0)
            {
                // Picks among the first _nComandoWords entries; null entries are skipped with no
                // sound.
                int rand2 = Random.Range(0, nComandoWords);
                if (SoundManager._soundComandoWords[rand2])
                {
                    _ComandoWords.clip = SoundManager._soundComandoWords[rand2];
                    _ComandoWords.Play();
                }
            }
            
            yield return new WaitForSeconds(0.02f);
        }
        transform.GetChild(0).gameObject.SetActive(false);
        transform.parent.GetChild(0).gameObject.SetActive(true);
        StartCoroutine(FundidoCanal1());
        if (SoundManager._AmbientMusic)
        {
            SoundManager._AmbientMusic.Play();
        }
        GetComponent<Animator>().Play("Panel_Out");

        GameObject.FindGameObjectWithTag("GameController").GetComponent<EventManager>().NextEvent("Matt001");
    }

    IEnumerator FundidoCanal1()
    {
        // Volume drops by the frame's deltaTime each frame, so the fade takes about one second
        // before the source stops and its volume is reset to 0.8.
        float alpha = 1;
        while (alpha >= 0)
        {
            SoundManager._IntroMusicCanal1.volume = alpha;
            yield return null;
            alpha -= Time.deltaTime;
        }
        SoundManager._IntroMusicCanal1.Stop();
        SoundManager._IntroMusicCanal1.volume = 0.8f;
    }

    public void ActivateGlitch()
    {
        Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>().enabled = true;
    }

    public void DesactivateGlitch()
    {
        Camera.main.GetComponent<CameraFilterPack_FX_Glitch1>().enabled = false;
    }

    IEnumerator Rewire()
    {
        // Calls the inherited ActivateRewire, waits 0.1 s, then DesactivateRewire.
        ActivateRewire();
        yield return new WaitForSeconds(0.1f);
        DesactivateRewire();
    }

    public void ActivateMegaGlitchDespertar()
    {
        // Needs a MegaGlitchSound instance to have started, or GetMegaGlitchSound returns null.
        MegaGlitchSound.GetMegaGlitchSound().Launch(MegaGlitchSound.GlitchDespertar);
    }
}
