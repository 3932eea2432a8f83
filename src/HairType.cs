/*
 * Holds the settings for one hair type: the cut effect, the fall-off curve, optional pop-in and
 * pop-out curves, and width ranges where X is short hair and Y is long hair. Init must run before
 * popInDuration and popOutDuration mean anything. GetHairWidthModifier interpolates the width
 * multiplier, min and max between X and Y by the hair's relative length. It uses the
 * beard/moustache vectors for beard or moustache hairs and the head vectors for everything else.
 */
using UnityEngine;
using ProbabilityTemporalModifier;

public class HairType : MonoBehaviour
{
    public struct HairTypeWidthModifier
    {
        public float widthMin;
        public float widthMax;
        public float widthMultiplier;
    }

    public HairTypeEnum hairType;
    public EffectType hairCutEffectType;
    public AnimationCurve hairFallOffCurve;
    
    [Header("==== TRANSITION MODIFIERS ====")]
    [Header("if popTransition we'll use the curves for the transition")]
    public bool popTransition = false;
    public AnimationCurve popInCurve;
    public AnimationCurve popOutCurve;
    [System.NonSerialized]
    public float popInDuration;
    [System.NonSerialized]
    public float popOutDuration;

    [Header("Head hair width modifier")]
    [Header("==== WIDTH MODIFIERS ====")]
    [Header("X representing short hair and Y long hairs")]
    public Vector2 headHairWidthMultiplier = Vector2.one;
    public Vector2 headHairWidthMin = Vector2.one;
    public Vector2 headHairWidthMax = Vector2.one;

    [Header("Beard Moustache width modifier")]
    public Vector2 beardMoustacheWidthMultiplier = Vector2.one;
    public Vector2 beardMoustacheWidthMin = Vector2.one;
    public Vector2 beardMoustacheWidthMax = Vector2.one;

    public static float afroFactorToTransitionAt = 0.3f; // we'll lerp [0-0.3] 

    public void Init()
    {
        if(popTransition)
        {
            // Each duration is the time of the curve's last key, so each pop curve needs at least
            // one key when popTransition is on.
            popInDuration = popInCurve.keys[popInCurve.length - 1].time;
            popOutDuration = popOutCurve.keys[popOutCurve.length - 1].time;
        }
    }

    public HairTypeWidthModifier GetHairWidthModifier(Hair hair)
    {
        // Length is measured against 30% of maxLength, so t reaches 1 at 0.3 × maxLength. For
        // example, length 0.15 with maxLength 1 gives t = 0.5. Mathf.Lerp clamps t to [0,1], so
        // any longer hair gets the Y values unchanged.
        float lengthPercentage = hair.length / (0.3f * hair.maxLength);

        HairTypeWidthModifier modifier;
        // Every field of the struct is assigned on both branches, which is needed before the local
        // struct can be returned.
        if(hair.isBeard || hair.isMustache)
        {
            modifier.widthMultiplier = Mathf.Lerp(beardMoustacheWidthMultiplier.x, beardMoustacheWidthMultiplier.y, lengthPercentage);
            modifier.widthMin = Mathf.Lerp(beardMoustacheWidthMin.x               , beardMoustacheWidthMin.y         , lengthPercentage);
            modifier.widthMax = Mathf.Lerp(beardMoustacheWidthMax.x               , beardMoustacheWidthMax.y         , lengthPercentage);
        }
        else
        {
            modifier.widthMultiplier = Mathf.Lerp(headHairWidthMultiplier.x       , headHairWidthMultiplier.y        , lengthPercentage);
            modifier.widthMin = Mathf.Lerp(headHairWidthMin.x                     , headHairWidthMin.y               , lengthPercentage);
            modifier.widthMax = Mathf.Lerp(headHairWidthMax.x                     , headHairWidthMax.y               , lengthPercentage);
        }

        return modifier;
    }
}
