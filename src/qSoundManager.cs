/*
 * Keeps a named catalogue of clip sets and plays them through pooled sound objects. Every static
 * method goes through the single instance that Awake sets. Play picks a random clip, then reuses a
 * pooled object with the same name and clip index or clones the soundObject prefab. It places the
 * object and moves it to the enabled list. Each qSoundObject reports back by id: OnFinishSound
 * moves it from enabled to the pool and parks it inactive under this manager, OnPauseSound moves
 * it to the paused list, and UnPause moves it back. Name lookups act on the first match only.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// ”становка звука в игровой обьект.
/// Извлечение творческого объекта из объектного пула
/// и ее параметры устанавливаютс€ в соответствии с настройками.
/// 
/// —топ.
/// —вободный объект воспроизведение.
/// 
/// </summary>
/// 
public class qSoundManager : MonoBehaviour {

    /// <summary>
    /// When set, Awake keeps the manager across scene loads. DontDestroySoundObjects is passed to
    /// AddSettings on every Play, for new and reused objects alike.
    /// </summary>
    public bool DontDestroyThis = false;
    public bool DontDestroySoundObjects = false;
    /// <summary>
    /// Prefab cloned for each new sound object; Play reads its qSoundObject component.
    /// </summary>
    public GameObject soundObject;

    /// <summary>
    /// Applied to AudioListener.volume in Awake, so it scales all audio, not only this manager's
    /// sounds.
    /// </summary>
    [Range(0f, 1f)]
    public float globalVolume = 1f;


    public List<SoundClass> soundList = new List<SoundClass>();                   //  лассы звуков и звуков играют в этих классах
    /// <summary>
    /// Play, UnPause and the two callbacks move an object between these three lists, removing it
    /// from one before adding it to another.
    /// </summary>
    private List<SoundObjectClass> soundObjectEnable = new List<SoundObjectClass>();         //“екущие звучащие объекты
    private List<SoundObjectClass> soundObjectPool = new List<SoundObjectClass>();           //ќбъекты, которые в насто€щее врем€ не используютс€
    private List<SoundObjectClass> soundObjectPause = new List<SoundObjectClass>();          //ќбъекты на паузе

    private static GameObject root;
    private static qSoundManager instance;

    /// <summary>
    /// Must run before any static call, since every static method dereferences instance; a later
    /// manager's Awake replaces both statics.
    /// </summary>
    private void Awake() {
        instance = this;
        if (DontDestroyThis) DontDestroyOnLoad(gameObject);
        root = gameObject;
        SetGlobalVolume(globalVolume);

    }

    /// <summary>
    /// 
    /// поиск звука в списке
    /// 
    /// </summary>
    private SoundClass GetSoundClass(string soundName) {
        // Returns the first exact match; AddSoundList's duplicate check keeps the names unique.
        for (int i = 0; i < soundList.Count; i++) {
            if (soundList[i].name == soundName)
                return soundList[i];
        }
        return null;
    }


    /// <summary>
    /// 
    /// ”скоренный поиск обьекта в пуле
    /// ѕервый найдет
    /// последний найденный - удал€етс€ и возвращаетс€.
    /// 
    /// </summary>
    private SoundObjectClass GetPoolObject(string soundName, int selectClip) {

        // Name and clip index must both match, so an object made for clip 0 of a sound is never
        // reused when clip 2 is chosen.
        for (int i = 0; i < soundObjectPool.Count; i++) {
            if (soundObjectPool[i].name == soundName && soundObjectPool[i].selectClip == selectClip) {
                SoundObjectClass tmp = soundObjectPool[i];
                soundObjectPool.RemoveAt(i);
                return tmp;
            }
        }
        return null;
    }


    /// <summary>
    /// 
    ///  акое Enable-то идентификатор объекта
    /// дл€ исключена€ другого анализа
    /// 
    /// </summary>
    private SoundObjectClass GetEnableSoundObject(int id, bool isRemove) {
        // The id is the GameObject instance id given in Play, so this finds the object that raised
        // the callback.
        for (int i = 0; i < soundObjectEnable.Count; i++) {
            if (soundObjectEnable[i].id == id) {
                SoundObjectClass tmp = soundObjectEnable[i];
                if(isRemove) soundObjectEnable.RemoveAt(i);
                return tmp;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches by name, so when several copies of one sound are playing, Pause and Stop reach only
    /// the earliest-added one.
    /// </summary>
    private SoundObjectClass GetEnableSoundObject(string soundName, bool isRemove) {
        for (int i = 0; i < soundObjectEnable.Count; i++) {
            if (soundObjectEnable[i].name == soundName) {
                SoundObjectClass tmp = soundObjectEnable[i];
                if (isRemove) soundObjectEnable.RemoveAt(i);
                return tmp;
            }
        }
        return null;
    }

    private SoundObjectClass GetPauseSoundObject(string soundName, bool isRemove) {

        for (int i = 0; i < soundObjectPause.Count; i++) {
            if (soundObjectPause[i].name == soundName) {
                SoundObjectClass tmp = soundObjectPause[i];
                if (isRemove) soundObjectPause.RemoveAt(i);
                return tmp;
            }
        }
        return null;
    }





    public static void AddSoundList(string soundName, AudioClip sound) {
        AddSoundList(soundName, new AudioClip[] { sound });
    }

    public static void AddSoundList(string soundName, AudioClip[] sounds) {
        SoundClass soundC = instance.GetSoundClass(soundName);
        // An existing name keeps its clips; the new set is dropped with a warning.
        if (soundC != null)
            Debug.LogWarning("The element with name '" + soundName + "' exists");
        else {
            soundC = new SoundClass();
            soundC.name = soundName;
            soundC.clips = sounds;
            instance.soundList.Add(soundC);
        }

    }


    /// <summary>
    /// 
    /// ѕроцедуры воспроизведени€ аудио
    /// 
    /// </summary>
    public static void Play(string soundName, bool loop) { // ѕроигрывать звук 2Д музыка пример

        Play(soundName, 0f, 1f, loop, 1f, Vector3.zero, null);
    }

    public static void Play(string soundName, Vector3 position) {  // ѕроигрывать звук 3Д

        Play(soundName, 0f, 1f, false, 1f, position, null);
    }

    /// <summary>
    /// Position zero means the parent's own origin here, because Play applies it as localPosition.
    /// </summary>
    public static void Play(string soundName, Transform parent) { // ѕроигрывать звук с установкой родительского обьекта 3Д

        Play(soundName, 0f, 1f, false, 1f, Vector3.zero, parent);
    }

    public static  void Play(string soundName, float fade = 0f, float volume = 1f, bool loop = false, float pitch = 1f, Vector3 position = new Vector3(), Transform  parent = null) {


        SoundClass soundC = instance.GetSoundClass(soundName);
        if(soundC == null) {
            Debug.LogWarning("'"+ soundName+ "'such element not found");
            return;
        }

        // The integer Range excludes its upper bound, so with 3 clips the index is 0, 1 or 2.
        int selectClip = Random.Range(0, soundC.clips.Length);

        SoundObjectClass soundObjectC = instance.GetPoolObject(soundName, selectClip);
        if(soundObjectC == null) {
            soundObjectC = new SoundObjectClass();
            GameObject tmpSoundObject = (GameObject)Instantiate(instance.soundObject);
            soundObjectC.go = tmpSoundObject;
            soundObjectC.script = tmpSoundObject.GetComponent<qSoundObject>();

            soundObjectC.name = soundName;
            // The GameObject instance id becomes the key that later callbacks use to find this
            // entry.
            soundObjectC.id = tmpSoundObject.GetInstanceID();
            soundObjectC.selectClip = selectClip;


            soundObjectC.script.AddSettings(instance, soundObjectC.id, soundC.clips[selectClip], instance.DontDestroySoundObjects,  loop, pitch);

        }
        else {
            soundObjectC.script.AddSettings(instance, soundObjectC.id, soundC.clips[selectClip], instance.DontDestroySoundObjects,  loop, pitch);

            // Reused objects were deactivated by OnFinishSound, so they are switched back on after
            // their settings are reapplied.
            soundObjectC.go.SetActive(true);
        }


        // Parent is set before localPosition, so the position is relative to the parent, or in
        // world space when parent is null.
        soundObjectC.go.transform.parent = parent;
        soundObjectC.go.transform.localPosition = position;

        // Added before playback starts, so any callback by id can find the object in the enabled
        // list.
        instance.soundObjectEnable.Add(soundObjectC);   

        soundObjectC.script.Play(fade, volume);
    }


    public static void Pause(string soundName, float fade = 0f) {
        // Not removed here: qSoundObject calls OnPauseSound once the pause or its fade completes,
        // and that call moves it.
        SoundObjectClass tmpSoundObject = instance.GetEnableSoundObject(soundName, false);
        if(tmpSoundObject!=null)
            tmpSoundObject.script.Pause(fade);
    }





    public static void UnPause(string soundName, float fade = 0f, float volume = 1f) {
        // Removed from the paused list and re-added to the enabled list here, because no callback
        // does this on resume.
        SoundObjectClass tmpSoundObject = instance.GetPauseSoundObject(soundName, true);
        if (tmpSoundObject != null) {
            tmpSoundObject.script.Play(fade, volume);
            instance.soundObjectEnable.Add(tmpSoundObject);
        }
    }


    public static void Stop(string soundName, float fade = 0f) {
        // The object stays in the enabled list until its OnStop reaches OnFinishSound, which pools
        // it.
        SoundObjectClass tmpSoundObject = instance.GetEnableSoundObject(soundName, false);
        if (tmpSoundObject != null)
            tmpSoundObject.script.Stop(fade);
    }


    /// <summary>
    /// Runs when a sound ends or is stopped. The object returns to the pool under the manager at
    /// its local origin, inactive until Play reuses it.
    /// </summary>
    public void OnFinishSound(int id) {
        SoundObjectClass tmpSoundObject = GetEnableSoundObject(id, true);
        instance.soundObjectPool.Add(tmpSoundObject);

        tmpSoundObject.go.transform.parent = root.transform;
        tmpSoundObject.go.transform.localPosition = Vector3.zero;
        tmpSoundObject.go.SetActive(false);
    }

    public void OnPauseSound(int id) {
        SoundObjectClass tmpSoundObject = GetEnableSoundObject(id, true);
        instance.soundObjectPause.Add(tmpSoundObject);
    }


    public static void SetGlobalVolume(float volume) {
        // The field is kept in step for the inspector, while GetGlobalVolume reads the listener
        // itself.
        AudioListener.volume = volume;
        instance.globalVolume = volume;
    }

    public static float GetGlobalVolume() {
        return AudioListener.volume;
    }


    [System.Serializable]
    public class SoundClass {
        public string name;
        public AudioClip[] clips;
    }

    [System.Serializable]
    public class SoundObjectClass {
        /// <summary>
        /// name and selectClip form the pool key in GetPoolObject; id is the key for callbacks.
        /// </summary>
        public string name;
        public GameObject go;
        public qSoundObject script;
        public int id;
        public int selectClip;
    }
}
