/*
 * On Start, plays the static _LaserFondoSound clip through inherited Play.
 */
using UnityEngine;

public class LaserFondoSound : AnimSoundScript
{
   
    public static AudioClip _LaserFondoSound;

    
    void Start()
    {
        Play(_LaserFondoSound);
    }
}
