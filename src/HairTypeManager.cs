/*
 * Owns the hair type list and two pools of 80 for cut pieces: pooled HairCutoff objects and
 * reusable HairCutOffInfo records. Instance resolves to the Game's manager when a Game exists and
 * to the main menu's otherwise. Init must run in play mode before GetHairCutoff or
 * GetHairCutoffInfo, because both use the pools it builds; Unsetup drops them. LateTick resets the
 * per-frame count that limits how many cut-offs starting near a hair's end are handed out.
 */
using UnityEngine;

public class HairTypeManager : MonoBehaviour
{
    public static HairTypeManager Instance
    {
        get
        {
            if(Game.Instance != null)
            {
                return Game.Instance.hairTypeManager;
            }
            else
            {
                return MainMenuManager.Instance.hairTypeManager;
            }
        }
    }
    /// <summary>
    /// Returns false when no manager is found or no entry matches. When several entries share the
    /// enum value, the first one wins.
    /// </summary>
    public static bool HairTypeHasPopTransition(HairTypeEnum hairType)
    {
        HairTypeManager instance = Instance;
        if(instance != null)
        {
            for(int i = 0; i < instance.hairTypes.Length; ++i)
            {
                HairType currentHairType = instance.hairTypes[i];
                if(currentHairType.hairType == hairType)
                {
                    return currentHairType.popTransition;
                }
            }
        }
        return false;
    }

    public HairType[] hairTypes;
    public HairCutoff hairCutOffPrefab;

    private int _smallCutOffsDone;

    [System.NonSerialized]
    private int _hairCutOffPoolSize = 80;

    private ObjectPool<HairCutoff> _hairCutOffsPool;
    private HairCutOffInfo[] _hairCutOffInfoPool;
    private int _startIndexForSmallCutOff = 10;
    private int _maxSmallCutOffsPerFrame = 10;

    public void Init(Transform parentTransform)
    {
        if(Application.isPlaying)
        {
            for (int i = 0; i < hairTypes.Length; ++i)
            {
                hairTypes[i].Init();
            }
            
            _hairCutOffInfoPool = new HairCutOffInfo[_hairCutOffPoolSize];
            for (int i = 0; i < _hairCutOffPoolSize; ++i)
            {
                _hairCutOffInfoPool[i] = new HairCutOffInfo();
            }

            //Lets create a pool, too many new and discard = crashes...
            _hairCutOffsPool = new ObjectPool<HairCutoff>(hairCutOffPrefab, _hairCutOffPoolSize, parentTransform, true);
            // A cut-off counts as small when it starts past 75% of a hair's points. For example,
            // 20 points per hair gives a threshold of 15, so start index 16 and above is small.
            _startIndexForSmallCutOff = (int)(SharedGameState.numberOfPointsPerHair * 0.75f);
            // The per-frame cap is 40% of numberOfCutoffs, truncated toward zero; for example, 10
            // gives 4.
            _maxSmallCutOffsPerFrame = (int)(SharedGameState.Instance.numberOfCutoffs * 0.4f);
        }
    }

    public void Unsetup()
    {
        if (_hairCutOffsPool != null)
        {
            _hairCutOffsPool = null;
            _hairCutOffInfoPool = null;
        }
    }

    public void LateTick()
    {
        _smallCutOffsDone = 0;
    }

    public HairCutoff GetHairCutoff()
    {
        return _hairCutOffsPool.Get();
    }

    public HairType GetHairType(HairTypeEnum hairTypeEnum)
    {
        for (int i = 0; i < hairTypes.Length; ++i)
        {
            if (hairTypes[i].hairType == hairTypeEnum)
            {
                return hairTypes[i];
            }
        }
        return null;
    }

    public HairCutOffInfo GetHairCutoffInfo(Hair h, Vector3 cutDirection, int startIndex)
    {
        bool isSmallIndex = startIndex > _startIndexForSmallCutOff; 
        // The test is strictly greater-than, so with a cap of 4, small cut-offs counted 0 through
        // 4 pass and five are handed out before null is returned. The counter only goes back to
        // zero in LateTick.
        if (isSmallIndex && _smallCutOffsDone > _maxSmallCutOffsPerFrame)
            return null;

        for(int i = 0; i < _hairCutOffPoolSize; ++i)
        {
            HairCutOffInfo currentHairCutoffInfo = _hairCutOffInfoPool[i];
            bool canUseIt = false;
            // The lock makes checking and claiming a record one step, so two callers locking the
            // same record cannot both take it.
            lock (currentHairCutoffInfo)
            {
                if(currentHairCutoffInfo.isFree)
                {
                    currentHairCutoffInfo.isFree = false;
                    canUseIt = true;
                }
            }

            if(canUseIt)
            {
                if(currentHairCutoffInfo.SetHairCutOffInfo(h, cutDirection, startIndex))
                {
                    // Only successfully set-up small cut-offs count toward the per-frame cap.
                    if (isSmallIndex)
                        _smallCutOffsDone++;
                    return currentHairCutoffInfo;
                }
            }
        }

        // Reached when the scan finds no free record that SetHairCutOffInfo accepts, so callers
        // must handle null.
        return null;
    }
}
