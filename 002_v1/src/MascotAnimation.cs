/*
 * Drives a character's legacy Animation component from inspector-set libraries of clip configs,
 * one library per category, and toggles costume object sets. Clips are played either by key, which
 * searches the categories in enum order for the first config with that key, or at random within
 * one category. Both paths cross-fade by the clip's name using the config's fade time. An idle key
 * can be stored ahead and then played once by AnimationEventPlayIdle, which clears it.
 * GetConfigArray maps each category to its library and is the lookup every other method goes
 * through.
 */
using System;
using System.Linq;
using UnityEngine;

public class MascotAnimation : MonoBehaviour
{
    public enum Category
    {
        JUMPIN,
        JUMPOUT,
        IDLE,
        EXCITE,
        DISAPPOINT,
        HAPPY,
        SAD,
        /// <summary>
        /// COUNT is not a category; it bounds the search loop in GetAnimationConfigByKey, so a new
        /// category must go before it and also get a case in GetConfigArray.
        /// </summary>
        COUNT
    }

    public enum Costume
    {
        REGULAR,
        PIRATE,
    }

    [SerializeField]
    private Animation anim;

    [SerializeField]
    public AnimationConfig[] jumpInLibrary;

    [SerializeField]
    public AnimationConfig[] jumpOutLibrary;

    [SerializeField]
    public AnimationConfig[] idleLibrary;

    [SerializeField]
    public AnimationConfig[] exciteLibrary;

    [SerializeField]
    public AnimationConfig[] disappointLibrary;

    [SerializeField]
    public AnimationConfig[] happyLibrary;

    [SerializeField]
    public AnimationConfig[] sadLibrary;

    //============ Costumes =========================

    [SerializeField]
    private Transform[] regularCostumeList;

    [SerializeField]
    private Transform[] pirateCostumeList;


    [Serializable]
    public class AnimationConfig
    {
        [SerializeField]
        public string key;

        [SerializeField]
        public AnimationClip clip;

        [SerializeField]
        public float xFade;
    }

    private string idleAnim;
    
    /// <summary>
    /// Each list's objects are active only when its costume is chosen, so choosing one costume
    /// hides every object in the other list.
    /// </summary>
    public void ChangeCostume(Costume cos)
    {   
        foreach (Transform regular in regularCostumeList)
            regular.gameObject.SetActive( cos == Costume.REGULAR );

        foreach (Transform pirate in pirateCostumeList)
            pirate.gameObject.SetActive( cos == Costume.PIRATE );
    }
    
    public void SetupIdleAnimation( string key ) { idleAnim = key; }
    
    /// <summary>
    /// Plays the stored key at most once: the key is cleared after every call, so a second call
    /// does nothing until SetupIdleAnimation stores a key again.
    /// </summary>
    public void AnimationEventPlayIdle()
    { if( !string.IsNullOrEmpty(idleAnim) ) PlayAnimation(idleAnim); idleAnim = string.Empty; }
    
    public void PlayAnimation( string key)
    {
        AnimationConfig config = GetAnimationConfigByKey(key);
        PlayAnimation(config);
    }

    public void PlayAnimation(AnimationConfig config)
    {
        // Cross-fades by clip name, so the clip must be registered on anim under that same name.
        anim.CrossFade(config.clip.name, config.xFade);
    }

    public float GetAnimationLength(string key)
    {
        AnimationConfig config = GetAnimationConfigByKey(key);
        return GetAnimationLength(config);
    }

    public float GetAnimationLength(AnimationConfig config)
    {
        // Reads the length, in seconds, from the anim state named after the config's clip.
        return anim[config.clip.name].length;
    }

    public void PlayRandomAnimation( Category cat )
    {
        AnimationConfig[] animConfigs = GetConfigArray( cat );

        // The integer overload of Range excludes the upper bound, so a library of 3 configs gives
        // an index of 0, 1 or 2.
        int randIdx = UnityEngine.Random.Range( 0, animConfigs.Length );

        anim.CrossFade( animConfigs[ randIdx ].clip.name, animConfigs[ randIdx ].xFade );
    }

    private AnimationConfig GetAnimationConfigByKey(string key)
    {
        AnimationConfig result = null;

        // Categories are searched in enum order and the first match wins, so a key present in both
        // JUMPIN and IDLE resolves to the JUMPIN config; with no match, null is returned.
        for (int i = 0; i < (int)Category.COUNT; ++i)
        {
            Category cat = (Category)i;
            AnimationConfig[] animConfigs = GetConfigArray(cat);

            result = animConfigs.FirstOrDefault(a => a.key == key);

            if (result != null)
                break;
        }

        return result;
    }

    public int GetCategoryCount( Category cat)
    {
        AnimationConfig[] animConfigs = GetConfigArray(cat);
        return animConfigs.Length;
    }

    public AnimationConfig[] GetConfigArray(Category cat)
    {
        switch (cat)
        {
            case Category.JUMPIN:     return jumpInLibrary;
            case Category.JUMPOUT:    return jumpOutLibrary;
            case Category.IDLE:       return idleLibrary;
            case Category.EXCITE:     return exciteLibrary;
            case Category.DISAPPOINT: return disappointLibrary;
            case Category.HAPPY:      return happyLibrary;
            case Category.SAD:        return sadLibrary;

            // COUNT and any value outside the enum give null.
            default: return null;
        }
    }
}
