/*
 * Picks the character sprite from the saved KeyFarmer value: 0 shows the first sprite, 1 the
 * second, and any other value leaves the sprite set in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwichCharacter : MonoBehaviour
{
    public SpriteRenderer SpriteChar;
    public List<Sprite> ListSprite;

    // Use this for initialization
    void Start()
    {
        if (ES2.Load<int>(Keysave.KeyFarmer) == 0)
        {
            SpriteChar.sprite = ListSprite[0];
        }
        else if (ES2.Load<int>(Keysave.KeyFarmer) == 1)
        {
            SpriteChar.sprite = ListSprite[1];
        }
    }
}
