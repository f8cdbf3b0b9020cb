/*
 * Wraps one AudioSource for the manager. AddSettings loads the clip, loop and pitch; Play, Pause
 * and Stop run optional DOTween volume fades and report back by id. A non-looping Play schedules
 * OnStop for the clip's natural end. Pause and Stop cancel that timer, so the manager is told
 * once, through OnFinishSound or OnPauseSound.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 
/// 
/// —траницы, посто€нно измен€ют параметры звука.
/// ѕовтор цикла.
/// «вуковых эффектов, таких как" затухани€", "сост€ние".
/// ѕо ту сторону.
/// 
/// 
/// </summary>
public class qSoundObject : MonoBehaviour {

    public AudioSource soundSource;

    private int soundID;

    private float soundVolume;
    private AudioClip soundClip;
    private qSoundManager soundManager;
    private Tweener tween;

    /// <summary>
    /// Falls back to the AudioSource on the same GameObject when none is assigned in the inspector.
    /// </summary>
    private void Awake() {
        if(soundSource == null)
            soundSource = GetComponent<AudioSource>();
    }

    public void AddSettings(qSoundManager manager, int id, AudioClip sound, bool dontDestroy, bool loop, float pitch) {

        soundManager = manager;
        soundID = id;
        soundClip = sound;
        soundSource.clip = sound;
        // Renames the GameObject after the clip, for example "SoundObject shot".
        name = "SoundObject " + sound.name;
        soundSource.loop = loop;
        soundSource.pitch = pitch;
        if (dontDestroy) DontDestroyOnLoad(gameObject);
    }

    public void Play(float fader, float volume) {

        soundVolume = volume;
        // With a fade, the source starts silent and rises to the given volume over fader seconds.
        if (fader > 0) {
            soundSource.volume = 0;
            tween = soundSource.DOFade(volume, fader);
        }
        else {
            soundSource.volume = soundVolume;
        }

        // The end is scheduled from the remaining time at the pitch; for example, a 10 s clip
        // resumed at 4 s ends after 6 s, or after 3 s at pitch 2.
        if(!soundSource.loop) Invoke("OnStop", (soundClip.length - soundSource.time) / soundSource.pitch);


        soundSource.Play();
    }

    public void Pause(float fader) {

        // A running fade, such as Play's fade-in, is killed so it cannot work against the
        // fade-out.
        if (tween != null && tween.IsPlaying())
            tween.Kill();


        if (fader > 0) {
            tween = soundSource.DOFade(0, fader).OnComplete( () => {
                soundSource.Pause();
                OnPause();
            });
            // Cancelled at once, so the natural end cannot report before the fade's completion
            // does.
            CancelInvoke("OnStop");
        }
        else {
            CancelInvoke("OnStop");
            soundSource.Pause();
            OnPause();
        }

    }

    public void Stop(float fader) {

        if (tween != null && tween.IsPlaying())
            tween.Kill();


        if (fader > 0) {
            tween = soundSource.DOFade(0, fader).OnComplete(() => {
                soundSource.Stop();
                OnStop();
            });
            CancelInvoke("OnStop");
        }
        else {
            CancelInvoke("OnStop");
            soundSource.Stop();
            OnStop();
        }
    }


    
    /// <summary>
    /// Reached from the Invoke timer or from Stop; the manager then pools this object.
    /// </summary>
    private void OnStop() {
        soundManager.OnFinishSound(soundID);
    }

    private void OnPause() {
        soundManager.OnPauseSound(soundID);
    }
}
