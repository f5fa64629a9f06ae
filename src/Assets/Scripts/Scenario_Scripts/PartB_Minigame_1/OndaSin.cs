/*
 * Runs a wave-matching minigame. The player turns two dials, or uses the Vertical and Horizontal
 * axes, to change the amplitude and pulse of a sine wave drawn by a LineRenderer until both fall
 * inside a target window. Every change to Amplitude or Pulse redraws the line, and
 * recalcularSonido reschedules a repeating beep whose interval shrinks as the values near the
 * target. While the values stay in the window, Power is true, the _SoundBarraCarga clip plays and
 * the Supply coroutine fills EnergySupply; leaving the window pauses both. Launch starts the beeps
 * and the bar, and the static clips and sources must be assigned before Start and Update run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class OndaSin : MonoBehaviour {

    public Transform AnchoRotation;
    public Transform AltoRotation;
    /// <summary>
    /// Clips and channels are static, so one assignment is shared by every instance: _Canal plays
    /// dial clicks, _Canal2 plays _SoundBarraCarga and _Canal3 plays _SoundOndaAcertada.
    /// </summary>
    public static AudioClip _SoundGirarBoton;
    public static AudioClip _SoundPitidito;
    public static AudioClip _SoundOndaAcertada;
    public static AudioClip _SoundBarraCarga = null;
	public static AudioSource _Canal;
	public static AudioSource _Canal2;
    public static AudioSource _Canal3;

  
    /// <summary>
    /// Starting values 3.7 and 100.025 lie outside the target window, so the wave starts unmatched.
    /// </summary>
    private float amplitude = 3.7f;
    private float pulse = 100.025f;
    private float _Signal;
    public float _PhaseAngle;
    private LineRenderer _Line;
    private AudioSource sound;
    private float Cooldown = 2.0f;
    /// <summary>
    /// Target centre, pulse 99.8 and amplitude 1.6, both inside the window tested in Update; only
    /// the beep interval reads these.
    /// </summary>
    private float pulseR = 99.8f;
    private float AmpliR = 1.6f;
    public Image EnergySupply;
    private bool Power;
    private Transform ButtonSelected;
    /// <summary>
    /// Angle of the last dial step, shared by both dials; starts at 180 degrees.
    /// </summary>
    private float currentValue = 180f;
    public static bool win;
    private int AnchoRound = 1;
    private int AltoRound = 1;
    private Vector3 startPosition;
    public Animator LedAnim;
    public float rotation;

    /// <summary>
    /// Setting either property redraws the wave through RightSignal, so _Line must already be set.
    /// </summary>
    public float Amplitude
    {
        get { return amplitude; }
        set
        {
            amplitude = value;
            RightSignal();
        }
    }

    public float Pulse
    {
        get { return pulse; }
        set
        {
            pulse = value;
            RightSignal();
        }
    }

    // Use this for initialization
    void Start () {

        // _Line is fetched before RightSignal, which writes to it.
        _Line = GetComponent<LineRenderer>();
        RightSignal();
        sound = GetComponent<AudioSource>();
        sound.clip = _SoundPitidito;
        if (_Canal)
        {
            _Canal.loop = false;
            _Canal.volume = 1f;
        }

    }
    /// <summary>
    /// Beeps begin at the initial 2 s interval until the first recalcularSonido call changes it.
    /// </summary>
    public void Launch()
    {
        InvokeRepeating("PlaySound", Cooldown, Cooldown);
        StartCoroutine(Supply());
    }
    void PlaySound()
    {
        // Beeps and plays the LED animation only while the wave is unmatched.
        if (!Power)
        {
            sound.Play();
            LedAnim.Play("LedOn");
        }
       


    }
    // Update is called once per frame
    void Update()
    {
        // The window is exclusive: pulse strictly between 99.6 and 99.9, amplitude strictly
        // between 1.4 and 1.7. The !Power test makes the success sound and the charge start run
        // once per entry, not every frame.
        if (Pulse < 99.9f && Pulse > 99.6f && Amplitude < 1.7f && Amplitude  > 1.4f && !Power)
        {
            win = true;
            _Canal3.clip = _SoundOndaAcertada;
            _Canal3.Play();
            sound.Stop();
            //Pausada no suena (isPlaying es false): se reanuda si ya tiene la carga
            if (_Canal2.clip == _SoundBarraCarga)
            {
                _Canal2.UnPause();
            } else
            {
                _Canal2.clip = _SoundBarraCarga;
                _Canal2.Play();
            }
            Power = true;
           
        }
        else if (!(Pulse < 99.9f && Pulse > 99.6f && Amplitude < 1.7f && Amplitude > 1.4f))
        {
            Power = false;
            _Canal2.Pause();
            sound.clip = _SoundPitidito;
        }

        //KEYBOARD
        if (Input.GetAxisRaw("Vertical") != 0)
        {
            // Vertical wins over Horizontal in the same frame; amplitude moves 0.1 per frame and
            // is clamped, pulse moves 0.01 per frame with no clamp.
            Amplitude = Mathf.Clamp(Amplitude + Input.GetAxisRaw("Vertical")/10, -3.8f, 3.8f);
            recalcularSonido();
        }
        else if (Input.GetAxisRaw("Horizontal") != 0)
        {
            Pulse = Pulse + Input.GetAxisRaw("Horizontal")/100;
            recalcularSonido();
        }

        //MOUSE
        if (Input.GetMouseButtonDown(0))
        {
            TakeButton(); // Tomamos el boton
        }
        else if (Input.GetMouseButtonUp(0))
        {
            ButtonSelected = null;
        }

        // ButtonSelected stays set from mouse-down to mouse-up, so the dial follows the cursor
        // while the button is held.
        if (ButtonSelected)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 direction = mousePosition - ButtonSelected.position;
            direction.Normalize();
            // Angle of the knob-to-cursor vector; the +90 turns the knob so its top faces the
            // cursor.
            float angle = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg;
            ButtonSelected.rotation = Quaternion.Euler(0,0,angle + 90);
            //Giro mas corto desde el ultimo valor, tambien al pasar por 0/360
            float giro = Mathf.DeltaAngle(currentValue, ButtonSelected.eulerAngles.z);

            if (ButtonSelected.name == "Ancho")
            {
                

                // Each frame with any net turn moves the value one fixed step, however large the
                // turn. E.g. from 350 to 10 degrees DeltaAngle gives +20, so pulse rises 0.01,
                // clamped to 99.7–100.35.
                if (giro > 0)
                {
                    GirarButtonSound();
                    Pulse = Mathf.Clamp(Pulse + 0.01f, 99.7f, 100.35f);
                    recalcularSonido();
                    currentValue = ButtonSelected.eulerAngles.z;
                }
                else if (giro < 0)
                {
                    GirarButtonSound();
                    Pulse = Mathf.Clamp(Pulse - 0.01f, 99.7f, 100.35f);
                    recalcularSonido();
                    currentValue = ButtonSelected.eulerAngles.z;
                }
                
            }
            else if (ButtonSelected.name == "Alto")
            {
               

                if (giro > 0)
                {
                    GirarButtonSound();
                    
                    // Amplitude steps 0.1 per turning frame, clamped to ±3.8.
                    Amplitude = Mathf.Clamp(Amplitude + 0.1f, -3.8f, 3.8f);
                    recalcularSonido();
                    currentValue = ButtonSelected.eulerAngles.z;
                }
                else if (giro < 0)
                {
                    GirarButtonSound();
                    Amplitude = Mathf.Clamp(Amplitude - 0.1f, -3.8f, 3.8f);
                    recalcularSonido();
                    currentValue = ButtonSelected.eulerAngles.z;
                }
            }
        }
    }

    void TakeButton()
    {
        // A zero-direction 2D raycast returns the collider under the cursor point; any collider is
        // taken, but only those named Ancho or Alto change values.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (hit.collider)
        {
            ButtonSelected = hit.collider.transform;
        }
    }

    void recalcularSonido()
    {
        // Half the summed distances from the target, capped at 2 s. E.g. the initial 100.025 and
        // 3.7 give 0.225/2 + 2.1/2 = 1.1625 s between beeps.
        Cooldown = Mathf.Abs(pulseR - pulse) / 2 + Mathf.Abs(AmpliR - amplitude) / 2;
        if (Cooldown > 2.0f)
        {
            Cooldown = 2.0f;
        }
        // Cancelling first keeps a single repeating beep schedule.
        CancelInvoke("PlaySound");
        InvokeRepeating("PlaySound", Cooldown, Cooldown);
    }

    float GetSignal(float _Time)
    {
        // The result is also kept in _Signal.
        _Signal = Amplitude * Mathf.Sin(Pulse * _Time + _PhaseAngle);
        return _Signal;
    }

    void RightSignal()
    {
        // Index 0 stays at the origin; points 1–49 sit at x = 0.5 to 24.5 in steps of 0.5.
        Vector3[] points = new Vector3[50];
        float x = 0;
        for ( int i = 1; i < 50; i++)
        {
            x += 0.5f;
            points[i] = new Vector3(x, GetSignal(x), 0);
        }
        _Line.SetPositions(points);

    }
    IEnumerator Supply()
    {
        bool stop = false;
        while (!stop)
        {
            // The bar fills only while Power is true and waits here whenever the wave is off
            // target.
            yield return new WaitUntil(() => Power);

            // Image clamps fillAmount to 1, so 0.003 steps reach exactly 1 after about 334 passes;
            // then _CheckGenerator is cleared and the loop ends.
            if (EnergySupply.fillAmount == 1)
            {
                EventManager._CheckGenerator = false;
                stop = true;
            }
            EnergySupply.fillAmount += 0.003f;
        }
      
    }

    void GirarButtonSound()
    {
        // Assigning the clip and playing restarts _Canal, so fast turning retriggers the click.
        _Canal.clip = _SoundGirarBoton;
        _Canal.Play();
    }

    

}
