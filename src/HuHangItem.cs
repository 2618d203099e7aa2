/*
 * Holds a sprite, three text labels and a float timer for one item, with no logic of its own.
 */
using UnityEngine;

public class HuHangItem : MonoBehaviour {

    public PackedSprite packedSprite;
    public SpriteText lableName;
    public SpriteText lableCountTime;
    public SpriteText lableJiangLi;

    public float countTime = 0;

}
